/*
 * Delivers messages of type T to listeners held only by weak references, so registering does not
 * keep a listener alive. Register and Unregister first sweep out collected listeners. Sending runs
 * the same invoker either directly or through DelegateAsyncInvoker. One static lock guards the
 * list, and delivery holds that lock for its whole run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrivel.Menhir.ComponentModel;

namespace Alrivel.Menhir.Utils
{
    public class AsyncMessageQueue<T>
    {
        /// <summary>
        /// The field is static, so a single lock is shared by every queue with the same T. A
        /// delivery on one such queue makes registration on all the others wait.
        /// </summary>
        private static readonly object _padlock = new object();
        private readonly List<WeakReference<IMessageQueueListener<T>>> _listeners = new List<WeakReference<IMessageQueueListener<T>>>();

        /// <summary>
        /// When this is true, Register adds nothing and returns false.
        /// </summary>
        public virtual bool SuppressRegisteration { get; set; }

        public virtual bool IsRegistered(IMessageQueueListener<T> listener)
        {
            lock (_padlock)
            {
                // Collected entries never match. GetTarget returns object, so == compares
                // references here.
                return _listeners.Any(x => x.HasTarget() && x.GetTarget() == listener);
            }
        }

        public virtual bool Register(IMessageQueueListener<T> listener)
        {
            if (SuppressRegisteration)
                return false;

            lock (_padlock)
            {
                // The lock is re-entrant, so CleanUp and IsRegistered can take it again inside
                // this block. Registering the same listener twice stores it once, and both calls
                // return true.
                CleanUp();
                if (!IsRegistered(listener))
                    _listeners.Add(new WeakReference<IMessageQueueListener<T>>(listener));
            }

            return true;
        }

        public virtual void Unregister(IMessageQueueListener<T> listener)
        {
            lock (_padlock)
            {
                CleanUp();

                // Register keeps out duplicates, so at most one entry matches.
                var item = _listeners.FirstOrDefault(x => x.GetTarget() == listener);
                if (item != null)
                    _listeners.Remove(item);
            }
        }

        public virtual void SendMessageAsync(object sender, T message)
        {
            // The arguments are packed as sender, then message, and SendMessageInvoker reads them
            // back by position.
            var invoker = new DelegateAsyncInvoker(SendMessageInvoker);
            invoker.Begin(new object[] { sender, message });
        }

        public virtual void SendMessageSync(object sender, T message)
        {
            SendMessageInvoker(new object[] { sender, message });
        }

        public void CleanUp()
        {
            // This forces a full collection first, so listeners with no other strong references
            // are gone before the sweep below.
            GC.Collect();

            lock (_padlock)
            {
                _listeners.RemoveAll(x => !x.HasTarget());
            }
        }

        /// <summary>
        /// Listeners run inside the lock. On the delivering thread, registering or unregistering
        /// does not affect the current delivery; other threads wait until delivery ends. An exception
        /// from one listener stops delivery to the rest.
        /// </summary>
        private object SendMessageInvoker(object[] args)
        {
            lock (_padlock)
            {
                foreach (var item in _listeners.ToList())
                {
                    // Listeners collected since the last clean-up are skipped silently.
                    if (item.TryGetTarget(out var target))
                    {
                        target.ProcessMessage(args[0], (T)args[1]);
                    }
                }
            }

            return null;
        }
    }
}
