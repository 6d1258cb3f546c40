using System;
using System.Threading;

namespace Alrivel.Menhir.ComponentModel
{
    /// <summary>
    /// Runs a delegate on a thread pool thread; the caller does not wait for it.
    /// </summary>
    public class DelegateAsyncInvoker
    {
        private readonly Func<object[], object> _method;

        public DelegateAsyncInvoker(Func<object[], object> method)
        {
            _method = method;
        }

        public void Begin(object[] args)
        {
            ThreadPool.QueueUserWorkItem(_ => _method(args));
        }
    }
}
