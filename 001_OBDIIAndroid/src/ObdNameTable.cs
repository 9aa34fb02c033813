namespace com.cynotec.OBDIIAndroid
{
	//
	// Type of the engine's nameTable field; nothing reads or fills it
	//
	public class ObdNameTable
	{
	}
}
