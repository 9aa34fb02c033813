#region Using Directives

using System;
using System.Linq;

#endregion

namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Decode a supported bit mask for PIDs 1 to 32 and add each known PID to the freeze frame PID list.
        /// </summary>
        /// <param name="supportedBits">The supported bit mask</param>
        /// <returns>The bits of the PIDs that were found in the PID names</returns>
        private uint DecodePids1To32(uint supportedBits)
        {
            PidDefinition pid;
            int index;

            uint result = 0U;

            for (int i = 0; i < 32; i += 1)
            {
                // PID 1 maps to the top bit and PID 32 to bit 0, so PID 1 gives 1 << 31 =
                // 0x80000000 and PID 32 gives 1 << 0 = 1. The shift is done in long, so a map
                // entry of 0 shifts by 32 and the cast to uint leaves 0, which skips the entry
                // instead of wrapping to bit 0.
                uint mask = (uint)(1L << (32 - block1Map[i]));

                if ((supportedBits & mask) == 0)
                {
                    continue;
                }

                index = pidNames.Messages.IndexOfKey((int)block1Map[i]);

                // A supported PID without a name entry is skipped and not added to the list.
                if (index == -1)
                {
                    continue;
                }

                pid = new PidDefinition();

                pid.PidId = block1Map[i];
                pid.Command = (string)pidNames.Messages.GetByIndex(index);
                pid.IsEnabled = true;

                // Adding only when the lookup by id gives null keeps the list free of duplicates
                // when the same mask is decoded again.
                if (freezeFramePidList[pid.PidId] == null)
                {
                    freezeFramePidList.Add(pid);
                }

                // The bit is set even when the PID was already in the list, so the result holds
                // every supported PID that has a name, not only newly added ones. A supported bit
                // with no name entry stays clear, so comparing the result with the input shows
                // which PIDs are unnamed.
                result |= mask;
            }

            return result;
        }

        /// <summary>
        /// Decode a supported bit mask for PIDs 33 to 64 and add each known PID to the freeze frame PID list.
        /// </summary>
        /// <param name="supportedBits">The supported bit mask</param>
        /// <returns>The bits of the PIDs that were found in the PID names</returns>
        private uint DecodePids33To64(uint supportedBits)
        {
            PidDefinition pid;
            int index;

            uint result = 0U;

            for (int i = 0; i < 32; i += 1)
            {
                // This block is offset by 64, so PID 33 gives 1 << 31 = 0x80000000 and PID 64
                // gives 1 << 0 = 1.
                uint mask = (uint)(1L << (64 - block2Map[i]));

                if ((supportedBits & mask) == 0)
                {
                    continue;
                }

                index = pidNames.Messages.IndexOfKey((int)block2Map[i]);

                if (index == -1)
                {
                    continue;
                }

                pid = new PidDefinition();

                pid.PidId = block2Map[i];
                pid.Command = (string)pidNames.Messages.GetByIndex(index);
                pid.IsEnabled = true;

                if (freezeFramePidList[pid.PidId] == null)
                {
                    freezeFramePidList.Add(pid);
                }

                result |= mask;
            }

            return result;
        }

        /// <summary>
        /// Decode a supported bit mask for PIDs 65 to 96 and add each known PID to the freeze frame PID list.
        /// </summary>
        /// <param name="supportedBits">The supported bit mask</param>
        /// <returns>The bits of the PIDs that were found in the PID names</returns>
        private uint DecodePids65To96(uint supportedBits)
        {
            PidDefinition pid;
            int index;

            uint result = 0U;

            for (int i = 0; i < 32; i += 1)
            {
                // This block is offset by 96, so PID 65 gives 1 << 31 and PID 96 gives 1 << 0.
                uint mask = (uint)(1L << (96 - block3Map[i]));

                if ((supportedBits & mask) == 0)
                {
                    continue;
                }

                index = pidNames.Messages.IndexOfKey((int)block3Map[i]);

                if (index == -1)
                {
                    continue;
                }

                pid = new PidDefinition();

                pid.PidId = block3Map[i];
                pid.Command = (string)pidNames.Messages.GetByIndex(index);
                pid.IsEnabled = true;

                if (freezeFramePidList[pid.PidId] == null)
                {
                    freezeFramePidList.Add(pid);
                }

                result |= mask;
            }

            return result;
        }

        /// <summary>
        /// Decode a supported bit mask and add each known info type to the header items.
        /// </summary>
        /// <param name="supportedBits">The supported bit mask</param>
        /// <returns>The bits of the info types that were found in the parameter names</returns>
        private uint DecodeParamPids1To32(uint supportedBits)
        {
            InfoTypeEntry entry;
            int index;

            uint result = 0U;

            for (int i = 0; i < 32; i += 1)
            {
                // This uses the same bit layout as PIDs 1 to 32, but the lookup goes to the
                // parameter names and the results go to the header items.
                uint mask = (uint)(1L << (32 - block1Map[i]));

                if ((supportedBits & mask) == 0)
                {
                    continue;
                }

                index = paramNames.Table.IndexOfKey((int)block1Map[i]);

                if (index == -1)
                {
                    continue;
                }

                entry = new InfoTypeEntry();

                entry.Description = (string)paramNames.Table.GetByIndex(index);
                entry.InfoTypeId = block1Map[i];

                if (headerItems[entry.InfoTypeId] == null)
                {
                    headerItems.Add(entry);
                }

                result |= mask;
            }

            return result;
        }

        /// <summary>
        /// Decode a supported bit mask and add each known parameter to the DTC registry.
        /// </summary>
        /// <param name="supportedBits">The supported bit mask</param>
        /// <returns>The bits of the parameters that were found in the code table</returns>
        private uint DecodeDtcPids(uint supportedBits)
        {
            ObdParameter parameter;
            int index;

            uint result = 0U;

            for (int i = 0; i < 32; i += 1)
            {
                // PID 1 is the top bit and PID 32 is bit 0. The map value is also stored as the
                // service mode and used as the duplicate key in the DTC registry.
                uint mask = (uint)(1L << (32 - block6Map[i]));

                if ((supportedBits & mask) == 0)
                {
                    continue;
                }

                index = codeTable.Descriptions.IndexOfKey((int)block6Map[i]);

                if (index == -1)
                {
                    continue;
                }

                parameter = new ObdParameter();

                parameter.ServiceMode = block6Map[i];
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(index);

                // The bit is set even when the entry was already registered, so decoding again
                // adds nothing but still reports the PID.
                if (dtcRegistry[parameter.ServiceMode] == null)
                {
                    dtcRegistry.Add(parameter);
                }

                result |= mask;
            }

            return result;
        }

        /// <summary>
        /// Returns false if the code is one of 0x01, 0x02, 0x13, 0x1C or 0x1D; otherwise true.
        /// </summary>
        /// <param name="code">The code to check</param>
        private bool IsCodeInSetA(byte code)
        {
            byte[] excludedCodes = new byte[]
            {
                0x01,
                0x02,
                0x13,
                0x1C,
                0x1D,
            };

            // A match returns false, so true means the code is outside the list.
            foreach (byte excludedCode in excludedCodes)
            {
                if (excludedCode == code)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false if the code is 0x41; otherwise true.
        /// </summary>
        /// <param name="code">The code to check</param>
        private bool IsCodeInSetB(byte code)
        {
            byte[] excludedCodes = new byte[]
            {
                0x41,
            };

            foreach (byte excludedCode in excludedCodes)
            {
                if (excludedCode == code)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false if the code is one of the listed codes; otherwise true.
        /// </summary>
        /// <param name="code">The code to check</param>
        private bool IsCodeInSetC(byte code)
        {
            byte[] excludedCodes = new byte[]
            {
                0x64,
                0x6A,
                0x6E,
                0x6F,
                0x72,
                0x73,
                0x74,
                0x75,
                0x76,
                0x7B,
                0x7C,
                0x7D,
                0x7E,
                0x7F,
            };

            foreach (byte excludedCode in excludedCodes)
            {
                if (excludedCode == code)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false if the code is one of the listed codes; otherwise true.
        /// </summary>
        /// <param name="code">The code to check</param>
        private bool IsCodeInSetD(byte code)
        {
            byte[] excludedCodes = new byte[]
            {
                0x81,
                0x82,
                0x84,
                0x86,
                0x89,
                0x8A,
                0x8C,
                0x8D,
                0x8E,
                0x8F,
                0x90,
                0x91,
                0x92,
                0x93,
                0x94,
                0x95,
                0x96,
                0x97,
                0x98,
                0x99,
                0x9A,
                0x9B,
                0x9C,
                0x9D,
                0x9E,
                0x9F,
            };

            foreach (byte excludedCode in excludedCodes)
            {
                if (excludedCode == code)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true if the code is 0x4F or 0x50; otherwise false.
        /// </summary>
        /// <param name="code">The code to check</param>
        private bool IsCodeNotInSetE(byte code)
        {
            byte[] matchingCodes = new byte[]
            {
                0x4F,
                0x50,
            };

            // This check has the opposite sense to the other sets: a match returns true.
            foreach (byte matchingCode in matchingCodes)
            {
                if (matchingCode == code)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determine if PID 0x20 (32) is supported.
        /// </summary>
        private bool HasBlockAt32()
        {
            // An empty list returns false before the lookup runs.
            if (pidList.Count <= 0)
            {
                return false;
            }

            // PID 0x20 reports support for PIDs 0x21 to 0x40, so when it is present the next block
            // can be queried.
            return (pidList[(byte)0x20] != null ? true : false);
        }

        /// <summary>
        /// Determine if PID 0x40 (64) is supported.
        /// </summary>
        private bool HasBlockAt64()
        {
            if (pidList.Count <= 0)
            {
                return false;
            }

            // PID 0x40 reports support for PIDs 0x41 to 0x60.
            return (pidList[(byte)0x40] != null ? true : false);
        }

        /// <summary>
        /// Determine if PID 0x60 (96) is supported.
        /// </summary>
        private bool HasBlockAt96()
        {
            if (pidList.Count <= 0)
            {
                return false;
            }

            // PID 0x60 reports support for PIDs 0x61 to 0x80.
            return (pidList[(byte)0x60] != null ? true : false);
        }

        /// <summary>
        /// Determine if PID 0x80 (128) is supported.
        /// </summary>
        private bool HasBlockAt128()
        {
            if (pidList.Count <= 0)
            {
                return false;
            }

            // PID 0x80 reports support for PIDs 0x81 to 0xA0.
            return (pidList[(byte)0x80] != null ? true : false);
        }

        /// <summary>
        /// Store a received monitor status, add it to the readings and raise the received event.
        /// </summary>
        /// <param name="status">The received monitor status value</param>
        public void ProcessResponse(uint status)
        {
            // Each response replaces the current frame, and only the newest one is kept here.
            currentFrame = new MonitorStatus(status);

            commandState.AddReading(currentFrame);

            // Count is read after AddReading, so it includes this reading.
            currentFrame.SelectedIndex = commandState.Count;

            // The event is raised last, so handlers see the frame after it is stored and its index
            // is set.
            OnDtcMilSensorReceived(new ProtocolEventArgs(currentFrame));
        }
    }
}
