/*
 * Lets callers subscribe to and unsubscribe from a set of events, with every handler stored in a
 * private delegate field. Each add and remove accessor passes its own backing field by reference
 * to one of two generic helpers. Subscribe and Unsubscribe swap in the new delegate with a
 * compare-and-swap loop, so handlers changed at the same time from different threads don't
 * overwrite each other.
 */
namespace com.cynotec.OBDIIAndroid {

	public partial class ObdEventHub {

		public event BluetoothConnectionHandler ReadingReceived {
			add { Subscribe (ref bluetoothConnection, value); }
			remove { Unsubscribe (ref bluetoothConnection, value); }
		}

		public event BluetoothLeConnectionHandler StatusChanged {
			add { Subscribe (ref bluetoothLeConnection, value); }
			remove { Unsubscribe (ref bluetoothLeConnection, value); }
		}

		public event DataReceivedHandler2 ErrorRaised {
			add { Subscribe (ref errorRaised, value); }
			remove { Unsubscribe (ref errorRaised, value); }
		}

		public event ConnectHandler ConnectionOpened {
			add { Subscribe (ref connectionOpened, value); }
			remove { Unsubscribe (ref connectionOpened, value); }
		}

		public event AsciiResponseHandler ConnectionClosed {
			add { Subscribe (ref asciiResponse, value); }
			remove { Unsubscribe (ref asciiResponse, value); }
		}

		public event HexResponseHandler TimeoutOccurred {
			add { Subscribe (ref hexResponse, value); }
			remove { Unsubscribe (ref hexResponse, value); }
		}

		public event ResponseHandler ResponseReceived {
			add { Subscribe (ref protocolFailure, value); }
			remove { Unsubscribe (ref protocolFailure, value); }
		}

		public event ObdDataHandler ProgressChanged {
			add { Subscribe (ref dataReceivedHandler, value); }
			remove { Unsubscribe (ref dataReceivedHandler, value); }
		}

		public event CompleteHandler OperationCompleted {
			add { Subscribe (ref operationCompleted, value); }
			remove { Unsubscribe (ref operationCompleted, value); }
		}

		public event ResetHandler ResetRequested {
			add { Subscribe (ref resetRequested, value); }
			remove { Unsubscribe (ref resetRequested, value); }
		}

		/// <summary>
		/// Reads the field, builds the combined delegate, and stores it only if the field still
		/// holds what was read. Otherwise it retries with the newer value. When the field is null,
		/// Combine returns value itself, so the first subscription works.
		/// </summary>
		private static void Subscribe<T> (ref T field, T value) where T : class
		{
			T current = field;
			T previous;
			do {
				previous = current;
				// The casts through object let a T constrained only to class be used as a
				// Delegate. A non-delegate T would throw InvalidCastException here.
				T combined = (T)(object)global::System.Delegate.Combine ((global::System.Delegate)(object)previous, (global::System.Delegate)(object)value);
				current = global::System.Threading.Interlocked.CompareExchange (ref field, combined, previous);
			} while ((object)current != (object)previous);
		}

		/// <summary>
		/// Delegate.Remove drops the last matching occurrence of value. An absent handler leaves
		/// the delegate unchanged, and removing the only handler leaves null.
		/// </summary>
		private static void Unsubscribe<T> (ref T field, T value) where T : class
		{
			T current = field;
			T previous;
			do {
				previous = current;
				T reduced = (T)(object)global::System.Delegate.Remove ((global::System.Delegate)(object)previous, (global::System.Delegate)(object)value);
				// If another thread added a handler since the read, CompareExchange returns that
				// newer delegate. It differs from previous, so the removal is redone against it.
				current = global::System.Threading.Interlocked.CompareExchange (ref field, reduced, previous);
			} while ((object)current != (object)previous);
		}
	}
}
