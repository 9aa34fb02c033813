/*
 * Supplies the device labels shown in a spinner, plus a few small helpers used alongside it.
 * DeviceListAdapter owns a list of DeviceListItem objects. Callers fill that list through
 * AddItemIfAbsent or empty it with ClearItems, and each change calls NotifyDataSetChanged so the
 * attached view redraws. PermissionChecker asks ContextCompat about a set of runtime permissions,
 * and OptionEntry carries a position, caption and order. ByteCountingReader reads text while
 * keeping a running count of the encoded bytes it has consumed, so a caller can save that offset
 * and later seek back to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

namespace com.cynotec.OBDNow
{
    // ListView Adapter
    class DeviceListAdapter : BaseAdapter
    {
        /// <summary>
        /// Used only to obtain a LayoutInflater in CreateItemView.
        /// </summary>
        internal Context context;
        /// <summary>
        /// Its order is the spinner order, and its length is what Count reports.
        /// </summary>
        internal List<DeviceListItem> items;

        internal DeviceListAdapter(Context c)
        {
            context = c;
            items = new List<DeviceListItem>();
        }

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // The id is just the index, so it names a slot rather than a particular device.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Boolean useDropDownViewSpinnerAdapter = false;
            return CreateItemView(position, convertView, parent, useDropDownViewSpinnerAdapter);
        }
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            Boolean useDropDownViewSpinnerAdapter = true;
            return CreateItemView(position, convertView, parent, useDropDownViewSpinnerAdapter);
        }
        /// <summary>
        /// Shared by GetView and GetDropDownView: the closed spinner uses the blue-background
        /// layout and the open drop-down uses the white one. A recycled convertView is reused as
        /// is, so the layout choice only applies when a new row is inflated. Either way, text1 gets
        /// the item's Label.
        /// </summary>
        public View CreateItemView(int position, View convertView, ViewGroup parent, Boolean useDropDownViewSpinnerAdapter)
        {
            LayoutInflater mLInflater = LayoutInflater.From(context);

            View row = convertView ?? mLInflater.Inflate((useDropDownViewSpinnerAdapter)
                          ? Resource.Layout.spinner_item_white_background
                          : Resource.Layout.spinner_item_blue_background, parent, false);
            TextView mObdVinNumber = row.FindViewById<TextView>(Resource.Id.text1);
            mObdVinNumber.Text = items[position].Label;
            return row;
        }
        internal void ClearItems()
        {
            items.Clear();
            NotifyDataSetChanged();
        }
        // Add new item to list
        internal void AddItemIfAbsent(DeviceListItem t)
        {
            // Duplicates are judged by Label with ordinal string equality, so two devices with the
            // same label collapse into the first one added. The view is notified only when
            // something was actually added.
            if (items.Find(item => item.Label == t.Label) == null)
            {
                items.Add(t);
                NotifyDataSetChanged();
            }
        }
    }
    class DeviceListItem
    {
        internal string labelText;
        public string Label { get { return labelText; } }

        internal DeviceListItem(string c)
        {
            labelText = c;
        }
    }
    class PermissionChecker
    {
        Context context;
        internal PermissionChecker(Context c)
        {
            context = c;
        }
        /// <summary>
        /// Returns true at the first denied permission and skips the rest. An empty array gives
        /// false.
        /// </summary>
        internal bool HasMissingPermission(string[] permissions)
        {
            foreach (string permission in permissions)
            {
                if (IsPermissionDenied(permission))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsPermissionDenied(string permission)
        {
            return ContextCompat.CheckSelfPermission(context, permission) == Permission.Denied;
        }
    }
    class OptionEntry
    {
        private int position;
        private string caption;
        private int order;

        public int Position
        {
            get
            {
                return position;
            }

            set
            {
                position = value;
            }
        }
        public string Caption
        {
            get
            {
                return caption;
            }

            set
            {
                caption = value;
            }
        }
        public int Order
        {
            get
            {
                return order;
            }

            set
            {
                order = value;
            }
        }
    }
    /// <summary>
    /// Counts bytes by re-encoding each decoded character with CurrentEncoding rather than by
    /// watching the stream. ByteOffset therefore matches the file position only when the text
    /// encodes back to the same bytes. GetBytes adds no preamble, so a byte order mark at the start
    /// is not counted.
    /// </summary>
    class ByteCountingReader : StreamReader
    {
        internal long bytesRead;
        internal ByteCountingReader(string fileName) : base(fileName)
        {
        }
        internal ByteCountingReader(string fileName, System.Text.Encoding enc) : base(fileName, enc)
        {
        }
        // as on Mono: a closed reader has no base stream any more
        internal new Stream BaseStream => base.BaseStream.CanRead ? base.BaseStream : null;
        /// <summary>
        /// Reads one character at a time so the exact terminator is known. "\r", "\n" and "\r\n"
        /// are each stripped from the result but counted: "ab\r\n" in UTF-8 returns "ab" and adds 4
        /// to bytesRead. A final line with no terminator is still counted. At end of input with
        /// nothing read, the result is null.
        /// </summary>
        public override string ReadLine()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int ch;
            while ((ch = Read()) != -1)
            {
                if (ch == '\r' || ch == '\n')
                {
                    string terminator = ((char)ch).ToString();
                    if (ch == '\r' && Peek() == '\n')
                    {
                        Read();
                        terminator = "\r\n";
                    }
                    string text = sb.ToString();
                    bytesRead += GetStringByteCount(text + terminator);
                    return text;
                }
                sb.Append((char)ch);
            }
            string line = sb.Length > 0 ? sb.ToString() : null;
            if (line != null) bytesRead += GetStringByteCount(line);
            return line;
        }
        internal char? ReadCharOrNull()
        {
            char c;

            // EndOfStream is checked first so that a -1 from Read is never cast to a char and
            // counted.
            if (EndOfStream) return null;
            c = (char)Read();
            bytesRead += GetCharByteCount(c);
            return c;
        }
        internal int GetStringByteCount(string s)
        {
            return CurrentEncoding.GetBytes(s).Length;
        }
        internal int GetCharByteCount(char c)
        {
            char[] ca = new char[] { c };
            return CurrentEncoding.GetBytes(ca).Length;
        }
        internal long ByteOffset
        {
            get
            {
                return bytesRead;
            }
            // Seeks the underlying stream and drops the reader's buffered characters. Without
            // DiscardBufferedData, the next Read would still return text decoded from the old
            // position. The value should be an offset previously read from this property, so that
            // it falls on a character boundary.
            set
            {
                bytesRead = value;
                BaseStream.Position = value;
                DiscardBufferedData();
            }
        }
    }
}
