/*
 * Exposes ten public events on the partial ObdEventHub class, each stored in a delegate field of
 * the class and each with hand-written add and remove accessors. Every accessor runs the same
 * lock-free retry loop. It snapshots the field, builds a new combined or reduced delegate from
 * that snapshot, and publishes it with Interlocked.CompareExchange only if the field still holds
 * the snapshot. If another thread swapped the field in the meantime, the loop retries with the
 * fresher value, so concurrent subscribe and unsubscribe calls never overwrite each other.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Subscriptions to DataReceived2 are stored in the dataReceived field, and both accessors
        /// update it without taking a lock.
        /// </summary>
        public event DataReceivedHandler4 DataReceived2
        {
            add
            {
                // The field is read once before the loop. Each later pass reuses the value that
                // CompareExchange returned, which is what the field held at the moment of the
                // failed swap.
                DataReceivedHandler4 current = dataReceived;
                DataReceivedHandler4 previous;
                do
                {
                    previous = current;
                    // Delegate.Combine returns a new delegate and leaves previous untouched. With
                    // no subscribers yet, previous is null and the result is simply value. A null
                    // value returns previous unchanged. The cast is required because Combine
                    // returns the base Delegate type.
                    DataReceivedHandler4 updated = (DataReceivedHandler4)Delegate.Combine(previous, value);
                    // The swap stores updated only if dataReceived still references previous, and
                    // it returns the reference it found either way. For example, thread A reads
                    // null while thread B stores h1. A's swap then returns h1, the check fails,
                    // and A combines h1 with its own handler on the next pass, so h1 is kept.
                    current = Interlocked.CompareExchange(ref dataReceived, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                // The remove accessor mirrors add, with the same snapshot, build and swap cycle,
                // but shrinks the invocation list instead of growing it.
                DataReceivedHandler4 current = dataReceived;
                DataReceivedHandler4 previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops only the last occurrence of value. If value was never
                    // subscribed, it returns previous itself, so the swap succeeds and the loop
                    // ends after one pass with nothing changed. Removing the only handler yields
                    // null, which leaves the event with no subscribers.
                    DataReceivedHandler4 updated = (DataReceivedHandler4)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref dataReceived, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// StatusChanged2 keeps its subscribers in statusChanged, using the same compare-and-swap
        /// loop.
        /// </summary>
        public event StatusChangedHandler2 StatusChanged2
        {
            add
            {
                StatusChangedHandler2 current = statusChanged;
                StatusChangedHandler2 previous;
                do
                {
                    previous = current;
                    // Subscribing the same handler twice puts it into the list twice, so it will
                    // be invoked twice until it is removed twice.
                    StatusChangedHandler2 updated = (StatusChangedHandler2)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref statusChanged, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                StatusChangedHandler2 current = statusChanged;
                StatusChangedHandler2 previous;
                do
                {
                    previous = current;
                    StatusChangedHandler2 updated = (StatusChangedHandler2)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref statusChanged, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// ErrorOccurred keeps its subscribers in errorOccurred.
        /// </summary>
        public event ErrorHandler3 ErrorOccurred
        {
            add
            {
                ErrorHandler3 current = errorOccurred;
                ErrorHandler3 previous;
                do
                {
                    previous = current;
                    ErrorHandler3 updated = (ErrorHandler3)Delegate.Combine(previous, value);
                    // Checking the result with ReferenceEquals rather than equality matters here.
                    // Two different delegate instances with the same targets compare equal, but
                    // only the exact snapshot proves that no other thread wrote in between.
                    current = Interlocked.CompareExchange(ref errorOccurred, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                ErrorHandler3 current = errorOccurred;
                ErrorHandler3 previous;
                do
                {
                    previous = current;
                    ErrorHandler3 updated = (ErrorHandler3)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref errorOccurred, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// TimeoutOccurred2 is backed by the airIntakeTemperatureSensor field, so handlers added
        /// here are whatever that field holds. Any code that invokes or clears
        /// airIntakeTemperatureSensor affects this event's subscribers.
        /// </summary>
        public event AirIntakeTemperatureSensorHandler TimeoutOccurred2
        {
            add
            {
                AirIntakeTemperatureSensorHandler current = airIntakeTemperatureSensor;
                AirIntakeTemperatureSensorHandler previous;
                do
                {
                    previous = current;
                    AirIntakeTemperatureSensorHandler updated = (AirIntakeTemperatureSensorHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref airIntakeTemperatureSensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                AirIntakeTemperatureSensorHandler current = airIntakeTemperatureSensor;
                AirIntakeTemperatureSensorHandler previous;
                do
                {
                    previous = current;
                    AirIntakeTemperatureSensorHandler updated = (AirIntakeTemperatureSensorHandler)Delegate.Remove(previous, value);
                    // A retry can only happen when another thread changed the field between the
                    // snapshot and the swap. Each pass does only a small allocation, so the loop
                    // normally finishes in one or two passes.
                    current = Interlocked.CompareExchange(ref airIntakeTemperatureSensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// Connected keeps its subscribers in the connected field.
        /// </summary>
        public event ConnectedHandler Connected
        {
            add
            {
                ConnectedHandler current = connected;
                ConnectedHandler previous;
                do
                {
                    previous = current;
                    ConnectedHandler updated = (ConnectedHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref connected, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                ConnectedHandler current = connected;
                ConnectedHandler previous;
                do
                {
                    previous = current;
                    ConnectedHandler updated = (ConnectedHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref connected, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// Disconnected is backed by the absoluteThrottlePositionSensor field, with the same link
        /// between the field and this event's subscribers.
        /// </summary>
        public event AbsoluteThrottlePositionSensorHandler Disconnected
        {
            add
            {
                AbsoluteThrottlePositionSensorHandler current = absoluteThrottlePositionSensor;
                AbsoluteThrottlePositionSensorHandler previous;
                do
                {
                    previous = current;
                    AbsoluteThrottlePositionSensorHandler updated = (AbsoluteThrottlePositionSensorHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref absoluteThrottlePositionSensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                AbsoluteThrottlePositionSensorHandler current = absoluteThrottlePositionSensor;
                AbsoluteThrottlePositionSensorHandler previous;
                do
                {
                    previous = current;
                    AbsoluteThrottlePositionSensorHandler updated = (AbsoluteThrottlePositionSensorHandler)Delegate.Remove(previous, value);
                    // A failed swap writes nothing, so the updated delegate built from a stale
                    // snapshot is simply discarded and rebuilt from current.
                    current = Interlocked.CompareExchange(ref absoluteThrottlePositionSensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// MessageReceived keeps its subscribers in messageReceived.
        /// </summary>
        public event MessageHandler MessageReceived
        {
            add
            {
                MessageHandler current = messageReceived;
                MessageHandler previous;
                do
                {
                    previous = current;
                    MessageHandler updated = (MessageHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref messageReceived, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                MessageHandler current = messageReceived;
                MessageHandler previous;
                do
                {
                    previous = current;
                    MessageHandler updated = (MessageHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref messageReceived, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// ProgressChanged2 is backed by the oxygenSensorsLocation13Sensor field.
        /// </summary>
        public event OxygenSensorsLocation13SensorHandler ProgressChanged2
        {
            add
            {
                OxygenSensorsLocation13SensorHandler current = oxygenSensorsLocation13Sensor;
                OxygenSensorsLocation13SensorHandler previous;
                do
                {
                    previous = current;
                    OxygenSensorsLocation13SensorHandler updated = (OxygenSensorsLocation13SensorHandler)Delegate.Combine(previous, value);
                    // Delegates are immutable, so a reader holding an earlier value of the field
                    // keeps a complete, consistent list while this swap installs the new one.
                    current = Interlocked.CompareExchange(ref oxygenSensorsLocation13Sensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                OxygenSensorsLocation13SensorHandler current = oxygenSensorsLocation13Sensor;
                OxygenSensorsLocation13SensorHandler previous;
                do
                {
                    previous = current;
                    OxygenSensorsLocation13SensorHandler updated = (OxygenSensorsLocation13SensorHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref oxygenSensorsLocation13Sensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// RequestSent is backed by the o2Sensor field.
        /// </summary>
        public event O2SensorHandler RequestSent
        {
            add
            {
                O2SensorHandler current = o2Sensor;
                O2SensorHandler previous;
                do
                {
                    previous = current;
                    O2SensorHandler updated = (O2SensorHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref o2Sensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                O2SensorHandler current = o2Sensor;
                O2SensorHandler previous;
                do
                {
                    previous = current;
                    O2SensorHandler updated = (O2SensorHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref o2Sensor, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
        /// <summary>
        /// ResponseReceived2 is backed by the obdRequirements field, and is the last of the ten
        /// events built on this lock-free pattern.
        /// </summary>
        public event ObdRequirementsHandler ResponseReceived2
        {
            add
            {
                ObdRequirementsHandler current = obdRequirements;
                ObdRequirementsHandler previous;
                do
                {
                    previous = current;
                    ObdRequirementsHandler updated = (ObdRequirementsHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref obdRequirements, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
            remove
            {
                ObdRequirementsHandler current = obdRequirements;
                ObdRequirementsHandler previous;
                do
                {
                    previous = current;
                    ObdRequirementsHandler updated = (ObdRequirementsHandler)Delegate.Remove(previous, value);
                    // Unsubscribing a handler that was added twice leaves one copy in
                    // obdRequirements. A second remove is needed to take it out completely.
                    current = Interlocked.CompareExchange(ref obdRequirements, updated, previous);
                }
                while (!ReferenceEquals(current, previous));
            }
        }
    }
}
