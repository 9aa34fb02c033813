/*
 * Turns raw text replies from an OBD adapter into events, log entries and byte frames.
 * ProcessRawResponse handles each carriage-return-separated line on its own. ProcessHexResponse
 * takes a multi-line reply, sorts it through FrameComparer when there are several lines, groups
 * consecutive lines by a header ID read at fixed character positions chosen by AdapterVersion and
 * isActive2, and joins their data before passing bytes to DispatchFrame or ProcessReceivedFrame.
 * BuildResponseIndex runs the same first-line and error checks but only fills the shared
 * distinctIds and canReceiveAddresses lists, and every path reads currentMode and converts text
 * through HexStringToBytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Handles each line separately, with no grouping or sorting: each non-empty line becomes
        /// either an ASCII event or a hex event, and in the hex case its bytes are then decoded.
        /// </summary>
        public void ProcessRawResponse(string resp)
        {
            string[] lines = resp.Split('\r');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] != string.Empty)
                {
                    string outputline = lines[i].Trim();
                    // The table string is removed before the character scan, so it can neither
                    // count as a non-hex character nor affect the digit parity.
                    if (outputline.Contains(StringTable.GetString(10428)))
                    {
                        string str = outputline.Replace(StringTable.GetString(10428), "");
                        outputline = str;
                    }

                    bool hasnondigits = false;
                    bool length = false;

                    int j;
                    // The scan stops at the first character that is neither an uppercase hex digit
                    // nor a space, and length flips once per hex digit, so it ends true for an odd
                    // count. For example, "41 0C" gives four flips and ends false, while "41 0"
                    // ends true. Lowercase letters count as non-hex characters.
                    for (j = 0; j < outputline.Length && !hasnondigits; j++)
                    {
                        char ch = outputline[j];

                        if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F')
                        {
                            length = !length;
                        }
                        else                        //pick out error responses
                        {
                            hasnondigits = !(ch == ' ');
                        }
                    }

                    // A line with a non-hex character or an odd number of digits cannot form whole
                    // bytes, so it is reported as text and logged with a suffix. The continue
                    // skips byte decoding for that line.
                    if (hasnondigits || length)
                    {
                        OnOBDAsciiResponseReceived(new MessageEventArgs2(outputline, currentMode));
                        FileLogger.LogEntry(outputline + StringTable.GetString(10426), DateTime.Now.ToString(StringTable.GetString(14309)));
                        continue;
                    }

                    if (outputline != string.Empty)
                    {
                        OnOBDHexResponseReceived(new ResponseEventArgs(outputline, currentMode));
                        FileLogger.LogEntry(outputline, DateTime.Now.ToString(StringTable.GetString(14309)));
                    }

                    // Every line that passed the scan reaches this point, including one that was
                    // empty after trimming and so raised no hex event.
                    byte[] arrBytes = HexStringToBytes(outputline);
                    ProcessReceivedFrame(arrBytes);
                }
            }   
        }

        /// <summary>
        /// Returns the first line that is not empty before trimming, trimmed; returns an empty
        /// string if every line is empty. A line of spaces counts as non-empty here and comes back
        /// as "".
        /// </summary>
        private string FirstNonEmptyLine(string val)
        {
            string[] lines = val.Split('\r');

            string s = String.Empty;
            for (int i = 0; i < lines.Length; i++)
            {
                if (!String.IsNullOrEmpty(lines[i]))
                {
                    s = lines[i].Trim();
                    break;
                }
            }

            return s;
        }

        private bool TryMatchPrompt(string val, out string parsedResponse)
        {
            string[] responseLines =
            {
                StringTable.GetString(10344),
                StringTable.GetString(10334),
                StringTable.GetString(10318),
                StringTable.GetString(10267),
                StringTable.GetString(10245),
                StringTable.GetString(10358),
                StringTable.GetString(10255),
                StringTable.GetString(10278),
                StringTable.GetString(10336),
                StringTable.GetString(10348)
            };

            // The candidates are tried in array order and the first one contained anywhere in val
            // wins, so if val holds two of them, the earlier entry is the one returned.
            for (int i = 0; i < responseLines.Length; i++)
            {
                if (val.Contains(responseLines[i]))
                {
                    parsedResponse = responseLines[i];
                    return true;
                }
            }

            parsedResponse = string.Empty;
            return false;
        }

        /// <summary>
        /// Used for replies that may span several lines or come from several senders. Only the
        /// first line is screened for text, then the reply is rejected as a whole if any line
        /// carries an error marker. Otherwise the lines are sorted, grouped by header ID and joined
        /// into one byte array per ID.
        /// </summary>
        public void ProcessHexResponse(string resp)
        {
            string[] lines1 = SplitNonEmptyLines(resp);
            // lines1[0] is indexed directly, so SplitNonEmptyLines must return at least one entry.
            string lineString = lines1[0];

            bool hasnondigits = false;
            bool length = false;
            bool hasErrors = false;
            bool swapped = false;

            //Check for errors
            int j;
            for (j = 0; j < lineString.Length && !hasnondigits; j++)
            {
                char ch = lineString[j];

                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F')
                {
                    length = !length;
                }
                else                        //pick out error responses
                {
                    hasnondigits = !(ch == ' ');
                }
            }

            // Unlike ProcessRawResponse, an odd digit count alone does not divert the line here;
            // only a character other than a hex digit or a space does.
            if (hasnondigits)
            {
                OnOBDAsciiResponseReceived(new MessageEventArgs2(lineString, currentMode));
                FileLogger.LogEntry(lineString + StringTable.GetString(10302) + currentMode.ToString(), DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }

            //Count real number of lines
            int lineCount = lines1.Length;
            for (int x = 0; x < lines1.Length; x++)
            {
                if (String.IsNullOrEmpty(lines1[x]))
                    lineCount--;

                // The loop breaks at the first marker found, so lineCount may be left short, but
                // that case returns below before lineCount is used.
                if (lines1[x].IndexOf(StringTable.GetString(10702)) >= 0 || lines1[x].IndexOf(StringTable.GetString(10255)) >= 0)
                {
                    hasErrors = true;
                    break;
                }
            }

            // An error reply is logged line by line but raises no events and decodes nothing.
            if (hasErrors)
            {
                for (int y = 0; y < lines1.Length; y++)
                {
                    if (lines1[y] != string.Empty)
                    {
                        FileLogger.LogEntry(lines1[y], DateTime.Now.ToString(StringTable.GetString(14309)));
                    }
                }
                return;
            }

            // The first lineCount entries of lines1 are copied, so any empty entries must come at
            // the end for every real line to be kept.
            string[] linearr = new string[lineCount];

            for (int i = 0; i < lineCount; i++)
            {
                linearr[i] = lines1[i];
                OnOBDHexResponseReceived(new ResponseEventArgs(linearr[i], currentMode));
                FileLogger.LogEntry(linearr[i], DateTime.Now.ToString(StringTable.GetString(14309)));
            }

            // swapped is set whenever there are two or more lines, whether or not the sort changes
            // their order. It later moves the data start two characters further right in the
            // isActive2 layouts.
            if (linearr.Length > 1)
            {
                swapped = true;

                try
                {
                    IComparer myComparer = new FrameComparer(AdapterVersion, isActive2);
                    Array.Sort(linearr, myComparer);  //sort the responses according to ID;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            } 

            //Create ID-Response list
            ArrayList headerids = new ArrayList();
            string IDstring = string.Empty;
            // The ID is three characters at the start for 11-bit CAN, and a two-character group at
            // index 6 or 9 for 29-bit CAN, depending on isActive2. For other protocols IDstring
            // keeps its previous value and starts empty.
            for (int i = 0; i < linearr.Length; i++)
            {
                if (AdapterVersion == ObdProtocol.Can11Bit500 || AdapterVersion == ObdProtocol.Can11Bit250)
                    IDstring = linearr[i].Substring(0, 3);
                else if (AdapterVersion == ObdProtocol.Can29Bit500 || AdapterVersion == ObdProtocol.Can29Bit250)
                {
                    if (isActive2)
                        IDstring = linearr[i].Substring(6, 2);
                    else
                        IDstring = linearr[i].Substring(9, 2);
                }

                // headerids keeps each ID once, in the order it first appears in the sorted lines.
                int index = headerids.IndexOf(IDstring);
                if (index == -1)
                {
                    //Add the new ID
                    headerids.Add(IDstring);
                }
            }

            //Collate the responses by the order they appear in headerids
            j = 0;
            // j is not reset between IDs, so each ID takes the run of consecutive lines that
            // follows the previous run. This only collects every line for an ID if the sort placed
            // lines with the same ID next to each other.
            for (int i = 0; i < headerids.Count; i++)
            {
                IDstring = (string)headerids[i];
                string responseString = string.Empty;
                string str = string.Empty;

                //Collect each response with below logic
                while (j < linearr.Length)
                {
                    if (AdapterVersion == ObdProtocol.Can11Bit500 || AdapterVersion == ObdProtocol.Can11Bit250)
                    {
                        if (isActive2 == false)
                        {
                            if (linearr[j].Substring(0, 3) == IDstring)
                            {
                                // Index 7 skips the ID and the next two-character group. For "7E8
                                // 06 41 00" the ID is "7E8" and the text appended is "41 00".
                                str = linearr[j].Substring(7);
                                responseString += str;
                                j += 1;
                            }
                            else
                                break;
                        }
                        else
                        {
                            if (linearr[j].Substring(0, 3) == IDstring)
                            {
                                // With swapped set, two more characters are skipped. From "7E80641
                                // 00" that is "1 00" rather than "0641 00".
                                int startindex = swapped ? 5 : 3;
                                str = linearr[j].Substring(startindex);
                                responseString += str;
                            }
                            else
                                break;
                            j += 1;
                        }
                    }
                    else if (AdapterVersion == ObdProtocol.Can29Bit500 || AdapterVersion == ObdProtocol.Can29Bit250)
                    {
                        if (isActive2 == false)
                        {
                            // In a spaced 29-bit line such as "18 DA F1 10 03 41 00", characters
                            // 9–10 are "10" and index 15 starts at "41 00", which skips four
                            // header groups and one more group.
                            if (linearr[j].Substring(9, 2) == IDstring)
                            {
                                str = linearr[j].Substring(15);
                                responseString += str;
                                j += 1;
                            }
                            else
                                break;
                        }
                        else
                        {
                            if (linearr[j].Substring(6, 2) == IDstring)
                            {
                                int startindex = swapped ? 10 : 8;
                                str = linearr[j].Substring(startindex);
                                responseString += str;
                            }
                            else
                                break;
                            j += 1;
                        }
                    }
                    else
                        break;
                }

                responseString = responseString.Replace(StringTable.GetString(12329), String.Empty);

                byte[] arrbytes = HexStringToBytes(responseString);

                //Parse according to mode!
                if (currentMode == OBDMode.READ_TROUBLESCODES03 || 
                    currentMode == OBDMode.READ_TROUBLESCODES07 || 
                    currentMode == OBDMode.READ_TROUBLESCODES0A)
                {
                    // In the three trouble-code modes, a frame that ClassifyFrame rates above 2
                    // goes to DispatchFrame with its ID. Otherwise it goes to
                    // ProcessReceivedFrame, with its first byte removed if needed.
                    if (ClassifyFrame(arrbytes) > 2) //<--Handle most probable case
                    {
                        DispatchFrame(arrbytes, IDstring);
                    }
                    else if (arrbytes[0] == 0x43 || arrbytes[0] == 0x47 || arrbytes[0] == 0x4A)
                    {
                        // 0x43, 0x47 and 0x4A are 0x40 added to the 03, 07 and 0A in the mode
                        // names. A frame already starting with one of them is passed on unchanged.
                        ProcessReceivedFrame(arrbytes);
                    }
                    else
                    {
                        //Strip the first byte to format correctly.
                        byte[] destbytes = new byte[arrbytes.Length - 1];
                        // Any other leading byte is dropped by copying bytes 1 onward, so {0x02,
                        // 0x43, 0x01} becomes {0x43, 0x01}. A one-byte frame becomes an empty
                        // array.
                        int x = 0;
                        for (int index = 1; index < arrbytes.Length; index++)
                        {
                            destbytes[x++] = arrbytes[index];
                        }
                        ProcessReceivedFrame(destbytes);
                    }
                    continue;
                }

                // Every mode other than the three trouble-code modes dispatches the joined bytes
                // with their ID directly.
                DispatchFrame(arrbytes, IDstring);
            }
        }

        /// <summary>
        /// Uses the same screening, error handling and per-line events as ProcessHexResponse.
        /// Instead of decoding, it records which IDs responded and the address each one used. The
        /// lines are not sorted, so IDs are gathered in arrival order before the final sort.
        /// </summary>
        private void BuildResponseIndex(string resp)
        {
            string[] lines1 = SplitNonEmptyLines(resp);
            string lineString = lines1[0];

            bool hasnondigits = false;
            bool length = false;
            bool hasErrors = false;

            //Check for errors
            for (int j = 0; j < lineString.Length && !hasnondigits; j++)
            {
                char ch = lineString[j];

                if (ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'F')
                {
                    length = !length;
                }
                else                        //pick out error responses
                {
                    hasnondigits = !(ch == ' ');
                }
            }

            if (hasnondigits)
            {
                OnOBDAsciiResponseReceived(new MessageEventArgs2(lineString, currentMode));
                FileLogger.LogEntry(lineString, DateTime.Now.ToString(StringTable.GetString(14309)));
                return;
            }

            //Count real number of lines
            int lineCount = lines1.Length;
            for (int x = 0; x < lines1.Length; x++)
            {
                if (String.IsNullOrEmpty(lines1[x]))
                    lineCount--;

                if (lines1[x].IndexOf(StringTable.GetString(10702)) >= 0 || lines1[x].IndexOf(StringTable.GetString(10255)) >= 0)
                {
                    hasErrors = true;
                    break;
                }
            }

            if (hasErrors)
            {
                for (int y = 0; y < lines1.Length; y++)
                {
                    if (lines1[y] != string.Empty)
                    {
                        FileLogger.LogEntry(lines1[y], DateTime.Now.ToString(StringTable.GetString(14309)));
                    }
                }
                return;
            }

            string[] linearr = new string[lineCount];

            for (int i = 0; i < lineCount; i++)
            {
                linearr[i] = lines1[i];
                OnOBDHexResponseReceived(new ResponseEventArgs(linearr[i], currentMode));
                FileLogger.LogEntry(linearr[i], DateTime.Now.ToString(StringTable.GetString(14309)));
            }

            //Collect the distinct IDs and their addresses
            distinctIds = new ArrayList();
            // Both lists are replaced on every call that gets past the error checks, so they
            // reflect only the latest reply.
            canReceiveAddresses = new ArrayList();
            string IDstring = string.Empty;
            string address = string.Empty;
            for (int i = 0; i < linearr.Length; i++)
            {
                if (AdapterVersion == ObdProtocol.Can11Bit500 || AdapterVersion == ObdProtocol.Can11Bit250)
                {
                    IDstring = linearr[i].Substring(0, 3);
                    address = IDstring;
                }
                else if (AdapterVersion == ObdProtocol.Can29Bit500 || AdapterVersion == ObdProtocol.Can29Bit250)
                {
                    // For 29-bit CAN the address is the first 11 characters, which in a spaced
                    // line are the four header groups. The ID check here ignores isActive2.
                    IDstring = linearr[i].Substring(9, 2);
                    address = linearr[i].Substring(0, 11);
                }
                else if ((int)AdapterVersion < 6)
                {
                    IDstring = linearr[i].Substring(6, 2);
                    address = IDstring;
                }

                // An address is stored only when its ID is first seen, so each address comes from
                // the first line carrying that ID.
                if (distinctIds.IndexOf(IDstring) == -1)
                {
                    //Add the new ID
                    distinctIds.Add(IDstring);
                    canReceiveAddresses.Add(address);
                }
            }

            // The two lists are sorted separately. Where each address equals its ID, as in the
            // 11-bit and lower-protocol cases, they stay aligned index by index.
            distinctIds.Sort();
            canReceiveAddresses.Sort();
        }

        /// <summary>
        /// Converts pairs of uppercase hex characters into bytes, after first removing the table
        /// string. For example, "410C" becomes {0x41, 0x0C}.
        /// </summary>
        private byte[] HexStringToBytes(string ID)
        {
            int i = 0;
            byte bytes = 0;
            bool toggle = false;

            ID = ID.Replace(StringTable.GetString(12329), string.Empty);

            // Integer division drops a trailing odd character: "ABC" yields one byte, 0xAB, and
            // the "C" nibble is never stored.
            byte[] destbytes = new Byte[ID.Length / 2];

            for (int n = 0; n < ID.Length; n++)
            {
                char ch = ID[n];

                if (ch >= '0' && ch <= '9')
                    bytes = (byte)((bytes << 4) + ch - '0');
                else if (ch >= 'A' && ch <= 'F')
                    bytes = (byte)((bytes << 4) + ch - 'A' + 10);

                // toggle flips for every character, not only for hex digits, so any other
                // character left in ID still takes a place in a pair but adds no nibble to it.
                toggle = !toggle;
                if (!toggle)                 //Every other character
                {
                    destbytes[i++] = bytes;
                    bytes = 0;
                }
            }

            return destbytes;
        }
    }
}
