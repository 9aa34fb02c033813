using System.Collections;

namespace com.cynotec.OBDIIAndroid
{
	//
	// The test results of one on-board monitoring reply ($06, CAN)
	//
	public class ObdReadingList : CollectionBase
	{
		public ObdReading this[int index]
		{
			get
			{
				if ((index < 0) || (index > List.Count - 1))
					return (null);
				else
					return ((ObdReading)List[index]);
			}
		}

		public int AddReading(ObdReading reading)
		{
			return (List.Add(reading));
		}
	}
}
