/*
 * Ten public events each keep their subscribers in a separate delegate field of the class and
 * change that field without taking a lock. Every add or remove accessor reads the field, builds a
 * new combined or reduced delegate, and publishes it with Interlocked.CompareExchange. If another
 * thread changed the field between the read and the swap, the accessor retries. Delegates are
 * immutable, so any reader of a field sees either the old complete invocation list or the new one.
 * The events share no state with each other; each accessor pair touches only its own field.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		/// <summary>
		/// Adding or removing here changes only the auxiliaryInputsOutputsSensor field, which holds
		/// this event's whole invocation list.
		/// </summary>
		public event AuxiliaryInputsOutputsSensorHandler DataReceived7
		{
			add
			{
				// The field is read once, before the loop. On a retry the loop reuses the value
				// CompareExchange returned instead of reading the field again.
				AuxiliaryInputsOutputsSensorHandler current = auxiliaryInputsOutputsSensor;
				AuxiliaryInputsOutputsSensorHandler previous;
				// The loop ends only when the value returned is the same object as previous, which
				// means the swap took place. The casts to object make this a reference test.
				// Delegate == compares invocation lists by content, so it could treat a different
				// but equal list as a successful swap.
				do
				{
					previous = current;
					// Delegate.Combine appends value after the existing handlers. With no
					// subscribers (previous null) it returns value itself, and adding null leaves
					// the list as it is. Subscribing the same handler twice stores it twice, so it
					// runs twice per invocation.
					AuxiliaryInputsOutputsSensorHandler updated = (AuxiliaryInputsOutputsSensorHandler)Delegate.Combine(previous, value);
					// CompareExchange writes updated only if the field still holds previous, and
					// it returns whatever the field held. Example: the list is [A] and two threads
					// add B and C at once. The first swap succeeds and gives [A,B]. The second
					// gets back [A,B], which is not its [A], so it loops and builds [A,B,C].
					current = Interlocked.CompareExchange(ref auxiliaryInputsOutputsSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			// Removal uses the same read, build and compare-and-swap retry as add, so a racing
			// unsubscribe and subscribe both take effect.
			remove
			{
				AuxiliaryInputsOutputsSensorHandler current = auxiliaryInputsOutputsSensor;
				AuxiliaryInputsOutputsSensorHandler previous;
				do
				{
					previous = current;
					// Delegate.Remove drops the last occurrence of value's handlers. If value is
					// not subscribed, the list comes back unchanged. Removing the only handler
					// leaves the field null, so a later add starts from empty.
					AuxiliaryInputsOutputsSensorHandler updated = (AuxiliaryInputsOutputsSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref auxiliaryInputsOutputsSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// This is the same lock-free pattern, applied to the massAirFlowSensor field. The
		/// accessor's delegate type must match the field's type, or the ref argument to
		/// CompareExchange would not compile.
		/// </summary>
		public event MassAirFlowSensorHandler StatusChanged8
		{
			add
			{
				MassAirFlowSensorHandler current = massAirFlowSensor;
				MassAirFlowSensorHandler previous;
				do
				{
					previous = current;
					MassAirFlowSensorHandler updated = (MassAirFlowSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref massAirFlowSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				MassAirFlowSensorHandler current = massAirFlowSensor;
				MassAirFlowSensorHandler previous;
				do
				{
					previous = current;
					MassAirFlowSensorHandler updated = (MassAirFlowSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref massAirFlowSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// This event stores its list in engineCoolantTemperatureSensor and follows the same retry
		/// loop.
		/// </summary>
		public event EngineCoolantTemperatureSensorHandler ErrorRaised7
		{
			add
			{
				EngineCoolantTemperatureSensorHandler current = engineCoolantTemperatureSensor;
				EngineCoolantTemperatureSensorHandler previous;
				do
				{
					previous = current;
					EngineCoolantTemperatureSensorHandler updated = (EngineCoolantTemperatureSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref engineCoolantTemperatureSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				EngineCoolantTemperatureSensorHandler current = engineCoolantTemperatureSensor;
				EngineCoolantTemperatureSensorHandler previous;
				do
				{
					previous = current;
					EngineCoolantTemperatureSensorHandler updated = (EngineCoolantTemperatureSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref engineCoolantTemperatureSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// Subscribers live in connectionOpenedHandler, and adds and removes go through the same
		/// compare-and-swap loop.
		/// </summary>
		public event ConnectionOpenedHandler ConnectionOpened2
		{
			add
			{
				ConnectionOpenedHandler current = connectionOpenedHandler;
				ConnectionOpenedHandler previous;
				do
				{
					previous = current;
					ConnectionOpenedHandler updated = (ConnectionOpenedHandler)Delegate.Combine(previous, value);
					// A failed swap returns the newer list, so the next iteration combines value
					// into that list rather than into a stale copy.
					current = Interlocked.CompareExchange(ref connectionOpenedHandler, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				ConnectionOpenedHandler current = connectionOpenedHandler;
				ConnectionOpenedHandler previous;
				do
				{
					previous = current;
					ConnectionOpenedHandler updated = (ConnectionOpenedHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref connectionOpenedHandler, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// This event works on the commandedEGRandEGRErrorSensor field with the same lock-free add
		/// and remove.
		/// </summary>
		public event CommandedEGRandEGRErrorSensorHandler ConnectionClosed2
		{
			add
			{
				CommandedEGRandEGRErrorSensorHandler current = commandedEGRandEGRErrorSensor;
				CommandedEGRandEGRErrorSensorHandler previous;
				do
				{
					previous = current;
					CommandedEGRandEGRErrorSensorHandler updated = (CommandedEGRandEGRErrorSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref commandedEGRandEGRErrorSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				CommandedEGRandEGRErrorSensorHandler current = commandedEGRandEGRErrorSensor;
				CommandedEGRandEGRErrorSensorHandler previous;
				do
				{
					previous = current;
					CommandedEGRandEGRErrorSensorHandler updated = (CommandedEGRandEGRErrorSensorHandler)Delegate.Remove(previous, value);
					// Unsubscribing a handler that was never added still performs one successful
					// swap of the unchanged list and then exits.
					current = Interlocked.CompareExchange(ref commandedEGRandEGRErrorSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// Handlers are kept in exhaustGasRecirculationTemperatureSensor and updated with the same
		/// retry loop.
		/// </summary>
		public event ExhaustGasRecirculationTemperatureSensorHandler ReadingUpdated4
		{
			add
			{
				ExhaustGasRecirculationTemperatureSensorHandler current = exhaustGasRecirculationTemperatureSensor;
				ExhaustGasRecirculationTemperatureSensorHandler previous;
				do
				{
					previous = current;
					ExhaustGasRecirculationTemperatureSensorHandler updated = (ExhaustGasRecirculationTemperatureSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref exhaustGasRecirculationTemperatureSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				ExhaustGasRecirculationTemperatureSensorHandler current = exhaustGasRecirculationTemperatureSensor;
				ExhaustGasRecirculationTemperatureSensorHandler previous;
				do
				{
					previous = current;
					ExhaustGasRecirculationTemperatureSensorHandler updated = (ExhaustGasRecirculationTemperatureSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref exhaustGasRecirculationTemperatureSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// The commandSentHandler field holds this event's subscribers and is updated by
		/// compare-and-swap.
		/// </summary>
		public event CommandSentHandler2 CommandSent2
		{
			add
			{
				CommandSentHandler2 current = commandSentHandler;
				CommandSentHandler2 previous;
				do
				{
					previous = current;
					CommandSentHandler2 updated = (CommandSentHandler2)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref commandSentHandler, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				CommandSentHandler2 current = commandSentHandler;
				CommandSentHandler2 previous;
				do
				{
					previous = current;
					CommandSentHandler2 updated = (CommandSentHandler2)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref commandSentHandler, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// This event follows the same pattern on fuelPressureControlSensor.
		/// </summary>
		public event FuelPressureControlSensorHandler ResponseReceived7
		{
			add
			{
				FuelPressureControlSensorHandler current = fuelPressureControlSensor;
				FuelPressureControlSensorHandler previous;
				do
				{
					previous = current;
					FuelPressureControlSensorHandler updated = (FuelPressureControlSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref fuelPressureControlSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				FuelPressureControlSensorHandler current = fuelPressureControlSensor;
				FuelPressureControlSensorHandler previous;
				do
				{
					previous = current;
					FuelPressureControlSensorHandler updated = (FuelPressureControlSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref fuelPressureControlSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// Subscribers are stored in boostPressureControlSensor and changed lock-free like the
		/// events above.
		/// </summary>
		public event BoostPressureControlSensorHandler TimeoutRaised
		{
			add
			{
				BoostPressureControlSensorHandler current = boostPressureControlSensor;
				BoostPressureControlSensorHandler previous;
				do
				{
					previous = current;
					BoostPressureControlSensorHandler updated = (BoostPressureControlSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref boostPressureControlSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				BoostPressureControlSensorHandler current = boostPressureControlSensor;
				BoostPressureControlSensorHandler previous;
				do
				{
					previous = current;
					BoostPressureControlSensorHandler updated = (BoostPressureControlSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref boostPressureControlSensor, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// The last event keeps its list in deviceFoundHandler, with the identical add and remove
		/// retry loops.
		/// </summary>
		public event DeviceFoundHandler2 DeviceFound2
		{
			add
			{
				DeviceFoundHandler2 current = deviceFoundHandler;
				DeviceFoundHandler2 previous;
				do
				{
					previous = current;
					DeviceFoundHandler2 updated = (DeviceFoundHandler2)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref deviceFoundHandler, updated, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				DeviceFoundHandler2 current = deviceFoundHandler;
				DeviceFoundHandler2 previous;
				do
				{
					previous = current;
					DeviceFoundHandler2 updated = (DeviceFoundHandler2)Delegate.Remove(previous, value);
					// Under heavy contention this loop can run several times, but each pass does
					// only a combine or remove and one atomic swap.
					current = Interlocked.CompareExchange(ref deviceFoundHandler, updated, previous);
				}
				while ((object)current != (object)previous);
			}
		}
	}
}
