/*
 * Exposes ten public events on the hub whose add and remove accessors update their backing
 * delegate fields without locks. Each accessor takes a snapshot of its field and builds a new
 * delegate with Delegate.Combine or Delegate.Remove. It then publishes that delegate with
 * Interlocked.CompareExchange, retrying until no other thread has changed the field in between.
 * Subscribers can attach and detach from any thread at once without losing each other's handlers.
 * Seven of the events store into fields named differently from the event, so the note on each
 * event shows which field a subscription really changes.
 */
#pragma warning disable 1591

using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid {
	
	
	public partial class ObdEventHub {
		
		/// <summary>
		/// Subscriptions to DataReceived5 are stored in dataReceived2. Every event below repeats
		/// the same compare-and-swap pattern on its own field.
		/// </summary>
		public event DataReceivedHandler6 DataReceived5 {
			add {
				// The field is read only once, before the loop. Later passes reuse the value that
				// CompareExchange returned instead of reading the field again.
				DataReceivedHandler6 current = dataReceived2;
				DataReceivedHandler6 previous;
				do {
					previous = current;
					// Delegates are immutable, so Combine returns a new invocation list with value
					// appended. When previous is null it yields value alone, and a null value
					// leaves previous unchanged. Adding the same handler twice gives two entries,
					// so that handler runs twice.
					DataReceivedHandler6 combined = (DataReceivedHandler6)Delegate.Combine(previous, value);
					// CompareExchange writes combined only if the field still holds previous, and
					// it returns what the field held. Example: threads A and B both read null. A's
					// swap succeeds, but B's returns A's handler, so B loops and combines onto it,
					// giving A then B instead of dropping A.
					current = Interlocked.CompareExchange(ref dataReceived2, combined, previous);
				} while (current != previous);
			}
			remove {
				DataReceivedHandler6 current = dataReceived2;
				DataReceivedHandler6 previous;
				do {
					previous = current;
					// Remove drops the last matching occurrence from the list. If value is not
					// subscribed, the list comes back unchanged. Removing the only handler yields
					// null, which leaves the field with no subscribers.
					DataReceivedHandler6 remaining = (DataReceivedHandler6)Delegate.Remove(previous, value);
					// This retries the same way as add. If another thread changed the field,
					// current differs from previous and the removal is recomputed against the
					// newer list.
					current = Interlocked.CompareExchange(ref dataReceived2, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// Subscriptions to ConnectionChanged3 are kept in ambientAirTemperatureSensor.
		/// </summary>
		public event AmbientAirTemperatureSensorHandler ConnectionChanged3 {
			add {
				AmbientAirTemperatureSensorHandler current = ambientAirTemperatureSensor;
				AmbientAirTemperatureSensorHandler previous;
				do {
					previous = current;
					AmbientAirTemperatureSensorHandler combined = (AmbientAirTemperatureSensorHandler)Delegate.Combine(previous, value);
					// The loop ends once this call's own swap has taken effect. With no other
					// thread writing, the body runs once.
					current = Interlocked.CompareExchange(ref ambientAirTemperatureSensor, combined, previous);
				} while (current != previous);
			}
			remove {
				AmbientAirTemperatureSensorHandler current = ambientAirTemperatureSensor;
				AmbientAirTemperatureSensorHandler previous;
				do {
					previous = current;
					AmbientAirTemperatureSensorHandler remaining = (AmbientAirTemperatureSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref ambientAirTemperatureSensor, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// Subscriptions to ErrorRaised5 are kept in absoluteThrottlePositionBSensor.
		/// </summary>
		public event AbsoluteThrottlePositionBSensorHandler ErrorRaised5 {
			add {
				AbsoluteThrottlePositionBSensorHandler current = absoluteThrottlePositionBSensor;
				AbsoluteThrottlePositionBSensorHandler previous;
				do {
					previous = current;
					AbsoluteThrottlePositionBSensorHandler combined = (AbsoluteThrottlePositionBSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref absoluteThrottlePositionBSensor, combined, previous);
				} while (current != previous);
			}
			remove {
				AbsoluteThrottlePositionBSensorHandler current = absoluteThrottlePositionBSensor;
				AbsoluteThrottlePositionBSensorHandler previous;
				do {
					previous = current;
					AbsoluteThrottlePositionBSensorHandler remaining = (AbsoluteThrottlePositionBSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref absoluteThrottlePositionBSensor, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// Subscriptions to ProgressChanged4 are kept in absoluteThrottlePositionCSensor.
		/// </summary>
		public event AbsoluteThrottlePositionCSensorHandler ProgressChanged4 {
			add {
				AbsoluteThrottlePositionCSensorHandler current = absoluteThrottlePositionCSensor;
				AbsoluteThrottlePositionCSensorHandler previous;
				do {
					previous = current;
					AbsoluteThrottlePositionCSensorHandler combined = (AbsoluteThrottlePositionCSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref absoluteThrottlePositionCSensor, combined, previous);
				} while (current != previous);
			}
			remove {
				AbsoluteThrottlePositionCSensorHandler current = absoluteThrottlePositionCSensor;
				AbsoluteThrottlePositionCSensorHandler previous;
				do {
					previous = current;
					AbsoluteThrottlePositionCSensorHandler remaining = (AbsoluteThrottlePositionCSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref absoluteThrottlePositionCSensor, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// Subscriptions to TimedOut2 are kept in acceleratorPedalPositionDSensor.
		/// </summary>
		public event AcceleratorPedalPositionDSensorHandler TimedOut2 {
			add {
				AcceleratorPedalPositionDSensorHandler current = acceleratorPedalPositionDSensor;
				AcceleratorPedalPositionDSensorHandler previous;
				do {
					previous = current;
					AcceleratorPedalPositionDSensorHandler combined = (AcceleratorPedalPositionDSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref acceleratorPedalPositionDSensor, combined, previous);
				} while (current != previous);
			}
			remove {
				AcceleratorPedalPositionDSensorHandler current = acceleratorPedalPositionDSensor;
				AcceleratorPedalPositionDSensorHandler previous;
				do {
					previous = current;
					AcceleratorPedalPositionDSensorHandler remaining = (AcceleratorPedalPositionDSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref acceleratorPedalPositionDSensor, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// Subscriptions to ResponseReceived5 are kept in acceleratorPedalPositionESensor.
		/// </summary>
		public event AcceleratorPedalPositionESensorHandler ResponseReceived5 {
			add {
				AcceleratorPedalPositionESensorHandler current = acceleratorPedalPositionESensor;
				AcceleratorPedalPositionESensorHandler previous;
				do {
					previous = current;
					AcceleratorPedalPositionESensorHandler combined = (AcceleratorPedalPositionESensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref acceleratorPedalPositionESensor, combined, previous);
				} while (current != previous);
			}
			remove {
				AcceleratorPedalPositionESensorHandler current = acceleratorPedalPositionESensor;
				AcceleratorPedalPositionESensorHandler previous;
				do {
					previous = current;
					AcceleratorPedalPositionESensorHandler remaining = (AcceleratorPedalPositionESensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref acceleratorPedalPositionESensor, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// Subscriptions to StatusChanged5 are kept in acceleratorPedalPositionFSensor.
		/// </summary>
		public event AcceleratorPedalPositionFSensorHandler StatusChanged5 {
			add {
				AcceleratorPedalPositionFSensorHandler current = acceleratorPedalPositionFSensor;
				AcceleratorPedalPositionFSensorHandler previous;
				do {
					previous = current;
					AcceleratorPedalPositionFSensorHandler combined = (AcceleratorPedalPositionFSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref acceleratorPedalPositionFSensor, combined, previous);
				} while (current != previous);
			}
			remove {
				AcceleratorPedalPositionFSensorHandler current = acceleratorPedalPositionFSensor;
				AcceleratorPedalPositionFSensorHandler previous;
				do {
					previous = current;
					AcceleratorPedalPositionFSensorHandler remaining = (AcceleratorPedalPositionFSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref acceleratorPedalPositionFSensor, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// From here on, each event's backing field matches its name: commandSent, deviceFound and
		/// shutdownRequested.
		/// </summary>
		public event CommandSentHandler CommandSent {
			add {
				CommandSentHandler current = commandSent;
				CommandSentHandler previous;
				do {
					previous = current;
					CommandSentHandler combined = (CommandSentHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref commandSent, combined, previous);
				} while (current != previous);
			}
			remove {
				CommandSentHandler current = commandSent;
				CommandSentHandler previous;
				do {
					previous = current;
					// Removing a handler that was added twice takes out only one copy, so the
					// other keeps firing until it is removed again.
					CommandSentHandler remaining = (CommandSentHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref commandSent, remaining, previous);
				} while (current != previous);
			}
		}
		
		public event DeviceFoundHandler DeviceFound {
			add {
				DeviceFoundHandler current = deviceFound;
				DeviceFoundHandler previous;
				do {
					previous = current;
					DeviceFoundHandler combined = (DeviceFoundHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref deviceFound, combined, previous);
				} while (current != previous);
			}
			remove {
				DeviceFoundHandler current = deviceFound;
				DeviceFoundHandler previous;
				do {
					previous = current;
					DeviceFoundHandler remaining = (DeviceFoundHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref deviceFound, remaining, previous);
				} while (current != previous);
			}
		}
		
		/// <summary>
		/// Any code that raises these events should first copy the field to a local. A concurrent
		/// remove may set the field to null between a null check and the call.
		/// </summary>
		public event ShutdownRequestedHandler ShutdownRequested {
			add {
				ShutdownRequestedHandler current = shutdownRequested;
				ShutdownRequestedHandler previous;
				do {
					previous = current;
					ShutdownRequestedHandler combined = (ShutdownRequestedHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref shutdownRequested, combined, previous);
				} while (current != previous);
			}
			remove {
				ShutdownRequestedHandler current = shutdownRequested;
				ShutdownRequestedHandler previous;
				do {
					previous = current;
					ShutdownRequestedHandler remaining = (ShutdownRequestedHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref shutdownRequested, remaining, previous);
				} while (current != previous);
			}
		}
	}
}
#pragma warning restore 1591
