/*
 * Exposes ten events of the hub. Each event is stored in its own delegate field of the class, and
 * its add and remove accessors update that field without a lock. Every accessor reads the field,
 * builds a new invocation list with Delegate.Combine or Delegate.Remove, and publishes it with
 * Interlocked.CompareExchange, retrying if another thread changed the field in between. Delegates
 * are immutable, so each successful swap replaces the whole list, and a thread still holding the
 * old list sees a consistent snapshot. Subscriptions to different events never contend, because
 * each loop touches only one field.
 */
using System;
using System.Threading;

namespace com.cynotec.OBDIIAndroid
{
	public partial class ObdEventHub
	{
		public event ObdDelegateOne FirstEvent
		{
			add
			{
				// The field is read once here; later passes reuse the value CompareExchange
				// returns instead of rereading the field.
				ObdDelegateOne current = firstHandler;
				ObdDelegateOne previous;
				do
				{
					previous = current;
					// Combine leaves previous unchanged and returns a new list with value
					// appended, or value itself when previous is null, so the first subscriber
					// becomes the whole list.
					ObdDelegateOne combined = (ObdDelegateOne)Delegate.Combine(previous, value);
					// CompareExchange stores combined only if the field still equals previous, and
					// returns what the field held. Example: we read A, another thread stores A+B,
					// so the call returns A+B, which differs from A; the loop then combines onto
					// A+B and B is kept.
					current = Interlocked.CompareExchange(ref firstHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				ObdDelegateOne current = firstHandler;
				ObdDelegateOne previous;
				do
				{
					previous = current;
					// Remove takes out the last occurrence of value. If value is not subscribed it
					// returns previous unchanged, and the swap writes the same reference back;
					// removing the only handler yields null.
					ObdDelegateOne reduced = (ObdDelegateOne)Delegate.Remove(previous, value);
					// Same retry rule as in add: if another thread changed the field, the removal
					// is recomputed on the newer list.
					current = Interlocked.CompareExchange(ref firstHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Same compare-and-retry pattern as FirstEvent, over secondHandler.
		/// </summary>
		public event ObdDelegateTwo SecondEvent
		{
			add
			{
				ObdDelegateTwo current = secondHandler;
				ObdDelegateTwo previous;
				do
				{
					previous = current;
					// Adding the same handler twice puts it in the list twice, so it runs twice
					// per raise; one remove takes out only one copy.
					ObdDelegateTwo combined = (ObdDelegateTwo)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref secondHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				ObdDelegateTwo current = secondHandler;
				ObdDelegateTwo previous;
				do
				{
					previous = current;
					ObdDelegateTwo reduced = (ObdDelegateTwo)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref secondHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Third event, stored in thirdHandler, with accessors identical in shape to the ones
		/// above.
		/// </summary>
		public event ObdDelegateThree ThirdEvent
		{
			add
			{
				ObdDelegateThree current = thirdHandler;
				ObdDelegateThree previous;
				do
				{
					previous = current;
					ObdDelegateThree combined = (ObdDelegateThree)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref thirdHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				ObdDelegateThree current = thirdHandler;
				ObdDelegateThree previous;
				do
				{
					previous = current;
					ObdDelegateThree reduced = (ObdDelegateThree)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref thirdHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Backed by fourthHandler; subscribers have the O2TidSensorHandler signature.
		/// </summary>
		public event O2TidSensorHandler FourthEvent
		{
			add
			{
				O2TidSensorHandler current = fourthHandler;
				O2TidSensorHandler previous;
				do
				{
					previous = current;
					O2TidSensorHandler combined = (O2TidSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref fourthHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				O2TidSensorHandler current = fourthHandler;
				O2TidSensorHandler previous;
				do
				{
					previous = current;
					O2TidSensorHandler reduced = (O2TidSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref fourthHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Backed by the field clearTroubleCodes, so any code that writes that field directly
		/// changes the FifthEvent subscriber list.
		/// </summary>
		public event ReadingReceivedHandler FifthEvent
		{
			add
			{
				ReadingReceivedHandler current = clearTroubleCodes;
				ReadingReceivedHandler previous;
				do
				{
					previous = current;
					ReadingReceivedHandler combined = (ReadingReceivedHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref clearTroubleCodes, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				ReadingReceivedHandler current = clearTroubleCodes;
				ReadingReceivedHandler previous;
				do
				{
					previous = current;
					ReadingReceivedHandler reduced = (ReadingReceivedHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref clearTroubleCodes, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Backed by messageCountVinSensor; same lock-free add and remove.
		/// </summary>
		public event MessageCountVinSensorHandler SixthEvent
		{
			add
			{
				MessageCountVinSensorHandler current = messageCountVinSensor;
				MessageCountVinSensorHandler previous;
				do
				{
					previous = current;
					MessageCountVinSensorHandler combined = (MessageCountVinSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref messageCountVinSensor, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				MessageCountVinSensorHandler current = messageCountVinSensor;
				MessageCountVinSensorHandler previous;
				do
				{
					previous = current;
					MessageCountVinSensorHandler reduced = (MessageCountVinSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref messageCountVinSensor, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Backed by seventhHandler; same lock-free add and remove.
		/// </summary>
		public event ObdDelegateSeven SeventhEvent
		{
			add
			{
				ObdDelegateSeven current = seventhHandler;
				ObdDelegateSeven previous;
				do
				{
					previous = current;
					ObdDelegateSeven combined = (ObdDelegateSeven)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref seventhHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				ObdDelegateSeven current = seventhHandler;
				ObdDelegateSeven previous;
				do
				{
					previous = current;
					ObdDelegateSeven reduced = (ObdDelegateSeven)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref seventhHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Backed by eighthHandler, with the MessageCountCalIDSensorHandler signature.
		/// </summary>
		public event MessageCountCalIDSensorHandler EighthEvent
		{
			add
			{
				MessageCountCalIDSensorHandler current = eighthHandler;
				MessageCountCalIDSensorHandler previous;
				do
				{
					previous = current;
					MessageCountCalIDSensorHandler combined = (MessageCountCalIDSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref eighthHandler, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				MessageCountCalIDSensorHandler current = eighthHandler;
				MessageCountCalIDSensorHandler previous;
				do
				{
					previous = current;
					MessageCountCalIDSensorHandler reduced = (MessageCountCalIDSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref eighthHandler, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Backed by calibrationIdentificationsSensor; same lock-free add and remove.
		/// </summary>
		public event CalibrationIdentificationsSensorHandler NinthEvent
		{
			add
			{
				CalibrationIdentificationsSensorHandler current = calibrationIdentificationsSensor;
				CalibrationIdentificationsSensorHandler previous;
				do
				{
					previous = current;
					CalibrationIdentificationsSensorHandler combined = (CalibrationIdentificationsSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref calibrationIdentificationsSensor, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				CalibrationIdentificationsSensorHandler current = calibrationIdentificationsSensor;
				CalibrationIdentificationsSensorHandler previous;
				do
				{
					previous = current;
					CalibrationIdentificationsSensorHandler reduced = (CalibrationIdentificationsSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref calibrationIdentificationsSensor, reduced, previous);
				}
				while (current != previous);
			}
		}

		/// <summary>
		/// Backed by messageCountCVNSensor; same lock-free add and remove.
		/// </summary>
		public event MessageCountCVNSensorHandler TenthEvent
		{
			add
			{
				MessageCountCVNSensorHandler current = messageCountCVNSensor;
				MessageCountCVNSensorHandler previous;
				do
				{
					previous = current;
					MessageCountCVNSensorHandler combined = (MessageCountCVNSensorHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref messageCountCVNSensor, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				MessageCountCVNSensorHandler current = messageCountCVNSensor;
				MessageCountCVNSensorHandler previous;
				do
				{
					previous = current;
					MessageCountCVNSensorHandler reduced = (MessageCountCVNSensorHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref messageCountCVNSensor, reduced, previous);
				}
				while (current != previous);
			}
		}
	}
}
