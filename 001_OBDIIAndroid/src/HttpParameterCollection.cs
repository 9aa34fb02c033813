using Android.Bluetooth;
using Android.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Java.Util;
using Android.Bluetooth.LE;
using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDIIAndroid
{
  /// <summary>
  /// Keeps an ordered list of HttpParameter objects by forwarding each call to the List inherited
  /// from CollectionBase. Add returns the new item's position, and Insert shifts later items up by
  /// one.
  /// </summary>
  public class HttpParameterCollection : System.Collections.CollectionBase
  {
    public int Add(HttpParameter service)
    {
      return List.Add(service);
    }

    public int IndexOf(HttpParameter service)
    {
      return List.IndexOf(service);
    }
    public void Insert(int index, HttpParameter service)
    {
      List.Insert(index, service);
    }

    public void Remove(HttpParameter service)
    {
      List.Remove(service);
    }

    public bool Contains(HttpParameter service)
    {
      // Matches by reference, because HttpParameter does not override Equals.
      return List.Contains(service);
    }
    /// <summary>
    /// Changes only the indexer name seen from other .NET languages.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("CharacteristicType")]
    public HttpParameter this[int index]
    {
      get
      {
        // The bounds check makes reads forgiving: with three items, index 3 or -1 returns null
        // rather than raising an exception.
        if ((index >= 0) && (index <= List.Count - 1))
          return (HttpParameter)List[index];
        else
          return null;
      }
      set
      {
        // Writes get no bounds check, so an out-of-range index throws from the inherited list.
        List[index] = value;
      }
    }

  }
}
