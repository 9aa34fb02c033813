/*
 * A typed list of ServiceInfo entries that can be read either by position or by their byte Code,
 * with lookups that miss returning null instead of throwing.
 */
namespace com.cynotec.OBDIIAndroid {
  public class InfoItemCollection : System.Collections.CollectionBase
  {
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public ServiceInfo this[int index] 
    { 
      get
      {
        // Any out-of-range position, including the -1 that IndexOf returns, yields null; the
        // setter passes its index straight to List.
        if (index >= 0 && index <= ((System.Collections.ICollection)List).Count - 1)
        {
          return (ServiceInfo)List[index];
        }
        return null; 
      }
      set{ List[index] = value; }
    }

    [System.Runtime.CompilerServices.IndexerName("Item")] 
    public ServiceInfo this[byte infoTypeID]
    {
      get{ return this[IndexOf(infoTypeID)]; }
    }

    public int AddItem(ServiceInfo item)
    {
      return List.Add(item);
    }

    /// <summary>
    /// A linear scan that returns the first match, so if two entries share a code, the earlier one
    /// wins.
    /// </summary>
    private int IndexOf(byte code)
    {
      for(int i = 0; i < ((System.Collections.ICollection)List).Count; i++)
      {
        if(((ServiceInfo)List[i]).Code == code)
        {
          return i; 
        } 
      } 
      return -1; 
    }
  }
}
