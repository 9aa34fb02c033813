/*
 * Keeps a list of HttpHeader objects on top of CollectionBase. Each method forwards to the
 * inherited List. Contains, IndexOf and Remove match by reference, because HttpHeader does not
 * override Equals.
 */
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
  public class HttpHeaderCollection : System.Collections.CollectionBase
  {
     public int Add(HttpHeader service)
    {
       return List.Add(service);
    }

    public int IndexOf(HttpHeader service)
    {
      return List.IndexOf(service);
    }
    public void Insert(int index, HttpHeader service)
    {
      List.Insert(index, service);
    }

    public void Remove(HttpHeader service)
    {
      List.Remove(service);
    }

    public bool Contains(HttpHeader service)
    {
      return List.Contains(service);
    }
    /// <summary>
    /// Sets the name that other .NET languages see for this indexer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("CharacteristicType")]
    public HttpHeader this[int index]
    {
      get
      {
        // An out-of-range index returns null instead of throwing. For example, with two items,
        // both index 2 and index -1 give null.
        if ((index >= 0) && (index <= List.Count - 1))
          return (HttpHeader)List[index];
        else
          return null;
      }
      set
      {
        // Unlike get, the setter relies on the inherited list, which throws for an out-of-range
        // index.
        List[index] = value;
      }
    }

  }
 
}
