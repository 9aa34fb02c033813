/*
 * Lets subscribers attach and detach handlers for ten events of ObdEventHub, each kept in its own
 * delegate field of the partial class. Every add and remove accessor follows one pattern: read the
 * field, build a new combined or reduced delegate, and publish it with
 * Interlocked.CompareExchange, retrying if another thread changed the field in between. Delegates
 * are immutable, so code that raises an event can read the field once and invoke that snapshot
 * without seeing a half-applied change. No lock is taken, so subscribers on different threads
 * never block each other.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Subscriptions are kept in calibrationVerificationNumberSensor; the accessors below are
        /// the pattern that the other nine events repeat with their own fields and handler types.
        /// </summary>
        public event CalibrationVerificationNumberSensorHandler Connected3
        {
            add
            {
                // Reading the field once before the loop gives the first guess; later guesses come
                // from the value CompareExchange returns, so the field is not read again on each
                // pass.
                CalibrationVerificationNumberSensorHandler current = calibrationVerificationNumberSensor;
                CalibrationVerificationNumberSensorHandler observed;
                // ReferenceEquals is the exit test because CompareExchange compares references,
                // while == on delegates compares invocation lists and would treat a different list
                // with the same handlers as a match even though nothing was stored.
                do
                {
                    observed = current;
                    // Combine returns a new delegate and leaves observed untouched; when observed
                    // is null the result is value itself, and adding the same handler twice puts
                    // it in the list twice, so it runs twice.
                    var updated = (CalibrationVerificationNumberSensorHandler)Delegate.Combine(observed, value);
                    // CompareExchange stores updated only if the field still holds observed, and
                    // it returns whatever it found; if another thread subscribed meanwhile, the
                    // returned list differs and the loop rebuilds from it, so neither subscription
                    // is lost.
                    current = Interlocked.CompareExchange(ref calibrationVerificationNumberSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            // Unsubscribing uses the same retry loop, with Delegate.Remove building the reduced
            // list.
            remove
            {
                CalibrationVerificationNumberSensorHandler current = calibrationVerificationNumberSensor;
                CalibrationVerificationNumberSensorHandler observed;
                do
                {
                    observed = current;
                    // Remove takes out the last occurrence of value, so [A, B, A] minus A gives
                    // [A, B]; if value is absent the same list comes back, the exchange writes the
                    // field back unchanged and the loop ends at once; removing the only handler
                    // yields null.
                    var updated = (CalibrationVerificationNumberSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref calibrationVerificationNumberSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// Disconnected4 keeps its handlers in disconnectedHandler.
        /// </summary>
        public event DisconnectedHandler Disconnected4
        {
            add
            {
                DisconnectedHandler current = disconnectedHandler;
                DisconnectedHandler observed;
                do
                {
                    observed = current;
                    var updated = (DisconnectedHandler)Delegate.Combine(observed, value);
                    // Example: thread 1 reads null and builds [h1], but thread 2 stores [h2]
                    // first, so this exchange returns [h2]; observed becomes [h2] and the next
                    // pass stores [h2, h1].
                    current = Interlocked.CompareExchange(ref disconnectedHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                DisconnectedHandler current = disconnectedHandler;
                DisconnectedHandler observed;
                do
                {
                    observed = current;
                    // Remove(null, value) returns null, so unsubscribing before anything was added
                    // leaves disconnectedHandler null.
                    var updated = (DisconnectedHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref disconnectedHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// DataReceived9 stores its subscribers in dataHandler.
        /// </summary>
        public event DataHandler DataReceived9
        {
            add
            {
                DataHandler current = dataHandler;
                DataHandler observed;
                do
                {
                    observed = current;
                    // A null handler makes Combine return observed unchanged, so the exchange
                    // succeeds without altering the list.
                    var updated = (DataHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref dataHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                DataHandler current = dataHandler;
                DataHandler observed;
                do
                {
                    observed = current;
                    // Example: with dataHandler holding [d1, d2], removing d1 builds [d2] and
                    // stores it only if dataHandler still references the same [d1, d2] instance
                    // that was read.
                    var updated = (DataHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref dataHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// ErrorRaised9 uses errorHandler as its backing field.
        /// </summary>
        public event ErrorHandler2 ErrorRaised9
        {
            add
            {
                ErrorHandler2 current = errorHandler;
                ErrorHandler2 observed;
                do
                {
                    observed = current;
                    var updated = (ErrorHandler2)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref errorHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            // A remove that races with an add on errorHandler can lose the exchange; it then
            // retries against the list that now includes the new handler, so both changes take
            // effect.
            remove
            {
                ErrorHandler2 current = errorHandler;
                ErrorHandler2 observed;
                do
                {
                    observed = current;
                    var updated = (ErrorHandler2)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref errorHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// Handlers for StatusChanged9 are stored in calibrationIdentificationsCanSensor.
        /// </summary>
        public event CalibrationIdentificationsCanSensorHandler StatusChanged9
        {
            add
            {
                CalibrationIdentificationsCanSensorHandler current = calibrationIdentificationsCanSensor;
                CalibrationIdentificationsCanSensorHandler observed;
                do
                {
                    observed = current;
                    var updated = (CalibrationIdentificationsCanSensorHandler)Delegate.Combine(observed, value);
                    // The cast is needed because Delegate.Combine returns the base Delegate type;
                    // both operands share this handler type, so the result does too.
                    current = Interlocked.CompareExchange(ref calibrationIdentificationsCanSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                CalibrationIdentificationsCanSensorHandler current = calibrationIdentificationsCanSensor;
                CalibrationIdentificationsCanSensorHandler observed;
                do
                {
                    observed = current;
                    var updated = (CalibrationIdentificationsCanSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref calibrationIdentificationsCanSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// TimedOut4 keeps its handlers in calibrationVerificationNumberCanSensor.
        /// </summary>
        public event CalibrationVerificationNumberCanSensorHandler TimedOut4
        {
            add
            {
                CalibrationVerificationNumberCanSensorHandler current = calibrationVerificationNumberCanSensor;
                CalibrationVerificationNumberCanSensorHandler observed;
                do
                {
                    observed = current;
                    // Under contention the loop may run several times, but each pass does only one
                    // read of the previous result, one new delegate and one atomic exchange.
                    var updated = (CalibrationVerificationNumberCanSensorHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref calibrationVerificationNumberCanSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                CalibrationVerificationNumberCanSensorHandler current = calibrationVerificationNumberCanSensor;
                CalibrationVerificationNumberCanSensorHandler observed;
                do
                {
                    observed = current;
                    var updated = (CalibrationVerificationNumberCanSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref calibrationVerificationNumberCanSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// Reset stores its subscribers in obdmidSensor.
        /// </summary>
        public event OBDMIDSensorHandler Reset
        {
            add
            {
                OBDMIDSensorHandler current = obdmidSensor;
                OBDMIDSensorHandler observed;
                do
                {
                    observed = current;
                    var updated = (OBDMIDSensorHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref obdmidSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                OBDMIDSensorHandler current = obdmidSensor;
                OBDMIDSensorHandler observed;
                do
                {
                    observed = current;
                    var updated = (OBDMIDSensorHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref obdmidSensor, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// ProgressChanged7 is backed by progressHandler.
        /// </summary>
        public event ProgressHandler ProgressChanged7
        {
            add
            {
                ProgressHandler current = progressHandler;
                ProgressHandler observed;
                do
                {
                    observed = current;
                    var updated = (ProgressHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref progressHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                ProgressHandler current = progressHandler;
                ProgressHandler observed;
                do
                {
                    observed = current;
                    var updated = (ProgressHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref progressHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// AlertRaised is backed by alertHandler.
        /// </summary>
        public event AlertHandler AlertRaised
        {
            add
            {
                AlertHandler current = alertHandler;
                AlertHandler observed;
                do
                {
                    observed = current;
                    var updated = (AlertHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref alertHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                AlertHandler current = alertHandler;
                AlertHandler observed;
                do
                {
                    observed = current;
                    var updated = (AlertHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref alertHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }

        /// <summary>
        /// Closed takes DataChangedHandler subscribers and stores them in closedHandler, a field no
        /// other event in this file touches.
        /// </summary>
        public event DataChangedHandler Closed
        {
            add
            {
                DataChangedHandler current = closedHandler;
                DataChangedHandler observed;
                do
                {
                    observed = current;
                    var updated = (DataChangedHandler)Delegate.Combine(observed, value);
                    current = Interlocked.CompareExchange(ref closedHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
            remove
            {
                DataChangedHandler current = closedHandler;
                DataChangedHandler observed;
                do
                {
                    observed = current;
                    // Removal keeps the remaining handlers in their original order, and a handler
                    // added twice needs two removals before it stops being called.
                    var updated = (DataChangedHandler)Delegate.Remove(observed, value);
                    current = Interlocked.CompareExchange(ref closedHandler, updated, observed);
                } while (!ReferenceEquals(current, observed));
            }
        }
    }
}
