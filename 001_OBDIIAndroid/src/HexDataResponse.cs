/*
 * Assembles text from a numbered sequence of 32-bit readings, four readings per 16-character
 * block, kept in a static character table shared by all instances. The number of blocks is
 * IndexedSensor.SensorIndex divided by four, and the static cursor currentBlock names the block
 * being filled. Only the reading that completes a block produces Text; the three before it leave
 * Text empty.
 */
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace com.cynotec.OBDIIAndroid
{
    public class HexDataResponse : SensorCommand
    {
        private static char[][] blocks;
        private static int blockCount;
        private static int currentBlock;
        private int byte1;
        private int byte2;
        private int byte3;
        private int byte4;
        private string text = string.Empty;

        public string Text
        {
            get
            {
                if (this.text != string.Empty)
                    return this.text;
                else
                    return string.Empty;
            }
        }

        // sizes the block table by the message count the vehicle reported
        private static void SizeBlocks()
        {
            blockCount = IndexedSensor.SensorIndex / 4;
            blocks = new char[blockCount][];

            for (int i = 0; i < blockCount; i++)
            {
                blocks[i] = new char[16];
            }

            currentBlock = 0;
        }

        public HexDataResponse(Sensor pid, int value, int index) : base(pid, value)
        {
            label = StringTable.GetString(15778);

            // Rebuilds the table and rewinds the cursor whenever SensorIndex / 4 differs from the
            // size last used.
            if (blocks == null || blockCount != IndexedSensor.SensorIndex / 4)
            {
                SizeBlocks();
            }

            // Each byte later becomes one character of the block, high byte first.
            this.byte1 = value >> 24;
            this.byte2 = (value & 0x00ff0000) >> 16;
            this.byte3 = (value & 0x0000ff00) >> 8;
            this.byte4 = value & 0x000000ff;

            // Index is 1-based across the whole sequence: with currentBlock 1, indices 5, 6, 7 and
            // 8 fill offsets 0, 4, 8 and 12; any other index stores nothing.
            if (index == currentBlock * 4 + 1)
            {
                StoreBytes(0);
            }
            else if (index == currentBlock * 4 + 2)
            {
                StoreBytes(4);
            }
            else if (index == currentBlock * 4 + 3)
            {
                StoreBytes(8);
            }
            else if (index == currentBlock * 4 + 4)
            {
                StoreBytes(12);

                StringBuilder sb = new StringBuilder();
                char[] block = blocks[currentBlock];

                for (int i = 0; i < block.Length; i++)
                {
                    // Zero characters are skipped, so padding bytes do not appear in the text.
                    if (block[i] != 0)
                        sb.Append(block[i]);
                }

                this.text = sb.ToString();
                currentBlock++;
            }

            // With SensorIndex 8 there are two blocks, and index 8 rewinds the cursor to block 0.
            if (index == blockCount * 4)
                currentBlock = 0;
        }

        private void StoreBytes(int start)
        {
            char[] block = blocks[currentBlock];
            block[start] = (char)this.byte1;
            block[start + 1] = (char)this.byte2;
            block[start + 2] = (char)this.byte3;
            block[start + 3] = (char)this.byte4;
        }
    }
}
