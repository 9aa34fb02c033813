namespace com.cynotec.OBDNow
{
	delegate void DeviceEventHandler(object sender, TimeFetchedEventArgs e);
}
