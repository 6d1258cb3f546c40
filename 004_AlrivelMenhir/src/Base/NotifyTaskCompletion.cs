/*
 * Wraps a Task<TResult> for data binding: Status, IsCompleted and Result read the task directly.
 * If the task has not finished yet, the constructor starts a watcher that raises PropertyChanged
 * for those three properties once the task ends.
 */
using System;

using System.Threading.Tasks;
using System.ComponentModel;

namespace Alrivel.Menhir.Base
{
    public sealed class NotifyTaskCompletion<TResult> : INotifyPropertyChanged
    {
        public Task<TResult> Task { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public TaskStatus Status { get { return Task.Status; } }

        public bool IsCompleted { get { return Task.IsCompleted; } }


        public TResult Result
        {
            get 
            { 
                // Until the task ran to completion this returns default(TResult), so a faulted or
                // canceled task never throws here.
                return (Task.Status != TaskStatus.RanToCompletion) ? 
                                default(TResult) : 
                                Task.GetAwaiter().GetResult(); 
            }
        }

        public NotifyTaskCompletion(Task<TResult> task)
        {
            Task = task;
            if (!task.IsCompleted)
                WatchTaskAsync(task);
        }

        private async Task WatchTaskAsync(Task task)
        {
            try
            {
                // Failure and cancellation are swallowed so that both are reported like success;
                // handlers read the outcome from Status.
                await task;
            }
            catch
            {
            }
            // The handlers are copied once, so all three notifications go to the same handlers.
            var propertyChanged = PropertyChanged;
            if (propertyChanged == null)
                return;
            propertyChanged(this, new PropertyChangedEventArgs("Status"));
            propertyChanged(this, new PropertyChangedEventArgs("IsCompleted"));
            propertyChanged(this, new PropertyChangedEventArgs("Result"));
        }
    }
}
