/*
 * Generic event arguments carrying one value, plus a variant with a settable Cancel flag that
 * starts as false.
 */
using System;

namespace Alrivel.Menhir
{
    public class EventArgsT<T> : EventArgs
    {
        public EventArgsT(T value)
        {
            Value = value;
        }

        public T Value { get; protected set; }
    }

    public class CancelEventArgsT<T> : EventArgsT<T>
    {
        public CancelEventArgsT(T value) : base(value)
        {
        }

        public bool Cancel { get; set; }
    }
}
