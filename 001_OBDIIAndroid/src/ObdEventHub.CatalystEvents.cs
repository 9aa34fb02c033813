/*
 * Exposes ten events of the partial ObdEventHub class, each through explicit add and remove
 * accessors that hand the subscriber and its private backing delegate field to the shared
 * AddHandler and RemoveHandler helpers. Every field is passed by ref, so whatever delegate a
 * helper assigns is written into the hub's field itself rather than into a copy. Subscriptions
 * here only change those fields; handlers run only when other hub code invokes the matching field.
 */
namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        public event DataReceivedHandler5 DataReceived4
        {
            // Removal must go through the same field as addition, or the handler stays attached.
            add { AddHandler(ref dataReceivedHandler3, value); }
            remove { RemoveHandler(ref dataReceivedHandler3, value); }
        }
        public event ConnectionChangedHandler2 ConnectionChanged2
        {
            add { AddHandler(ref connectionChangedHandler2, value); }
            remove { RemoveHandler(ref connectionChangedHandler2, value); }
        }
        /// <summary>
        /// Handlers added to ErrorRaised4 are stored in distanceSinceDtcsClearedSensor, so only
        /// code invoking that field reaches them.
        /// </summary>
        public event DistanceSinceDtcsClearedSensorHandler ErrorRaised4
        {
            add { AddHandler(ref distanceSinceDtcsClearedSensor, value); }
            remove { RemoveHandler(ref distanceSinceDtcsClearedSensor, value); }
        }
        public event EvapSystemVapourPressureSensorHandler StatusChanged4
        {
            add { AddHandler(ref evapSystemVapourPressureSensor, value); }
            remove { RemoveHandler(ref evapSystemVapourPressureSensor, value); }
        }
        public event BarometricPressureSensorHandler ReadingUpdated2
        {
            add { AddHandler(ref barometricPressureSensor, value); }
            remove { RemoveHandler(ref barometricPressureSensor, value); }
        }
        public event CommandCompletedHandler CommandCompleted
        {
            add { AddHandler(ref commandCompletedHandler, value); }
            remove { RemoveHandler(ref commandCompletedHandler, value); }
        }
        /// <summary>
        /// TimeoutOccurred3 subscribers live in catalystTemperatureSensor; the event name and its
        /// field differ.
        /// </summary>
        public event CatalystTemperatureSensorHandler TimeoutOccurred3
        {
            add { AddHandler(ref catalystTemperatureSensor, value); }
            remove { RemoveHandler(ref catalystTemperatureSensor, value); }
        }
        public event ControlModuleVoltageSensorHandler ResponseReceived4
        {
            add { AddHandler(ref controlModuleVoltageSensor, value); }
            remove { RemoveHandler(ref controlModuleVoltageSensor, value); }
        }
        /// <summary>
        /// AdapterChanged is stored in absoluteLoadValueSensor, and ProtocolChanged2 below in
        /// commandedEquivalenceRatioSensor.
        /// </summary>
        public event AbsoluteLoadValueSensorHandler AdapterChanged
        {
            add { AddHandler(ref absoluteLoadValueSensor, value); }
            remove { RemoveHandler(ref absoluteLoadValueSensor, value); }
        }
        public event CommandedEquivalenceRatioSensorHandler ProtocolChanged2
        {
            add { AddHandler(ref commandedEquivalenceRatioSensor, value); }
            remove { RemoveHandler(ref commandedEquivalenceRatioSensor, value); }
        }
    }
}
