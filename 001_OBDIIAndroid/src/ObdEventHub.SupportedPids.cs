/*
 * Turns OBD "supported" bitmasks into catalogue entries. Each block method walks its 32-entry map
 * of codes, tests the mask bit that code occupies, and looks the code up in a sorted name table.
 * It records an entry only when the store has none for that code. Blocks 1–5 fill pidList with
 * PidDefinition objects named from pidNames.Messages. Blocks 6–8 fill codeStore with ObdParameter
 * objects from codeTable.Descriptions, tagged with a caller-supplied format. Every method returns
 * the bits it recognised, always a subset of the incoming mask, and ResetFrames zeroes five
 * raw-frame/flag pairs held in shared fields.
 */
namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// The mask is read most-significant-bit first: the code at block1Map[index] owns bit (32 -
        /// code). Codes with no entry in pidNames.Messages are skipped, and their bits are left out
        /// of the result even when the mask sets them.
        /// </summary>
        private uint AddSupportedPidsBlock1(uint supportedMask)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                // Worked example: a map value of 1 gives 1L << 31 = 0x80000000, the top bit, and a
                // value of 32 gives 1L << 0 = 0x00000001. The shift is computed as a long and then
                // cast to uint.
                uint bit = (uint)(1L << (32 - block1Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                // IndexOfKey yields -1 when the code is absent; otherwise the position is reused
                // with GetByIndex below, so the key is searched only once.
                int position = pidNames.Messages.IndexOfKey((int)block1Map[index]);
                if (position == -1)
                {
                    continue;
                }
                PidDefinition pid = new PidDefinition();
                pid.PidId = block1Map[index];
                pid.Command = (string)pidNames.Messages.GetByIndex(position);
                // The enabled state for this block depends on membership in set A; the other
                // blocks each consult their own set.
                pid.IsEnabled = IsCodeInSetA(pid.PidId);
                // pidList is indexed by PID id and is compared with null to detect an unstored id,
                // so a PID reported again by a later scan keeps its first definition and flags.
                if (pidList[pid.PidId] == null)
                {
                    pidList.Add(pid);
                }
                // The bit is set even when the PID was already in pidList, so the result covers
                // every supported and named code, not just newly added ones.
                result |= bit;
            }
            return result;
        }

        /// <summary>
        /// Same walk as block 1 with codes offset by 64: a map value of 33 gives 1L &lt;&lt; 31,
        /// the top bit, and 64 gives bit 0.
        /// </summary>
        private uint AddSupportedPidsBlock2(uint supportedMask)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << (64 - block2Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                int position = pidNames.Messages.IndexOfKey((int)block2Map[index]);
                if (position == -1)
                {
                    continue;
                }
                PidDefinition pid = new PidDefinition();
                pid.PidId = block2Map[index];
                pid.Command = (string)pidNames.Messages.GetByIndex(position);
                // Every named PID in this block is enabled without any set check.
                pid.IsEnabled = true;
                if (pidList[pid.PidId] == null)
                {
                    pidList.Add(pid);
                }
                result |= bit;
            }
            return result;
        }

        /// <summary>
        /// Offset 96: a value of 65 maps to bit 31 and 96 to bit 0. Unlike the other PID blocks,
        /// this one also sets IsReadOnly.
        /// </summary>
        private uint AddSupportedPidsBlock3(uint supportedMask)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << (96 - block3Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                int position = pidNames.Messages.IndexOfKey((int)block3Map[index]);
                if (position == -1)
                {
                    continue;
                }
                PidDefinition pid = new PidDefinition();
                pid.PidId = block3Map[index];
                pid.Command = (string)pidNames.Messages.GetByIndex(position);
                pid.IsEnabled = IsCodeInSetB(pid.PidId);
                // IsReadOnly is true for codes outside set E, so read-only is the default here and
                // set E lists the exceptions.
                pid.IsReadOnly = IsCodeNotInSetE(pid.PidId);
                if (pidList[pid.PidId] == null)
                {
                    pidList.Add(pid);
                }
                result |= bit;
            }
            return result;
        }

        /// <summary>
        /// Offset 128: a value of 97 maps to bit 31 and 128 to bit 0; the enabled state comes from
        /// set C.
        /// </summary>
        private uint AddSupportedPidsBlock4(uint supportedMask)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << (128 - block4Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                int position = pidNames.Messages.IndexOfKey((int)block4Map[index]);
                if (position == -1)
                {
                    continue;
                }
                PidDefinition pid = new PidDefinition();
                pid.PidId = block4Map[index];
                pid.Command = (string)pidNames.Messages.GetByIndex(position);
                pid.IsEnabled = IsCodeInSetC(pid.PidId);
                if (pidList[pid.PidId] == null)
                {
                    pidList.Add(pid);
                }
                result |= bit;
            }
            return result;
        }

        /// <summary>
        /// Offset 160: a value of 129 maps to bit 31 and 160 to bit 0; the enabled state comes from
        /// set D.
        /// </summary>
        private uint AddSupportedPidsBlock5(uint supportedMask)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << (160 - block5Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                int position = pidNames.Messages.IndexOfKey((int)block5Map[index]);
                if (position == -1)
                {
                    continue;
                }
                PidDefinition pid = new PidDefinition();
                pid.PidId = block5Map[index];
                pid.Command = (string)pidNames.Messages.GetByIndex(position);
                pid.IsEnabled = IsCodeInSetD(pid.PidId);
                if (pidList[pid.PidId] == null)
                {
                    pidList.Add(pid);
                }
                result |= bit;
            }
            return result;
        }

        /// <summary>
        /// Zeroes both the raw value and the flag bits of each of the five pairs, leaving all of
        /// them in the same empty state.
        /// </summary>
        private void ResetFrames()
        {
            rawFrame06 = 0u;
            flagBits06 = 0u;
            rawFrame07 = 0u;
            flagBits07 = 0u;
            rawFrame08 = 0u;
            flagBits08 = 0u;
            rawFrame09 = 0u;
            flagBits09 = 0u;
            rawFrame10 = 0u;
            flagBits10 = 0u;
        }

        /// <summary>
        /// Unlike the PID blocks, this one can store a code more than once. It adds an entry when
        /// none exists for the ServiceMode, and adds another when the existing entry carries a
        /// different DataFormat. The bit mapping matches block 1: value 1 maps to bit 31 and value
        /// 32 to bit 0.
        /// </summary>
        public uint AddSupportedParametersBlock6(uint supportedMask, byte format)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << (32 - block6Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                int position = codeTable.Descriptions.IndexOfKey((int)block6Map[index]);
                if (position == -1)
                {
                    continue;
                }
                ObdParameter parameter = new ObdParameter();
                // PidCode records the block's base offset: 0 here, 32 in block 7 and 64 in block
                // 8.
                parameter.PidCode = 0;
                parameter.ServiceMode = block6Map[index];
                parameter.DataFormat = format;
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                // codeStore is looked up by ServiceMode. A first entry needs a non-empty label,
                // but a duplicate with a differing format below is added without that check.
                if (codeStore[parameter.ServiceMode] == null)
                {
                    if (!string.IsNullOrEmpty(parameter.Label))
                    {
                        codeStore.Add(parameter);
                    }
                }
                else if (codeStore[parameter.ServiceMode].DataFormat != format)
                {
                    codeStore.Add(parameter);
                }
                // As in the PID blocks, the bit is reported whether or not anything was added,
                // including codes whose label was empty.
                result |= bit;
            }
            return result;
        }

        /// <summary>
        /// Offset-64 form of block 6 (value 33 maps to bit 31, 64 to bit 0), with PidCode 32.
        /// </summary>
        private uint AddSupportedParametersBlock7(uint supportedMask, byte format)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << (64 - block7Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                int position = codeTable.Descriptions.IndexOfKey((int)block7Map[index]);
                if (position == -1)
                {
                    continue;
                }
                ObdParameter parameter = new ObdParameter();
                parameter.PidCode = 32;
                parameter.ServiceMode = block7Map[index];
                parameter.DataFormat = format;
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (codeStore[parameter.ServiceMode] == null)
                {
                    if (!string.IsNullOrEmpty(parameter.Label))
                    {
                        codeStore.Add(parameter);
                    }
                }
                else if (codeStore[parameter.ServiceMode].DataFormat != format)
                {
                    codeStore.Add(parameter);
                }
                result |= bit;
            }
            return result;
        }

        /// <summary>
        /// Offset-96 form of block 6 (value 65 maps to bit 31, 96 to bit 0), with PidCode 64.
        /// </summary>
        private uint AddSupportedParametersBlock8(uint supportedMask, byte format)
        {
            uint result = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << (96 - block8Map[index]));
                if ((supportedMask & bit) == 0u)
                {
                    continue;
                }
                int position = codeTable.Descriptions.IndexOfKey((int)block8Map[index]);
                if (position == -1)
                {
                    continue;
                }
                ObdParameter parameter = new ObdParameter();
                parameter.PidCode = 64;
                parameter.ServiceMode = block8Map[index];
                parameter.DataFormat = format;
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (codeStore[parameter.ServiceMode] == null)
                {
                    if (!string.IsNullOrEmpty(parameter.Label))
                    {
                        codeStore.Add(parameter);
                    }
                }
                else if (codeStore[parameter.ServiceMode].DataFormat != format)
                {
                    codeStore.Add(parameter);
                }
                result |= bit;
            }
            return result;
        }
    }
}
