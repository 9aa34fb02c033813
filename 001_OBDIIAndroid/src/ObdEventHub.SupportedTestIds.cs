/*
 * Turns a 32-bit support bitmap into a filtered mask and registers a labelled parameter for each
 * supported key. Every method walks a 32-entry key array and maps each key to one bit by shifting
 * 1 left by the block's upper bound minus the key. It keeps the bit only when the bitmap has it
 * and codeTable.Descriptions holds a label for that key. The A variants also record a block base
 * and a data format and add to codeStore, while the others add bare key-and-label entries to
 * onboardMonitorTidList. The returned mask holds every bit that was both supported and described,
 * whether or not a new entry was added.
 */
namespace com.cynotec.OBDIIAndroid
{
    public partial class ObdEventHub
    {
        /// <summary>
        /// Walks pidKeys128 against upper bound 128, so a key of 128 maps to bit 0x1 and a key of
        /// 97 maps to bit 0x80000000; the shift is done on a long and the result is cast to uint.
        /// </summary>
        private uint ReadPidMask96To127A(uint supportedBits, byte format)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                // Subtraction binds tighter than the shift, so this reads as 1L << (128 - key).
                uint bit = (uint)(1L << 128 - pidKeys128[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                // IndexOfKey returns -1 when the sorted descriptions have no such key; that key is
                // dropped and its bit stays clear in the result even though the bitmap reported
                // it.
                int position = codeTable.Descriptions.IndexOfKey((int)pidKeys128[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                // PidCode takes the fixed block base 96 while ServiceMode takes the individual
                // key, so entries from different blocks carry different bases.
                parameter.PidCode = 96;
                parameter.ServiceMode = pidKeys128[index];
                parameter.DataFormat = format;
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                // A new entry is added when the store has none for this key and the label is
                // non-empty, or when the existing entry has a different data format; an existing
                // entry with the same format is left alone.
                if (codeStore[parameter.ServiceMode] == null && !string.IsNullOrEmpty(parameter.Label))
                    codeStore.Add(parameter);
                else if (codeStore[parameter.ServiceMode] != null && codeStore[parameter.ServiceMode].DataFormat != format)
                    codeStore.Add(parameter);
                // The bit is set even when nothing was added, because the mask reports support
                // plus a description, not changes to the store.
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Same steps as ReadPidMask96To127A over pidKeys160 with upper bound 160 and base 128: key
        /// 160 gives bit 0x1 and key 129 gives 0x80000000.
        /// </summary>
        private uint ReadPidMask128To159A(uint supportedBits, byte format)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 160 - pidKeys160[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)pidKeys160[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.PidCode = 128;
                parameter.ServiceMode = pidKeys160[index];
                parameter.DataFormat = format;
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (codeStore[parameter.ServiceMode] == null && !string.IsNullOrEmpty(parameter.Label))
                    codeStore.Add(parameter);
                else if (codeStore[parameter.ServiceMode] != null && codeStore[parameter.ServiceMode].DataFormat != format)
                    codeStore.Add(parameter);
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Same steps over pidKeys192 with upper bound 192 and base 160: key 192 gives bit 0x1 and
        /// key 161 gives 0x80000000.
        /// </summary>
        private uint ReadPidMask160To191A(uint supportedBits, byte format)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 192 - pidKeys192[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)pidKeys192[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.PidCode = 160;
                parameter.ServiceMode = pidKeys192[index];
                parameter.DataFormat = format;
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (codeStore[parameter.ServiceMode] == null && !string.IsNullOrEmpty(parameter.Label))
                    codeStore.Add(parameter);
                else if (codeStore[parameter.ServiceMode] != null && codeStore[parameter.ServiceMode].DataFormat != format)
                    codeStore.Add(parameter);
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Filters the lowest block through block6Map against upper bound 32: key 32 gives bit 0x1
        /// and key 1 gives 0x80000000. The resulting entries carry only key and label.
        /// </summary>
        private uint ReadPidMask0To31(uint supportedBits)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 32 - block6Map[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)block6Map[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.ServiceMode = block6Map[index];
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                // An entry is added only when the list has none for this key; unlike the codeStore
                // path there is no format or empty-label check, so an empty description is still
                // stored.
                if (onboardMonitorTidList[parameter.ServiceMode] == null)
                    onboardMonitorTidList.Add(parameter);
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Same steps as ReadPidMask0To31 through block7Map with upper bound 64: key 64 gives bit
        /// 0x1 and key 33 gives 0x80000000.
        /// </summary>
        private uint ReadPidMask32To63(uint supportedBits)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 64 - block7Map[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)block7Map[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.ServiceMode = block7Map[index];
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (onboardMonitorTidList[parameter.ServiceMode] == null)
                    onboardMonitorTidList.Add(parameter);
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Same steps through block8Map with upper bound 96: key 96 gives bit 0x1 and key 65 gives
        /// 0x80000000.
        /// </summary>
        private uint ReadPidMask64To95(uint supportedBits)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 96 - block8Map[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)block8Map[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.ServiceMode = block8Map[index];
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (onboardMonitorTidList[parameter.ServiceMode] == null)
                    onboardMonitorTidList.Add(parameter);
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Uses the same pidKeys128 table and bit mapping as ReadPidMask96To127A, but fills
        /// onboardMonitorTidList with key-and-label entries instead of codeStore.
        /// </summary>
        private uint ReadPidMask96To127B(uint supportedBits)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 128 - pidKeys128[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)pidKeys128[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.ServiceMode = pidKeys128[index];
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (onboardMonitorTidList[parameter.ServiceMode] == null)
                    onboardMonitorTidList.Add(parameter);
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Counterpart of ReadPidMask128To159A that writes to onboardMonitorTidList; key 160 still
        /// maps to bit 0x1.
        /// </summary>
        private uint ReadPidMask128To159B(uint supportedBits)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 160 - pidKeys160[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)pidKeys160[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.ServiceMode = pidKeys160[index];
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (onboardMonitorTidList[parameter.ServiceMode] == null)
                    onboardMonitorTidList.Add(parameter);
                mask |= bit;
            }
            return mask;
        }

        /// <summary>
        /// Counterpart of ReadPidMask160To191A that writes to onboardMonitorTidList; key 192 still
        /// maps to bit 0x1.
        /// </summary>
        private uint ReadPidMask160To191B(uint supportedBits)
        {
            uint mask = 0u;
            for (int index = 0; index < 32; index++)
            {
                uint bit = (uint)(1L << 192 - pidKeys192[index]);
                if ((supportedBits & bit) == 0u)
                    continue;
                int position = codeTable.Descriptions.IndexOfKey((int)pidKeys192[index]);
                if (position == -1)
                    continue;
                ObdParameter parameter = new ObdParameter();
                parameter.ServiceMode = pidKeys192[index];
                parameter.Label = (string)codeTable.Descriptions.GetByIndex(position);
                if (onboardMonitorTidList[parameter.ServiceMode] == null)
                    onboardMonitorTidList.Add(parameter);
                mask |= bit;
            }
            // The result is 0 when supportedBits is 0 or when no supported key has a description.
            return mask;
        }
    }
}
