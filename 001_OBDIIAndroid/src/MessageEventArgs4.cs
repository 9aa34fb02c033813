// The message of a failed O2 sensor query is a text message like the adapter's replies
global using MessageEventArgs4 = com.cynotec.OBDIIAndroid.MessageEventArgs3;
