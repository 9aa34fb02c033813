/*
 * Ten events are exposed, and each one keeps its subscribers in its own delegate field of this
 * partial class without taking a lock. Every add and remove accessor reads the field and builds a
 * new delegate with Delegate.Combine or Delegate.Remove. It then publishes that delegate with
 * Interlocked.CompareExchange, but only if the field still holds the value it read. If another
 * thread changed the field in between, the loop retries from the value CompareExchange handed
 * back, so concurrent subscriptions are not lost. The events share no state and need no call
 * order, since each accessor pair touches only its own field.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Subscribers for ConnectionChanged4 live in absoluteFuelRailPressureSensor. Any thread
        /// reading that field sees either the whole old delegate or the whole new one, never a
        /// partial list.
        /// </summary>
        public event AbsoluteFuelRailPressureSensorHandler ConnectionChanged4
        {
            add
            {
                // This snapshot is null when nobody is subscribed, and Combine then simply returns
                // value.
                AbsoluteFuelRailPressureSensorHandler handler1 = this.absoluteFuelRailPressureSensor;
                while (true)
                {
                    AbsoluteFuelRailPressureSensorHandler handler2 = handler1;
                    // Combine builds a new delegate and leaves handler2 unchanged, so the snapshot
                    // is still valid if the swap below fails. Adding the same handler twice keeps
                    // both entries, and it would then run twice.
                    AbsoluteFuelRailPressureSensorHandler handler3 = (AbsoluteFuelRailPressureSensorHandler)System.Delegate.Combine(handler2, value);
                    // This writes handler3 only if the field still equals handler2, and it returns
                    // whatever the field held. For example, threads adding A and B both read null.
                    // A's swap succeeds, B's returns A, so B loops and combines onto A, ending
                    // with A then B.
                    handler1 = System.Threading.Interlocked.CompareExchange<AbsoluteFuelRailPressureSensorHandler>(ref this.absoluteFuelRailPressureSensor, handler3, handler2);
                    // The object casts force a reference comparison instead of the delegate
                    // equality operator, which compares invocation lists. Only identity shows that
                    // this thread's own swap took effect.
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                // Removal uses the same snapshot, rebuild, swap and retry steps as add.
                AbsoluteFuelRailPressureSensorHandler handler1 = this.absoluteFuelRailPressureSensor;
                while (true)
                {
                    AbsoluteFuelRailPressureSensorHandler handler2 = handler1;
                    // Remove drops the last occurrence of value. If value is not subscribed, it
                    // returns handler2 itself. Removing the only handler yields null, which leaves
                    // the event empty again.
                    AbsoluteFuelRailPressureSensorHandler handler3 = (AbsoluteFuelRailPressureSensorHandler)System.Delegate.Remove(handler2, value);
                    // When value was absent, this writes the same reference back and succeeds on
                    // the first pass.
                    handler1 = System.Threading.Interlocked.CompareExchange<AbsoluteFuelRailPressureSensorHandler>(ref this.absoluteFuelRailPressureSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// DataReceived6 is backed by dataReceived3 and uses the same lock-free pattern.
        /// </summary>
        public event DataReceivedHandler7 DataReceived6
        {
            add
            {
                DataReceivedHandler7 handler1 = this.dataReceived3;
                // The loop has no bound and ends only when a swap succeeds. Each failed pass means
                // another thread's swap succeeded, so progress is always made somewhere.
                while (true)
                {
                    DataReceivedHandler7 handler2 = handler1;
                    DataReceivedHandler7 handler3 = (DataReceivedHandler7)System.Delegate.Combine(handler2, value);
                    // On failure, handler1 already holds the newer field value, so the next pass
                    // needs no separate read of the field.
                    handler1 = System.Threading.Interlocked.CompareExchange<DataReceivedHandler7>(ref this.dataReceived3, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                DataReceivedHandler7 handler1 = this.dataReceived3;
                while (true)
                {
                    DataReceivedHandler7 handler2 = handler1;
                    // A null value leaves the list unchanged here, and in Combine as well, so a
                    // null subscription is a no-op.
                    DataReceivedHandler7 handler3 = (DataReceivedHandler7)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange<DataReceivedHandler7>(ref this.dataReceived3, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ErrorOccurred2 keeps its subscribers in errorOccurred2.
        /// </summary>
        public event ErrorOccurredHandler ErrorOccurred2
        {
            add
            {
                ErrorOccurredHandler handler1 = this.errorOccurred2;
                while (true)
                {
                    ErrorOccurredHandler handler2 = handler1;
                    // The cast is needed because Combine returns the base Delegate type. Combine
                    // only joins delegates of the same runtime type.
                    ErrorOccurredHandler handler3 = (ErrorOccurredHandler)System.Delegate.Combine(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange<ErrorOccurredHandler>(ref this.errorOccurred2, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                ErrorOccurredHandler handler1 = this.errorOccurred2;
                while (true)
                {
                    ErrorOccurredHandler handler2 = handler1;
                    ErrorOccurredHandler handler3 = (ErrorOccurredHandler)System.Delegate.Remove(handler2, value);
                    // CompareExchange acts as a full memory barrier, so other threads see the new
                    // list as soon as the swap succeeds.
                    handler1 = System.Threading.Interlocked.CompareExchange<ErrorOccurredHandler>(ref this.errorOccurred2, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ProtocolChanged3 stores its subscribers in engineOilTemperatureSensor, with the same add
        /// and remove loop.
        /// </summary>
        public event EngineOilTemperatureSensorHandler ProtocolChanged3
        {
            add
            {
                EngineOilTemperatureSensorHandler handler1 = this.engineOilTemperatureSensor;
                while (true)
                {
                    EngineOilTemperatureSensorHandler handler2 = handler1;
                    EngineOilTemperatureSensorHandler handler3 = (EngineOilTemperatureSensorHandler)System.Delegate.Combine(handler2, value);
                    // Because delegates are immutable, a thread that is invoking the old list
                    // while this swap happens still runs the old list unchanged.
                    handler1 = System.Threading.Interlocked.CompareExchange<EngineOilTemperatureSensorHandler>(ref this.engineOilTemperatureSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                EngineOilTemperatureSensorHandler handler1 = this.engineOilTemperatureSensor;
                while (true)
                {
                    EngineOilTemperatureSensorHandler handler2 = handler1;
                    // If a handler was added twice, one removal leaves one copy subscribed.
                    EngineOilTemperatureSensorHandler handler3 = (EngineOilTemperatureSensorHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange<EngineOilTemperatureSensorHandler>(ref this.engineOilTemperatureSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ReadingUpdated3 keeps its subscribers in fuelInjectionTimingSensor.
        /// </summary>
        public event FuelInjectionTimingSensorHandler ReadingUpdated3
        {
            add
            {
                FuelInjectionTimingSensorHandler handler1 = this.fuelInjectionTimingSensor;
                while (true)
                {
                    FuelInjectionTimingSensorHandler handler2 = handler1;
                    FuelInjectionTimingSensorHandler handler3 = (FuelInjectionTimingSensorHandler)System.Delegate.Combine(handler2, value);
                    // Two concurrent adds cannot overwrite each other, because whichever swap
                    // loses sees a mismatch and recombines onto the winner's list.
                    handler1 = System.Threading.Interlocked.CompareExchange<FuelInjectionTimingSensorHandler>(ref this.fuelInjectionTimingSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                FuelInjectionTimingSensorHandler handler1 = this.fuelInjectionTimingSensor;
                while (true)
                {
                    FuelInjectionTimingSensorHandler handler2 = handler1;
                    FuelInjectionTimingSensorHandler handler3 = (FuelInjectionTimingSensorHandler)System.Delegate.Remove(handler2, value);
                    // A concurrent add and remove on this field also serialize through the retry,
                    // so both changes land in the final list.
                    handler1 = System.Threading.Interlocked.CompareExchange<FuelInjectionTimingSensorHandler>(ref this.fuelInjectionTimingSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// StatusChanged7 is backed by emissionRequirementsSensor.
        /// </summary>
        public event EmissionRequirementsSensorHandler StatusChanged7
        {
            add
            {
                EmissionRequirementsSensorHandler handler1 = this.emissionRequirementsSensor;
                while (true)
                {
                    EmissionRequirementsSensorHandler handler2 = handler1;
                    EmissionRequirementsSensorHandler handler3 = (EmissionRequirementsSensorHandler)System.Delegate.Combine(handler2, value);
                    // The comparison uses reference identity, so an equal but distinct list built
                    // by another thread still counts as a change and forces a retry.
                    handler1 = System.Threading.Interlocked.CompareExchange<EmissionRequirementsSensorHandler>(ref this.emissionRequirementsSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                EmissionRequirementsSensorHandler handler1 = this.emissionRequirementsSensor;
                while (true)
                {
                    EmissionRequirementsSensorHandler handler2 = handler1;
                    // Remove matches by target and method, so an equivalent delegate instance can
                    // unsubscribe a handler even if it is not the same object that was added.
                    EmissionRequirementsSensorHandler handler3 = (EmissionRequirementsSensorHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange<EmissionRequirementsSensorHandler>(ref this.emissionRequirementsSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// TroubleCodeFound2 stores its subscribers in driverRequestedEngineTorqueSensor.
        /// </summary>
        public event DriverRequestedEngineTorqueSensorHandler TroubleCodeFound2
        {
            add
            {
                DriverRequestedEngineTorqueSensorHandler handler1 = this.driverRequestedEngineTorqueSensor;
                while (true)
                {
                    DriverRequestedEngineTorqueSensorHandler handler2 = handler1;
                    DriverRequestedEngineTorqueSensorHandler handler3 = (DriverRequestedEngineTorqueSensorHandler)System.Delegate.Combine(handler2, value);
                    // The swap succeeds only when the field still holds the exact snapshot read on
                    // this pass.
                    handler1 = System.Threading.Interlocked.CompareExchange<DriverRequestedEngineTorqueSensorHandler>(ref this.driverRequestedEngineTorqueSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                DriverRequestedEngineTorqueSensorHandler handler1 = this.driverRequestedEngineTorqueSensor;
                while (true)
                {
                    DriverRequestedEngineTorqueSensorHandler handler2 = handler1;
                    // If another thread already removed this handler, the result equals the
                    // current list and the swap completes without change.
                    DriverRequestedEngineTorqueSensorHandler handler3 = (DriverRequestedEngineTorqueSensorHandler)System.Delegate.Remove(handler2, value);
                    handler1 = System.Threading.Interlocked.CompareExchange<DriverRequestedEngineTorqueSensorHandler>(ref this.driverRequestedEngineTorqueSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// SensorValueUpdated keeps its subscribers in actualEngineTorqueSensor.
        /// </summary>
        public event ActualEngineTorqueSensorHandler SensorValueUpdated
        {
            add
            {
                ActualEngineTorqueSensorHandler handler1 = this.actualEngineTorqueSensor;
                while (true)
                {
                    ActualEngineTorqueSensorHandler handler2 = handler1;
                    ActualEngineTorqueSensorHandler handler3 = (ActualEngineTorqueSensorHandler)System.Delegate.Combine(handler2, value);
                    // A subscriber added while an event is being raised is not called for that
                    // raise, because the raiser holds the older list.
                    handler1 = System.Threading.Interlocked.CompareExchange<ActualEngineTorqueSensorHandler>(ref this.actualEngineTorqueSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                ActualEngineTorqueSensorHandler handler1 = this.actualEngineTorqueSensor;
                while (true)
                {
                    ActualEngineTorqueSensorHandler handler2 = handler1;
                    ActualEngineTorqueSensorHandler handler3 = (ActualEngineTorqueSensorHandler)System.Delegate.Remove(handler2, value);
                    // After this swap, the removed handler can still be called once by a raise
                    // that began from the earlier list.
                    handler1 = System.Threading.Interlocked.CompareExchange<ActualEngineTorqueSensorHandler>(ref this.actualEngineTorqueSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// DeviceDetected is backed by the deviceDetected field and follows the same pattern.
        /// </summary>
        public event DeviceDetectedHandler DeviceDetected
        {
            add
            {
                DeviceDetectedHandler handler1 = this.deviceDetected;
                while (true)
                {
                    DeviceDetectedHandler handler2 = handler1;
                    DeviceDetectedHandler handler3 = (DeviceDetectedHandler)System.Delegate.Combine(handler2, value);
                    // Retries rebuild handler3 from scratch, so no partial result from a failed
                    // pass is ever published.
                    handler1 = System.Threading.Interlocked.CompareExchange<DeviceDetectedHandler>(ref this.deviceDetected, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                DeviceDetectedHandler handler1 = this.deviceDetected;
                while (true)
                {
                    DeviceDetectedHandler handler2 = handler1;
                    DeviceDetectedHandler handler3 = (DeviceDetectedHandler)System.Delegate.Remove(handler2, value);
                    // Removing every subscriber returns this field to null, the same state it has
                    // before any add.
                    handler1 = System.Threading.Interlocked.CompareExchange<DeviceDetectedHandler>(ref this.deviceDetected, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// SessionEnded2 stores its subscribers in engineTorqueDataSensor.
        /// </summary>
        public event EngineTorqueDataSensorHandler SessionEnded2
        {
            add
            {
                EngineTorqueDataSensorHandler handler1 = this.engineTorqueDataSensor;
                while (true)
                {
                    EngineTorqueDataSensorHandler handler2 = handler1;
                    EngineTorqueDataSensorHandler handler3 = (EngineTorqueDataSensorHandler)System.Delegate.Combine(handler2, value);
                    // The order of subscription is the order in which swaps succeed, not the order
                    // in which add calls began.
                    handler1 = System.Threading.Interlocked.CompareExchange<EngineTorqueDataSensorHandler>(ref this.engineTorqueDataSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
            remove
            {
                EngineTorqueDataSensorHandler handler1 = this.engineTorqueDataSensor;
                while (true)
                {
                    EngineTorqueDataSensorHandler handler2 = handler1;
                    EngineTorqueDataSensorHandler handler3 = (EngineTorqueDataSensorHandler)System.Delegate.Remove(handler2, value);
                    // Each pass publishes either the full removal or nothing, so the field never
                    // holds a half-updated list.
                    handler1 = System.Threading.Interlocked.CompareExchange<EngineTorqueDataSensorHandler>(ref this.engineTorqueDataSensor, handler3, handler2);
                    if ((object)handler1 == (object)handler2)
                    {
                        return;
                    }
                }
            }
        }
    }
}
