/*
 * Exposes events whose subscriber lists live in delegate fields of the partial ObdEventHub class,
 * one field per event. Every add and remove accessor updates its field with the same lock-free
 * retry loop. The loop takes a snapshot of the field and builds a new combined or reduced delegate
 * from it. It then publishes that delegate with Interlocked.CompareExchange only if no other
 * thread has replaced the field in the meantime. Subscribing and unsubscribing can therefore run
 * on any thread without a lock, and the code reading the field never sees a half-built invocation
 * list.
 */
using System;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		/// <summary>
		/// DataReceived3 keeps its subscribers in auxiliaryInputStatus, so add and remove must both
		/// name that same field or unsubscribing would miss handlers added here.
		/// </summary>
		public event AuxiliaryInputStatusHandler DataReceived3
		{
			add
			{
				AuxiliaryInputStatusHandler original;
				// This is only a snapshot; another thread may replace the field before the
				// exchange below, which is why it sits outside the loop and is refreshed from the
				// exchange result.
				AuxiliaryInputStatusHandler current = auxiliaryInputStatus;
				do
				{
					original = current;
					// Delegate.Combine returns a new delegate and leaves original unchanged, so a
					// reader already holding the old list keeps a consistent copy; when original
					// is null the result is just value.
					AuxiliaryInputStatusHandler updated = (AuxiliaryInputStatusHandler)System.Delegate.Combine(original, value);
					// CompareExchange stores updated only if the field still holds original, and
					// it returns whatever the field held before the call, succeeded or not.
					current = System.Threading.Interlocked.CompareExchange(ref auxiliaryInputStatus, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				AuxiliaryInputStatusHandler original;
				AuxiliaryInputStatusHandler current = auxiliaryInputStatus;
				do
				{
					original = current;
					// Removing a handler that is not subscribed returns original itself, so the
					// exchange just rewrites the same reference; removing the last handler yields
					// null.
					AuxiliaryInputStatusHandler updated = (AuxiliaryInputStatusHandler)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref auxiliaryInputStatus, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// StatusChanged3 uses oxygenSensorsLocation1DSensor as its backing field; the loop follows
		/// the same snapshot, build, exchange and retry steps as DataReceived3.
		/// </summary>
		public event OxygenSensorsLocation1DSensorHandler StatusChanged3
		{
			add
			{
				OxygenSensorsLocation1DSensorHandler original;
				OxygenSensorsLocation1DSensorHandler current = oxygenSensorsLocation1DSensor;
				do
				{
					original = current;
					OxygenSensorsLocation1DSensorHandler updated = (OxygenSensorsLocation1DSensorHandler)System.Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref oxygenSensorsLocation1DSensor, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				OxygenSensorsLocation1DSensorHandler original;
				OxygenSensorsLocation1DSensorHandler current = oxygenSensorsLocation1DSensor;
				do
				{
					original = current;
					// Delegate.Remove drops the last matching occurrence in the invocation list,
					// so a handler added twice needs two removals.
					OxygenSensorsLocation1DSensorHandler updated = (OxygenSensorsLocation1DSensorHandler)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref oxygenSensorsLocation1DSensor, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// ConnectionLost stores its handlers in connectionHandler.
		/// </summary>
		public event ConnectionHandler ConnectionLost
		{
			add
			{
				ConnectionHandler original;
				ConnectionHandler current = connectionHandler;
				do
				{
					original = current;
					ConnectionHandler updated = (ConnectionHandler)System.Delegate.Combine(original, value);
					// On a lost race the returned value becomes the next snapshot, so the loop
					// never rereads the field separately.
					current = System.Threading.Interlocked.CompareExchange(ref connectionHandler, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				ConnectionHandler original;
				ConnectionHandler current = connectionHandler;
				do
				{
					original = current;
					ConnectionHandler updated = (ConnectionHandler)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref connectionHandler, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// TimedOut is backed by distanceTravelledOnMil, a field whose name differs from the event
		/// name; any change here must keep both accessors on that field.
		/// </summary>
		public event DistanceTravelledOnMilHandler TimedOut
		{
			add
			{
				DistanceTravelledOnMilHandler original;
				DistanceTravelledOnMilHandler current = distanceTravelledOnMil;
				do
				{
					original = current;
					DistanceTravelledOnMilHandler updated = (DistanceTravelledOnMilHandler)System.Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref distanceTravelledOnMil, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				DistanceTravelledOnMilHandler original;
				DistanceTravelledOnMilHandler current = distanceTravelledOnMil;
				do
				{
					original = current;
					DistanceTravelledOnMilHandler updated = (DistanceTravelledOnMilHandler)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref distanceTravelledOnMil, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// ResponseReceived3 is backed by fuelPressureRelativeSensor.
		/// </summary>
		public event FuelPressureRelativeSensorHandler ResponseReceived3
		{
			add
			{
				FuelPressureRelativeSensorHandler original;
				FuelPressureRelativeSensorHandler current = fuelPressureRelativeSensor;
				do
				{
					original = current;
					FuelPressureRelativeSensorHandler updated = (FuelPressureRelativeSensorHandler)System.Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref fuelPressureRelativeSensor, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				FuelPressureRelativeSensorHandler original;
				FuelPressureRelativeSensorHandler current = fuelPressureRelativeSensor;
				do
				{
					original = current;
					FuelPressureRelativeSensorHandler updated = (FuelPressureRelativeSensorHandler)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref fuelPressureRelativeSensor, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// ProgressChanged3 is backed by fuelRailPressureWideRangeSensor.
		/// </summary>
		public event FuelRailPressureWideRangeSensorHandler ProgressChanged3
		{
			add
			{
				FuelRailPressureWideRangeSensorHandler original;
				FuelRailPressureWideRangeSensorHandler current = fuelRailPressureWideRangeSensor;
				do
				{
					original = current;
					// Adding a null value leaves original as it is, so that exchange writes the
					// same reference back.
					FuelRailPressureWideRangeSensorHandler updated = (FuelRailPressureWideRangeSensorHandler)System.Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref fuelRailPressureWideRangeSensor, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				FuelRailPressureWideRangeSensorHandler original;
				FuelRailPressureWideRangeSensorHandler current = fuelRailPressureWideRangeSensor;
				do
				{
					original = current;
					FuelRailPressureWideRangeSensorHandler updated = (FuelRailPressureWideRangeSensorHandler)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref fuelRailPressureWideRangeSensor, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// Completed is backed by completeHandler and uses the CompleteHandler2 delegate type.
		/// </summary>
		public event CompleteHandler2 Completed
		{
			add
			{
				CompleteHandler2 original;
				CompleteHandler2 current = completeHandler;
				do
				{
					original = current;
					// Combine does not check for duplicates; subscribing the same handler twice
					// puts it in the list twice.
					CompleteHandler2 updated = (CompleteHandler2)System.Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref completeHandler, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				CompleteHandler2 original;
				CompleteHandler2 current = completeHandler;
				do
				{
					original = current;
					CompleteHandler2 updated = (CompleteHandler2)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref completeHandler, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// Cancelled is backed by cancelHandler.
		/// </summary>
		public event CancelHandler Cancelled
		{
			add
			{
				CancelHandler original;
				CancelHandler current = cancelHandler;
				do
				{
					original = current;
					CancelHandler updated = (CancelHandler)System.Delegate.Combine(original, value);
					// Combine builds a new delegate on every attempt, including retries, because
					// the one built from a stale snapshot would lose the other thread's change.
					current = System.Threading.Interlocked.CompareExchange(ref cancelHandler, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				CancelHandler original;
				CancelHandler current = cancelHandler;
				do
				{
					original = current;
					CancelHandler updated = (CancelHandler)System.Delegate.Remove(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref cancelHandler, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// ResultReady is backed by egrErrorSensor.
		/// </summary>
		public event EgrErrorSensorHandler ResultReady
		{
			add
			{
				EgrErrorSensorHandler original;
				EgrErrorSensorHandler current = egrErrorSensor;
				do
				{
					original = current;
					EgrErrorSensorHandler updated = (EgrErrorSensorHandler)System.Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref egrErrorSensor, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				EgrErrorSensorHandler original;
				EgrErrorSensorHandler current = egrErrorSensor;
				do
				{
					original = current;
					EgrErrorSensorHandler updated = (EgrErrorSensorHandler)System.Delegate.Remove(original, value);
					// If the exchange fails here, the loop takes the newer list and removes value
					// from it again rather than reusing the reduced delegate it built from the
					// stale snapshot.
					current = System.Threading.Interlocked.CompareExchange(ref egrErrorSensor, updated, original);
				}
				while ((object)original != current);
			}
		}

		/// <summary>
		/// ErrorRaised3 is backed by commandedEvaporativePurgeSensor.
		/// </summary>
		public event CommandedEvaporativePurgeSensorHandler ErrorRaised3
		{
			add
			{
				CommandedEvaporativePurgeSensorHandler original;
				CommandedEvaporativePurgeSensorHandler current = commandedEvaporativePurgeSensor;
				do
				{
					original = current;
					CommandedEvaporativePurgeSensorHandler updated = (CommandedEvaporativePurgeSensorHandler)System.Delegate.Combine(original, value);
					current = System.Threading.Interlocked.CompareExchange(ref commandedEvaporativePurgeSensor, updated, original);
				}
				while ((object)original != current);
			}
			remove
			{
				CommandedEvaporativePurgeSensorHandler original;
				CommandedEvaporativePurgeSensorHandler current = commandedEvaporativePurgeSensor;
				do
				{
					original = current;
					CommandedEvaporativePurgeSensorHandler updated = (CommandedEvaporativePurgeSensorHandler)System.Delegate.Remove(original, value);
					// The loop ends once the exchange returns the same reference that was
					// snapshotted, meaning this thread's reduced list is now in the field.
					current = System.Threading.Interlocked.CompareExchange(ref commandedEvaporativePurgeSensor, updated, original);
				}
				while ((object)original != current);
			}
		}
	}
}
