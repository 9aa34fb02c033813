/*
 * Turns a numbered sequence of 32-bit readings into uppercase text, one four-entry block per
 * reading, kept in a static table shared by all instances. The table is sized from
 * BlockCountResponse.BlockCount, so a BlockCountResponse must be created before the first instance
 * or the table has no rows. The static cursor currentBlock names the next row to fill and returns
 * to zero when the last index arrives.
 */
using System;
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
    public class DecimalDataResponse : SensorCommand
    {
        /// <summary>
        /// Shared across instances: each row holds one reading's four bytes, and currentBlock picks
        /// the row the next reading fills.
        /// </summary>
        private static int[][] blocks;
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
            blockCount = BlockCountResponse.BlockCount;
            blocks = new int[blockCount][];

            for (int i = 0; i < blockCount; i++)
            {
                blocks[i] = new int[4];
            }

            currentBlock = 0;
        }

        public DecimalDataResponse(Sensor pid, int value, int index) : base(pid, value)
        {
            label = StringTable.GetString(15686);

            // Rebuilds the table and rewinds the cursor whenever the reported count has changed
            // since the last sizing.
            if (blocks == null || blockCount != BlockCountResponse.BlockCount)
            {
                SizeBlocks();
            }

            // Splits value high byte first, e.g. 0x12345678 gives 0x12, 0x34, 0x56 and 0x78.
            this.byte1 = (value >> 24) & 0xff;
            this.byte2 = (value & 0x00ff0000) >> 16;
            this.byte3 = (value & 0x0000ff00) >> 8;
            this.byte4 = value & 0x000000ff;

            // Index is 1-based: with currentBlock 0, index 1 fills row 0, an index one further
            // ahead also fills the current row, and any other index leaves Text empty.
            if (index == currentBlock + 1)
            {
                StoreBytes(0);
                this.text = FormatBlock(blocks[currentBlock]);
                currentBlock++;
            }
            else if (index == currentBlock + 2)
            {
                StoreBytes(0);
                this.text = FormatBlock(blocks[currentBlock]);
                currentBlock++;
            }

            // With blockCount 3, index 3 rewinds the cursor so the next sequence starts at row 0.
            if (index == blockCount)
                currentBlock = 0;
        }

        private void StoreBytes(int start)
        {
            int[] block = blocks[currentBlock];
            block[start] = (char)this.byte1;
            block[start + 1] = (char)this.byte2;
            block[start + 2] = (char)this.byte3;
            block[start + 3] = (char)this.byte4;
        }

        private static string FormatBlock(int[] block)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < block.Length; i++)
            {
                // Every entry uses the same string-table format, and the joined text is
                // uppercased.
                sb.Append(block[i].ToString(StringTable.GetString(15269)));
            }

            return sb.ToString().ToUpper();
        }
    }
}
