/*
 * Keeps the subscriber lists for ten of the hub's events without taking a lock. Each add or remove
 * accessor reads the event's delegate field, builds a new delegate with Delegate.Combine or
 * Delegate.Remove, and writes it back with Interlocked.CompareExchange only if the field has not
 * changed in the meantime, retrying otherwise. Because delegates are immutable and every write is
 * conditional, concurrent subscribe and unsubscribe calls from several threads cannot overwrite
 * one another. The accessors only maintain the fields and never invoke any handler.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// FrameReceived keeps its subscribers in the frameReceived field, and both accessors below
        /// follow the compare-and-swap loop used by every event in this class.
        /// </summary>
        public event FrameReceivedHandler FrameReceived
        {
            add
            {
                // The field is read only once here, because each later pass takes its snapshot
                // from the value CompareExchange returns.
                FrameReceivedHandler current = frameReceived;
                FrameReceivedHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Combine returns value when previous is null and returns previous
                    // when value is null, so the first subscriber and a null handler need no
                    // special branch. Combine creates a new delegate and leaves previous
                    // untouched, so a failed attempt discards only its own result.
                    FrameReceivedHandler combined = (FrameReceivedHandler)Delegate.Combine(previous, value);
                    // CompareExchange stores combined only if the field still holds previous, and
                    // either way returns what it found there. For example, thread A reads h1 while
                    // thread B stores h1+h2 first; A's exchange fails and returns h1+h2, and A's
                    // next pass combines onto that, so the field ends as h1+h2+hA and h2 is not
                    // lost.
                    current = Interlocked.CompareExchange(ref frameReceived, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            // Removal uses the same loop, so an unsubscribe racing with a subscribe on another
            // thread keeps both changes.
            remove
            {
                FrameReceivedHandler current = frameReceived;
                FrameReceivedHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last occurrence of value from the invocation list.
                    // If value is absent, it returns previous unchanged, and removing the only
                    // handler yields null, which leaves the event empty. A handler added twice
                    // stays subscribed once until it is removed a second time.
                    FrameReceivedHandler reduced = (FrameReceivedHandler)Delegate.Remove(previous, value);
                    // reduced is written only over the exact snapshot it was computed from. If
                    // another thread changed the field in the meantime, the removal is recomputed
                    // against that newer list.
                    current = Interlocked.CompareExchange(ref frameReceived, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// Connected2 stores its handlers in the connected2 field.
        /// </summary>
        public event ConnectedHandler2 Connected2
        {
            add
            {
                ConnectedHandler2 current = connected2;
                ConnectedHandler2 previous;
                do
                {
                    previous = current;
                    ConnectedHandler2 combined = (ConnectedHandler2)Delegate.Combine(previous, value);
                    // A failed exchange leaves connected2 as the other thread wrote it, and the
                    // loop tries again with that value as previous.
                    current = Interlocked.CompareExchange(ref connected2, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                ConnectedHandler2 current = connected2;
                ConnectedHandler2 previous;
                do
                {
                    previous = current;
                    ConnectedHandler2 reduced = (ConnectedHandler2)Delegate.Remove(previous, value);
                    // When value was never subscribed, reduced equals previous, so the exchange
                    // succeeds on the first pass without changing anything, unless another thread
                    // changed the field first.
                    current = Interlocked.CompareExchange(ref connected2, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// Disconnected2 keeps its subscribers in the field named disconnected, which is also the
        /// field its remove accessor below updates.
        /// </summary>
        public event DisconnectedHandler2 Disconnected2
        {
            add
            {
                DisconnectedHandler2 current = disconnected;
                DisconnectedHandler2 previous;
                do
                {
                    previous = current;
                    DisconnectedHandler2 combined = (DisconnectedHandler2)Delegate.Combine(previous, value);
                    // The loop ends only when the reference returned equals the snapshot, that is,
                    // when this thread's combined delegate was actually stored.
                    current = Interlocked.CompareExchange(ref disconnected, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                DisconnectedHandler2 current = disconnected;
                DisconnectedHandler2 previous;
                do
                {
                    previous = current;
                    DisconnectedHandler2 reduced = (DisconnectedHandler2)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref disconnected, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// ErrorRaised6 is backed by alcoholFuelPercentageSensor, so that field holds the
        /// subscribers added through this event.
        /// </summary>
        public event AlcoholFuelPercentageSensorHandler ErrorRaised6
        {
            add
            {
                AlcoholFuelPercentageSensorHandler current = alcoholFuelPercentageSensor;
                AlcoholFuelPercentageSensorHandler previous;
                do
                {
                    previous = current;
                    AlcoholFuelPercentageSensorHandler combined = (AlcoholFuelPercentageSensorHandler)Delegate.Combine(previous, value);
                    // Each failed pass means another thread's update succeeded, so contention can
                    // delay this add but not lose it.
                    current = Interlocked.CompareExchange(ref alcoholFuelPercentageSensor, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                AlcoholFuelPercentageSensorHandler current = alcoholFuelPercentageSensor;
                AlcoholFuelPercentageSensorHandler previous;
                do
                {
                    previous = current;
                    AlcoholFuelPercentageSensorHandler reduced = (AlcoholFuelPercentageSensorHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref alcoholFuelPercentageSensor, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// DataReady subscribers are held in absoluteEvapSystemVaporPressureSensor.
        /// </summary>
        public event AbsoluteEvapSystemVaporPressureSensorHandler DataReady
        {
            add
            {
                AbsoluteEvapSystemVaporPressureSensorHandler current = absoluteEvapSystemVaporPressureSensor;
                AbsoluteEvapSystemVaporPressureSensorHandler previous;
                do
                {
                    previous = current;
                    AbsoluteEvapSystemVaporPressureSensorHandler combined = (AbsoluteEvapSystemVaporPressureSensorHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref absoluteEvapSystemVaporPressureSensor, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                AbsoluteEvapSystemVaporPressureSensorHandler current = absoluteEvapSystemVaporPressureSensor;
                AbsoluteEvapSystemVaporPressureSensorHandler previous;
                do
                {
                    previous = current;
                    // If this removes the last handler, null is stored, and a later add starts
                    // again from Combine(null, value).
                    AbsoluteEvapSystemVaporPressureSensorHandler reduced = (AbsoluteEvapSystemVaporPressureSensorHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref absoluteEvapSystemVaporPressureSensor, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// ProgressChanged5 reads and writes the evapSystemVaporPressureWideRangeSensor field.
        /// </summary>
        public event EvapSystemVaporPressureWideRangeSensorHandler ProgressChanged5
        {
            add
            {
                EvapSystemVaporPressureWideRangeSensorHandler current = evapSystemVaporPressureWideRangeSensor;
                EvapSystemVaporPressureWideRangeSensorHandler previous;
                do
                {
                    previous = current;
                    EvapSystemVaporPressureWideRangeSensorHandler combined = (EvapSystemVaporPressureWideRangeSensorHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref evapSystemVaporPressureWideRangeSensor, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                EvapSystemVaporPressureWideRangeSensorHandler current = evapSystemVaporPressureWideRangeSensor;
                EvapSystemVaporPressureWideRangeSensorHandler previous;
                do
                {
                    previous = current;
                    EvapSystemVaporPressureWideRangeSensorHandler reduced = (EvapSystemVaporPressureWideRangeSensorHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref evapSystemVaporPressureWideRangeSensor, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// ResponseReceived6 keeps its invocation list in responseReceived.
        /// </summary>
        public event ResponseReceivedHandler ResponseReceived6
        {
            add
            {
                ResponseReceivedHandler current = responseReceived;
                ResponseReceivedHandler previous;
                do
                {
                    previous = current;
                    ResponseReceivedHandler combined = (ResponseReceivedHandler)Delegate.Combine(previous, value);
                    // ReferenceEquals compares delegate identity rather than delegate equality, so
                    // a different but equal delegate written by another thread still forces a
                    // retry.
                    current = Interlocked.CompareExchange(ref responseReceived, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                ResponseReceivedHandler current = responseReceived;
                ResponseReceivedHandler previous;
                do
                {
                    previous = current;
                    ResponseReceivedHandler reduced = (ResponseReceivedHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref responseReceived, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// TimedOut3 is backed by longTermSecondaryFuelTrimBank1Sensor.
        /// </summary>
        public event LongTermSecondaryFuelTrimBank1SensorHandler TimedOut3
        {
            add
            {
                LongTermSecondaryFuelTrimBank1SensorHandler current = longTermSecondaryFuelTrimBank1Sensor;
                LongTermSecondaryFuelTrimBank1SensorHandler previous;
                do
                {
                    previous = current;
                    LongTermSecondaryFuelTrimBank1SensorHandler combined = (LongTermSecondaryFuelTrimBank1SensorHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref longTermSecondaryFuelTrimBank1Sensor, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                LongTermSecondaryFuelTrimBank1SensorHandler current = longTermSecondaryFuelTrimBank1Sensor;
                LongTermSecondaryFuelTrimBank1SensorHandler previous;
                do
                {
                    previous = current;
                    LongTermSecondaryFuelTrimBank1SensorHandler reduced = (LongTermSecondaryFuelTrimBank1SensorHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref longTermSecondaryFuelTrimBank1Sensor, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// StatusChanged6 maintains the shortTermSecondaryFuelTrimBank2Sensor field.
        /// </summary>
        public event ShortTermSecondaryFuelTrimBank2SensorHandler StatusChanged6
        {
            add
            {
                ShortTermSecondaryFuelTrimBank2SensorHandler current = shortTermSecondaryFuelTrimBank2Sensor;
                ShortTermSecondaryFuelTrimBank2SensorHandler previous;
                do
                {
                    previous = current;
                    ShortTermSecondaryFuelTrimBank2SensorHandler combined = (ShortTermSecondaryFuelTrimBank2SensorHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref shortTermSecondaryFuelTrimBank2Sensor, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                ShortTermSecondaryFuelTrimBank2SensorHandler current = shortTermSecondaryFuelTrimBank2Sensor;
                ShortTermSecondaryFuelTrimBank2SensorHandler previous;
                do
                {
                    previous = current;
                    ShortTermSecondaryFuelTrimBank2SensorHandler reduced = (ShortTermSecondaryFuelTrimBank2SensorHandler)Delegate.Remove(previous, value);
                    // Any thread reading the field sees either the old list or the new one, never
                    // a partly modified list, because the new delegate is fully built before the
                    // single exchange.
                    current = Interlocked.CompareExchange(ref shortTermSecondaryFuelTrimBank2Sensor, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }

        /// <summary>
        /// Completed2 stores its subscribers in the completed field.
        /// </summary>
        public event CompletedHandler Completed2
        {
            add
            {
                CompletedHandler current = completed;
                CompletedHandler previous;
                do
                {
                    previous = current;
                    CompletedHandler combined = (CompletedHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref completed, combined, previous);
                }
                while (!ReferenceEquals(current, previous));
            }

            remove
            {
                CompletedHandler current = completed;
                CompletedHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove with a null value returns previous, so removing null changes
                    // nothing and ends the loop once the exchange matches.
                    CompletedHandler reduced = (CompletedHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref completed, reduced, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
    }
}
