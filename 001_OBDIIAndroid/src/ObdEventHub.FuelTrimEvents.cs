/*
 * Ten public events on ObdEventHub each keep their subscribers in their own delegate-typed field,
 * and their hand-written add and remove accessors update that field without a lock. Every accessor
 * runs the same retry loop. It reads the field, builds a new delegate with Delegate.Combine or
 * Delegate.Remove, and publishes it with Interlocked.CompareExchange only if the field still holds
 * the value it read. Delegates are immutable, so a thread reading the field sees either the old
 * list or the new one, never a mix. Handlers may be added and removed from any thread in any
 * order.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		/// <summary>
		/// ConnectionChanged keeps its handlers in connectionChangedHandler. Adding the same
		/// handler twice makes it run twice, since Combine appends rather than deduplicates.
		/// </summary>
		public event ConnectionChangedHandler ConnectionChanged
		{
			add
			{
				// The snapshot is null while nobody has subscribed, and Combine(null, value) then
				// simply yields value.
				ConnectionChangedHandler current = connectionChangedHandler;
				ConnectionChangedHandler previous;
				do
				{
					previous = current;
					// CompareExchange returns what the field held. If that differs from previous,
					// another thread changed the field in between, so the loop retries from that
					// fresher value. The (object) cast in the loop test forces a reference check
					// instead of the delegate equality operator, which would compare invocation
					// lists.
					current = Interlocked.CompareExchange(ref connectionChangedHandler, (ConnectionChangedHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				ConnectionChangedHandler current = connectionChangedHandler;
				ConnectionChangedHandler previous;
				do
				{
					previous = current;
					// Remove drops only the last occurrence of value. Removing a handler that is
					// not subscribed returns previous unchanged, and removing the sole handler
					// stores null.
					current = Interlocked.CompareExchange(ref connectionChangedHandler, (ConnectionChangedHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// DataReceived uses the same pattern over dataReceivedHandler2, holding
		/// DataReceivedHandler3 delegates.
		/// </summary>
		public event DataReceivedHandler3 DataReceived
		{
			add
			{
				DataReceivedHandler3 current = dataReceivedHandler2;
				DataReceivedHandler3 previous;
				do
				{
					previous = current;
					// A failed swap leaves the field untouched, so a subscription made by a racing
					// thread is never overwritten. The combined delegate is just rebuilt on the
					// next pass.
					current = Interlocked.CompareExchange(ref dataReceivedHandler2, (DataReceivedHandler3)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				DataReceivedHandler3 current = dataReceivedHandler2;
				DataReceivedHandler3 previous;
				do
				{
					previous = current;
					// Subscribing a handler twice and unsubscribing it once leaves one copy in the
					// list.
					current = Interlocked.CompareExchange(ref dataReceivedHandler2, (DataReceivedHandler3)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// ErrorRaised2 stores CalculatedLoadSensorHandler delegates in calculatedLoadSensor.
		/// </summary>
		public event CalculatedLoadSensorHandler ErrorRaised2
		{
			add
			{
				CalculatedLoadSensorHandler current = calculatedLoadSensor;
				CalculatedLoadSensorHandler previous;
				do
				{
					previous = current;
					// Adding null makes Combine return previous, so the swap writes back the same
					// reference and the loop exits on its first pass.
					current = Interlocked.CompareExchange(ref calculatedLoadSensor, (CalculatedLoadSensorHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				CalculatedLoadSensorHandler current = calculatedLoadSensor;
				CalculatedLoadSensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref calculatedLoadSensor, (CalculatedLoadSensorHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// ProtocolChanged is backed by engineTemperatureSensor.
		/// </summary>
		public event EngineTemperatureSensorHandler ProtocolChanged
		{
			add
			{
				EngineTemperatureSensorHandler current = engineTemperatureSensor;
				EngineTemperatureSensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref engineTemperatureSensor, (EngineTemperatureSensorHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				EngineTemperatureSensorHandler current = engineTemperatureSensor;
				EngineTemperatureSensorHandler previous;
				do
				{
					previous = current;
					// Suppose the list is A+B and this removes B, but another thread adds C first.
					// The field then holds A+B+C, the swap fails and returns it, and the retry
					// removes B to store A+C.
					current = Interlocked.CompareExchange(ref engineTemperatureSensor, (EngineTemperatureSensorHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// ResponseParsed is backed by responseParsedHandler with the identical loop.
		/// </summary>
		public event ResponseParsedHandler ResponseParsed
		{
			add
			{
				ResponseParsedHandler current = responseParsedHandler;
				ResponseParsedHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref responseParsedHandler, (ResponseParsedHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				ResponseParsedHandler current = responseParsedHandler;
				ResponseParsedHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref responseParsedHandler, (ResponseParsedHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// PollCompleted is backed by longTermFuelTrimBank1Sensor.
		/// </summary>
		public event LongTermFuelTrimBank1SensorHandler PollCompleted
		{
			add
			{
				LongTermFuelTrimBank1SensorHandler current = longTermFuelTrimBank1Sensor;
				LongTermFuelTrimBank1SensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref longTermFuelTrimBank1Sensor, (LongTermFuelTrimBank1SensorHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				LongTermFuelTrimBank1SensorHandler current = longTermFuelTrimBank1Sensor;
				LongTermFuelTrimBank1SensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref longTermFuelTrimBank1Sensor, (LongTermFuelTrimBank1SensorHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// TroubleCodeFound is backed by shortTermFuelTrimBank2Sensor.
		/// </summary>
		public event ShortTermFuelTrimBank2SensorHandler TroubleCodeFound
		{
			add
			{
				ShortTermFuelTrimBank2SensorHandler current = shortTermFuelTrimBank2Sensor;
				ShortTermFuelTrimBank2SensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref shortTermFuelTrimBank2Sensor, (ShortTermFuelTrimBank2SensorHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				ShortTermFuelTrimBank2SensorHandler current = shortTermFuelTrimBank2Sensor;
				ShortTermFuelTrimBank2SensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref shortTermFuelTrimBank2Sensor, (ShortTermFuelTrimBank2SensorHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// ReadingUpdated is backed by longTermFuelTrimBank2Sensor.
		/// </summary>
		public event LongTermFuelTrimBank2SensorHandler ReadingUpdated
		{
			add
			{
				LongTermFuelTrimBank2SensorHandler current = longTermFuelTrimBank2Sensor;
				LongTermFuelTrimBank2SensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref longTermFuelTrimBank2Sensor, (LongTermFuelTrimBank2SensorHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				LongTermFuelTrimBank2SensorHandler current = longTermFuelTrimBank2Sensor;
				LongTermFuelTrimBank2SensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref longTermFuelTrimBank2Sensor, (LongTermFuelTrimBank2SensorHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// SessionStarted is backed by fuelPressureSensor.
		/// </summary>
		public event FuelPressureSensorHandler SessionStarted
		{
			add
			{
				FuelPressureSensorHandler current = fuelPressureSensor;
				FuelPressureSensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref fuelPressureSensor, (FuelPressureSensorHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				FuelPressureSensorHandler current = fuelPressureSensor;
				FuelPressureSensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref fuelPressureSensor, (FuelPressureSensorHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}

		/// <summary>
		/// SessionEnded is backed by intakeManifoldPressureSensor. Like every accessor here, it
		/// only maintains the subscriber list and raises nothing itself.
		/// </summary>
		public event IntakeManifoldPressureSensorHandler SessionEnded
		{
			add
			{
				IntakeManifoldPressureSensorHandler current = intakeManifoldPressureSensor;
				IntakeManifoldPressureSensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref intakeManifoldPressureSensor, (IntakeManifoldPressureSensorHandler)Delegate.Combine(previous, value), previous);
				}
				while ((object)current != previous);
			}
			remove
			{
				IntakeManifoldPressureSensorHandler current = intakeManifoldPressureSensor;
				IntakeManifoldPressureSensorHandler previous;
				do
				{
					previous = current;
					current = Interlocked.CompareExchange(ref intakeManifoldPressureSensor, (IntakeManifoldPressureSensorHandler)Delegate.Remove(previous, value), previous);
				}
				while ((object)current != previous);
			}
		}
	}
}
