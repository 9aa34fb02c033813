/*
 * Exposes nine public events whose subscription lists live in private delegate fields of
 * ObdEventHub, and updates those fields without locks. Every add and remove accessor reads the
 * field, builds a new combined or reduced delegate, and publishes it with
 * Interlocked.CompareExchange. If another thread replaced the field in the meantime, the accessor
 * retries against the newer value. Delegates are immutable, so any code elsewhere in the class
 * that reads a field to raise an event sees a complete list. It never sees a half-updated one.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Subscriptions to StateChanged are stored in the dtcMilSensor field. The compare-and-swap
        /// pattern explained here is repeated unchanged in every accessor below.
        /// </summary>
        public event DtcMilSensorHandler StateChanged
        {
            add
            {
                // Takes one snapshot before the loop. After a failed exchange, the value returned
                // by CompareExchange becomes the next snapshot, so the field is not re-read
                // separately.
                DtcMilSensorHandler current = dtcMilSensor;
                DtcMilSensorHandler observed;
                do
                {
                    observed = current;
                    // Delegate.Combine returns value itself when observed is null, and returns
                    // observed when value is null. Adding a null handler therefore leaves the
                    // field's reference unchanged. Adding a handler that is already present
                    // appends it again, so it will run twice per raise.
                    DtcMilSensorHandler combined = (DtcMilSensorHandler)Delegate.Combine(observed, value);
                    // CompareExchange writes combined only if the field still holds observed, and
                    // it always returns the field's prior value. Example: the field holds A and
                    // this thread adds B. If another thread has meanwhile stored A+C, the call
                    // returns A+C and writes nothing. The loop then retries and builds A+C+B.
                    current = Interlocked.CompareExchange(ref dtcMilSensor, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            // Removal uses the same retry loop. It differs only in computing the new list with
            // Delegate.Remove.
            remove
            {
                DtcMilSensorHandler current = dtcMilSensor;
                DtcMilSensorHandler observed;
                do
                {
                    observed = current;
                    // Delegate.Remove drops the last occurrence of value's invocation list. For
                    // example, removing A from A+B+A yields A+B. If value is absent or null,
                    // observed comes back unchanged. Removing the only handler yields null.
                    DtcMilSensorHandler reduced = (DtcMilSensorHandler)Delegate.Remove(observed, value);
                    // A concurrent change makes the returned reference differ from observed, and
                    // the loop rebuilds the reduced list from that newer value. This way, a
                    // handler added by another thread is not lost.
                    current = Interlocked.CompareExchange(ref dtcMilSensor, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to DataReceived8 are stored in the dataReceived4 field.
        /// </summary>
        public event DataReceivedHandler DataReceived8
        {
            add
            {
                DataReceivedHandler current = dataReceived4;
                DataReceivedHandler observed;
                do
                {
                    // The loop test casts both sides to object so it compares references. Delegate
                    // equality compares invocation lists. A different but equal-looking list
                    // installed by another thread would therefore end the loop even though this
                    // thread's exchange failed.
                    observed = current;
                    DataReceivedHandler combined = (DataReceivedHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref dataReceived4, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                DataReceivedHandler current = dataReceived4;
                DataReceivedHandler observed;
                do
                {
                    observed = current;
                    DataReceivedHandler reduced = (DataReceivedHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref dataReceived4, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to ErrorRaised8 are stored in the errorRaised2 field, using the same retry
        /// loop.
        /// </summary>
        public event ErrorRaisedHandler ErrorRaised8
        {
            add
            {
                ErrorRaisedHandler current = errorRaised2;
                ErrorRaisedHandler observed;
                do
                {
                    observed = current;
                    ErrorRaisedHandler combined = (ErrorRaisedHandler)Delegate.Combine(observed, value);
                    // Succeeds on the first pass when no other thread touched errorRaised2 between
                    // the snapshot and this call.
                    current = Interlocked.CompareExchange(ref errorRaised2, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                ErrorRaisedHandler current = errorRaised2;
                ErrorRaisedHandler observed;
                do
                {
                    observed = current;
                    ErrorRaisedHandler reduced = (ErrorRaisedHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref errorRaised2, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to ConnectionOpened3 are stored in the connectionOpened2 field. Handlers
        /// must match the ConnectionOpenedHandler2 signature.
        /// </summary>
        public event ConnectionOpenedHandler2 ConnectionOpened3
        {
            add
            {
                ConnectionOpenedHandler2 current = connectionOpened2;
                ConnectionOpenedHandler2 observed;
                do
                {
                    observed = current;
                    ConnectionOpenedHandler2 combined = (ConnectionOpenedHandler2)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref connectionOpened2, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                ConnectionOpenedHandler2 current = connectionOpened2;
                ConnectionOpenedHandler2 observed;
                do
                {
                    observed = current;
                    ConnectionOpenedHandler2 reduced = (ConnectionOpenedHandler2)Delegate.Remove(observed, value);
                    // Unsubscribing a handler that was never added still performs one successful
                    // exchange, writing back the same reference.
                    current = Interlocked.CompareExchange(ref connectionOpened2, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to ConnectionClosed3 are stored in the connectionClosed field.
        /// </summary>
        public event ConnectionClosedHandler ConnectionClosed3
        {
            add
            {
                ConnectionClosedHandler current = connectionClosed;
                ConnectionClosedHandler observed;
                do
                {
                    observed = current;
                    ConnectionClosedHandler combined = (ConnectionClosedHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref connectionClosed, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                ConnectionClosedHandler current = connectionClosed;
                ConnectionClosedHandler observed;
                do
                {
                    observed = current;
                    ConnectionClosedHandler reduced = (ConnectionClosedHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref connectionClosed, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to ReadCompleted are stored in the highVoltageSwitchTimeSensor field. A
        /// subscriber must supply a HighVoltageSwitchTimeSensorHandler, and the event is raised
        /// wherever that field is invoked.
        /// </summary>
        public event HighVoltageSwitchTimeSensorHandler ReadCompleted
        {
            add
            {
                HighVoltageSwitchTimeSensorHandler current = highVoltageSwitchTimeSensor;
                HighVoltageSwitchTimeSensorHandler observed;
                do
                {
                    observed = current;
                    HighVoltageSwitchTimeSensorHandler combined = (HighVoltageSwitchTimeSensorHandler)Delegate.Combine(observed, value);
                    // Each retry allocates a fresh combined delegate from the newer snapshot.
                    // Heavy contention costs extra allocations but never corrupts the list.
                    current = Interlocked.CompareExchange(ref highVoltageSwitchTimeSensor, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                HighVoltageSwitchTimeSensorHandler current = highVoltageSwitchTimeSensor;
                HighVoltageSwitchTimeSensorHandler observed;
                do
                {
                    observed = current;
                    HighVoltageSwitchTimeSensorHandler reduced = (HighVoltageSwitchTimeSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref highVoltageSwitchTimeSensor, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to WriteCompleted are stored in the richToLeanSwitchTimeSensor field and
        /// typed as RichToLeanSwitchTimeSensorHandler.
        /// </summary>
        public event RichToLeanSwitchTimeSensorHandler WriteCompleted
        {
            add
            {
                RichToLeanSwitchTimeSensorHandler current = richToLeanSwitchTimeSensor;
                RichToLeanSwitchTimeSensorHandler observed;
                do
                {
                    observed = current;
                    RichToLeanSwitchTimeSensorHandler combined = (RichToLeanSwitchTimeSensorHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref richToLeanSwitchTimeSensor, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                RichToLeanSwitchTimeSensorHandler current = richToLeanSwitchTimeSensor;
                RichToLeanSwitchTimeSensorHandler observed;
                do
                {
                    observed = current;
                    RichToLeanSwitchTimeSensorHandler reduced = (RichToLeanSwitchTimeSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref richToLeanSwitchTimeSensor, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to TimeoutElapsed are stored in the leanToRichSwitchTimeSensor field and
        /// typed as LeanToRichSwitchTimeSensorHandler.
        /// </summary>
        public event LeanToRichSwitchTimeSensorHandler TimeoutElapsed
        {
            add
            {
                LeanToRichSwitchTimeSensorHandler current = leanToRichSwitchTimeSensor;
                LeanToRichSwitchTimeSensorHandler observed;
                do
                {
                    observed = current;
                    LeanToRichSwitchTimeSensorHandler combined = (LeanToRichSwitchTimeSensorHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref leanToRichSwitchTimeSensor, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                LeanToRichSwitchTimeSensorHandler current = leanToRichSwitchTimeSensor;
                LeanToRichSwitchTimeSensorHandler observed;
                do
                {
                    observed = current;
                    // When value is a multicast delegate, Remove takes out its whole invocation
                    // list only if that list appears contiguously in observed. Otherwise nothing
                    // is removed.
                    LeanToRichSwitchTimeSensorHandler reduced = (LeanToRichSwitchTimeSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref leanToRichSwitchTimeSensor, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to ProgressChanged6 are stored in the minimumSensorVoltageSensor field and
        /// typed as MinimumSensorVoltageSensorHandler.
        /// </summary>
        public event MinimumSensorVoltageSensorHandler ProgressChanged6
        {
            add
            {
                MinimumSensorVoltageSensorHandler current = minimumSensorVoltageSensor;
                MinimumSensorVoltageSensorHandler observed;
                do
                {
                    observed = current;
                    MinimumSensorVoltageSensorHandler combined = (MinimumSensorVoltageSensorHandler)Delegate.Combine(observed, value);
                    // Only the handler type and backing field differ from the other accessors. The
                    // snapshot, combine, exchange and compare steps are identical.
                    current = Interlocked.CompareExchange(ref minimumSensorVoltageSensor, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                MinimumSensorVoltageSensorHandler current = minimumSensorVoltageSensor;
                MinimumSensorVoltageSensorHandler observed;
                do
                {
                    observed = current;
                    MinimumSensorVoltageSensorHandler reduced = (MinimumSensorVoltageSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref minimumSensorVoltageSensor, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }

        /// <summary>
        /// Subscriptions to Disconnected3 are stored in the disconnected2 field and typed as
        /// DisconnectedHandler3.
        /// </summary>
        public event DisconnectedHandler3 Disconnected3
        {
            add
            {
                DisconnectedHandler3 current = disconnected2;
                DisconnectedHandler3 observed;
                do
                {
                    observed = current;
                    DisconnectedHandler3 combined = (DisconnectedHandler3)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref disconnected2, combined, observed);
                }
                while ((object)current != (object)observed);
            }
            remove
            {
                DisconnectedHandler3 current = disconnected2;
                DisconnectedHandler3 observed;
                do
                {
                    observed = current;
                    DisconnectedHandler3 reduced = (DisconnectedHandler3)Delegate.Remove(observed, value);
                    // Once the last handler is removed, disconnected2 becomes null. Code raising
                    // this event must allow for that.
                    current = Interlocked.CompareExchange(ref disconnected2, reduced, observed);
                }
                while ((object)current != (object)observed);
            }
        }
    }
}
