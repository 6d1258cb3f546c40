/*
 * A non-generic form that fixes the command parameter to object and passes both delegates to the
 * generic base; canExecute may be omitted.
 */
using System;
using System.Threading.Tasks;

namespace Alrivel.Menhir.Utils
{
    public class AwaitableRelayCommand : AwaitableRelayCommand<object>
    {
        public AwaitableRelayCommand(Func<object, Task> executeMethod, Func<object, bool> canExecuteMethod = null)
            : base(executeMethod, canExecuteMethod)
        {
        }
    }
}
