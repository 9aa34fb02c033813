/*
 * Ten public events each keep their subscribers in their own delegate field and route add and
 * remove through two shared generic helpers. Each helper updates the field with a compare-and-swap
 * retry loop instead of a lock, so concurrent subscriptions from different threads are each
 * applied to the latest list and none is lost.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Builds a new invocation list from the field's current value plus value, and stores it
        /// only if no other thread has replaced the field in the meantime; a null field yields just
        /// value.
        /// </summary>
        private static void AddHandler<T>(ref T field, T value) where T : class
        {
            T current = field;
            T observed;
            do
            {
                observed = current;
                T combined = (T)(object)Delegate.Combine(observed as Delegate, value as Delegate);
                // CompareExchange returns what the field held. If that differs from observed,
                // another thread changed it first, and the loop retries with that newer list as
                // its base.
                current = Interlocked.CompareExchange(ref field, combined, observed);
            }
            while (!ReferenceEquals(current, observed));
        }

        /// <summary>
        /// Works like AddHandler, but Delegate.Remove drops the last matching occurrence, leaves
        /// the list unchanged when value is not in it, and returns null once the last handler is
        /// removed.
        /// </summary>
        private static void RemoveHandler<T>(ref T field, T value) where T : class
        {
            T current = field;
            T observed;
            do
            {
                observed = current;
                T reduced = (T)(object)Delegate.Remove(observed as Delegate, value as Delegate);
                current = Interlocked.CompareExchange(ref field, reduced, observed);
            }
            while (!ReferenceEquals(current, observed));
        }

        /// <summary>
        /// Each accessor passes its own backing field by reference, so the ten events keep separate
        /// lists while sharing one update path.
        /// </summary>
        public event Channel1Handler Channel1Updated
        {
            add { AddHandler(ref channel1Handlers, value); }
            remove { RemoveHandler(ref channel1Handlers, value); }
        }

        public event Channel2Handler Channel2Updated
        {
            add { AddHandler(ref channel2Handlers, value); }
            remove { RemoveHandler(ref channel2Handlers, value); }
        }

        public event Channel3Handler Channel3Updated
        {
            add { AddHandler(ref channel3Handlers, value); }
            remove { RemoveHandler(ref channel3Handlers, value); }
        }

        public event Channel4Handler Channel4Updated
        {
            add { AddHandler(ref channel4Handlers, value); }
            remove { RemoveHandler(ref channel4Handlers, value); }
        }

        public event Channel5Handler Channel5Updated
        {
            add { AddHandler(ref channel5Handlers, value); }
            remove { RemoveHandler(ref channel5Handlers, value); }
        }

        public event Channel6Handler Channel6Updated
        {
            add { AddHandler(ref channel6Handlers, value); }
            remove { RemoveHandler(ref channel6Handlers, value); }
        }

        public event Channel7Handler Channel7Updated
        {
            add { AddHandler(ref channel7Handlers, value); }
            remove { RemoveHandler(ref channel7Handlers, value); }
        }

        public event Channel8Handler Channel8Updated
        {
            add { AddHandler(ref channel8Handlers, value); }
            remove { RemoveHandler(ref channel8Handlers, value); }
        }

        public event Channel9Handler Channel9Updated
        {
            add { AddHandler(ref channel9Handlers, value); }
            remove { RemoveHandler(ref channel9Handlers, value); }
        }

        public event Channel10Handler Channel10Updated
        {
            add { AddHandler(ref channel10Handlers, value); }
            remove { RemoveHandler(ref channel10Handlers, value); }
        }
    }
}
