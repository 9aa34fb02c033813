/*
 * Builds a table that maps message numbers to display text, filling it once in the constructor and
 * handing it out through Messages. The text for each number comes from StringTable.GetString,
 * except for five numbers that map to an empty string. Keys run from 1 to 162, each added exactly
 * once, spread over groups in no particular order. SortedList keeps them in ascending key order
 * whatever the order of the Add calls. Adding a key twice would make SortedList.Add throw
 * ArgumentException and abort construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace com.cynotec.OBDIIAndroid
{
    public class ObdMessageTable
    {
        /// <summary>
        /// Returns the table itself, not a copy, so entries a caller adds or removes are seen by
        /// every other holder of this instance. Looking up an absent key gives null from the
        /// SortedList indexer, while the five empty entries give an empty string.
        /// </summary>
        public SortedList Messages { get { return messages; } }

        /// <summary>
        /// Filled only in the constructor; no member of this class changes it afterwards.
        /// </summary>
        private SortedList messages;

        /// <summary>
        /// GetString is called once per non-empty entry, 157 times for every new instance, so each
        /// ObdMessageTable built repeats all of these lookups.
        /// </summary>
        public ObdMessageTable()
        {
            // A non-generic SortedList boxes every int key, so lookups must pass an int; a value
            // of another numeric type is not treated as the same key.
            messages = new SortedList();
            // Keys 141 to 162 go first into the empty list, and they stay at its end as every
            // later key is lower.
            messages.Add(141, StringTable.GetString(31469));
            messages.Add(142, StringTable.GetString(31374));
            messages.Add(143, StringTable.GetString(31407));
            messages.Add(144, StringTable.GetString(31305));
            messages.Add(145, StringTable.GetString(31328));
            messages.Add(146, StringTable.GetString(31263));
            messages.Add(147, StringTable.GetString(31693));
            messages.Add(148, StringTable.GetString(31611));
            messages.Add(149, StringTable.GetString(31550));
            // Keys 149, 150 and 151 all use string 31550, so these three messages share one text.
            messages.Add(150, StringTable.GetString(31550));
            messages.Add(151, StringTable.GetString(31550));
            messages.Add(152, StringTable.GetString(29903));
            messages.Add(153, StringTable.GetString(29928));
            messages.Add(154, StringTable.GetString(29829));
            messages.Add(155, StringTable.GetString(31726));
            messages.Add(156, StringTable.GetString(31629));
            messages.Add(157, StringTable.GetString(31636));
            messages.Add(158, StringTable.GetString(31653));
            messages.Add(159, StringTable.GetString(31562));
            // An empty string, not null, so this key is present and Messages[160] returns an empty
            // string; code that tests for null to spot unknown numbers still treats it as known.
            messages.Add(160, String.Empty);
            messages.Add(161, StringTable.GetString(31569));
            messages.Add(162, StringTable.GetString(28148));

            // Each block inserts below the highest key present, so SortedList shifts existing
            // entries up to keep its arrays ordered; for example keys 99 to 112 land in front of
            // the 22 entries from 141 to 162.
            messages.Add(99, StringTable.GetString(491));
            messages.Add(100, StringTable.GetString(392));
            messages.Add(101, StringTable.GetString(32535));
            messages.Add(102, StringTable.GetString(32570));
            // Key 103 shares string 379 with key 5.
            messages.Add(103, StringTable.GetString(379));
            messages.Add(104, StringTable.GetString(30919));
            messages.Add(105, StringTable.GetString(30953));
            messages.Add(106, StringTable.GetString(29863));
            messages.Add(107, StringTable.GetString(29814));
            messages.Add(108, StringTable.GetString(29712));
            messages.Add(109, StringTable.GetString(30191));
            messages.Add(110, StringTable.GetString(30192));
            messages.Add(111, StringTable.GetString(30126));
            messages.Add(112, StringTable.GetString(30025));

            messages.Add(71, StringTable.GetString(2268));
            messages.Add(72, StringTable.GetString(2273));
            messages.Add(73, StringTable.GetString(2178));
            messages.Add(74, StringTable.GetString(2215));
            messages.Add(75, StringTable.GetString(2120));
            messages.Add(76, StringTable.GetString(2157));
            messages.Add(77, StringTable.GetString(30861));

            // Key 64 is the second empty entry; the others are 32, 96, 128 and 160.
            messages.Add(64, String.Empty);
            messages.Add(65, StringTable.GetString(31153));
            messages.Add(66, StringTable.GetString(31087));
            messages.Add(67, StringTable.GetString(31094));
            messages.Add(68, StringTable.GetString(30978));
            messages.Add(69, StringTable.GetString(31039));
            messages.Add(70, StringTable.GetString(31426));

            messages.Add(8, StringTable.GetString(30769));
            messages.Add(9, StringTable.GetString(31189));
            messages.Add(10, StringTable.GetString(31224));
            messages.Add(11, StringTable.GetString(6128));
            messages.Add(12, StringTable.GetString(6049));
            messages.Add(13, StringTable.GetString(31111));
            messages.Add(14, StringTable.GetString(31129));

            messages.Add(15, StringTable.GetString(286));
            messages.Add(16, StringTable.GetString(30883));
            messages.Add(17, StringTable.GetString(30815));
            messages.Add(18, StringTable.GetString(4249));
            messages.Add(19, StringTable.GetString(30818));
            messages.Add(20, StringTable.GetString(30729));
            messages.Add(21, StringTable.GetString(30765));

            messages.Add(22, StringTable.GetString(32305));
            messages.Add(23, StringTable.GetString(32725));
            messages.Add(24, StringTable.GetString(32761));
            messages.Add(25, StringTable.GetString(32669));
            messages.Add(26, StringTable.GetString(32673));
            messages.Add(27, StringTable.GetString(32581));
            messages.Add(28, StringTable.GetString(32617));

            // Key 29 reuses string 30818 from key 19, and key 35 below reuses 31224 from key 10.
            messages.Add(29, StringTable.GetString(30818));
            messages.Add(30, StringTable.GetString(30032));
            messages.Add(31, StringTable.GetString(30075));
            messages.Add(32, String.Empty);
            messages.Add(33, StringTable.GetString(29955));
            messages.Add(34, StringTable.GetString(30009));
            messages.Add(35, StringTable.GetString(31224));

            messages.Add(36, StringTable.GetString(30311));
            messages.Add(37, StringTable.GetString(30213));
            messages.Add(38, StringTable.GetString(30243));
            messages.Add(39, StringTable.GetString(30657));
            messages.Add(40, StringTable.GetString(30719));
            messages.Add(41, StringTable.GetString(30621));
            messages.Add(42, StringTable.GetString(30651));
            messages.Add(43, StringTable.GetString(29043));

            messages.Add(44, StringTable.GetString(3831));
            messages.Add(45, StringTable.GetString(3721));
            messages.Add(46, StringTable.GetString(3743));
            messages.Add(47, StringTable.GetString(28945));
            messages.Add(48, StringTable.GetString(28990));
            messages.Add(49, StringTable.GetString(29412));
            messages.Add(50, StringTable.GetString(29340));

            messages.Add(51, StringTable.GetString(29344));
            // Keys 52 to 58 repeat, in the same order, the seven string numbers of keys 36 to 42,
            // and key 59 repeats key 43.
            messages.Add(52, StringTable.GetString(30311));
            messages.Add(53, StringTable.GetString(30213));
            messages.Add(54, StringTable.GetString(30243));
            messages.Add(55, StringTable.GetString(30657));
            messages.Add(56, StringTable.GetString(30719));
            messages.Add(57, StringTable.GetString(30621));
            messages.Add(58, StringTable.GetString(30651));

            messages.Add(59, StringTable.GetString(29043));
            messages.Add(60, StringTable.GetString(29552));
            messages.Add(61, StringTable.GetString(29482));
            messages.Add(62, StringTable.GetString(27844));
            messages.Add(63, StringTable.GetString(27902));

            messages.Add(78, StringTable.GetString(29260));
            messages.Add(79, StringTable.GetString(29280));
            messages.Add(80, StringTable.GetString(2759));
            messages.Add(81, StringTable.GetString(29226));
            messages.Add(82, StringTable.GetString(1763));
            messages.Add(83, StringTable.GetString(29656));
            messages.Add(84, StringTable.GetString(29340));

            messages.Add(85, StringTable.GetString(27800));
            messages.Add(86, StringTable.GetString(27718));
            messages.Add(87, StringTable.GetString(27767));

            messages.Add(88, StringTable.GetString(27685));

            messages.Add(89, StringTable.GetString(28114));

            messages.Add(90, StringTable.GetString(1956));
            messages.Add(91, StringTable.GetString(1856));

            messages.Add(92, StringTable.GetString(29073));
            messages.Add(93, StringTable.GetString(1816));
            // Key 94 reuses string 31636 from key 157, and key 140 below reuses 31629 from key
            // 156.
            messages.Add(94, StringTable.GetString(31636));
            messages.Add(95, StringTable.GetString(127));
            messages.Add(96, String.Empty);
            messages.Add(97, StringTable.GetString(29112));
            messages.Add(98, StringTable.GetString(29008));
            // Key 127 is added with 128 to 140 here, though 120 to 126 come after it; the final
            // order is still ascending.
            messages.Add(127, StringTable.GetString(29685));
            messages.Add(128, String.Empty);
            messages.Add(129, StringTable.GetString(29573));
            messages.Add(130, StringTable.GetString(29602));
            messages.Add(131, StringTable.GetString(969));
            messages.Add(132, StringTable.GetString(29504));
            messages.Add(133, StringTable.GetString(29541));
            messages.Add(134, StringTable.GetString(30447));
            // Key 135 reuses string 6128 from key 11.
            messages.Add(135, StringTable.GetString(6128));
            messages.Add(136, StringTable.GetString(30350));
            messages.Add(137, StringTable.GetString(30381));
            messages.Add(138, StringTable.GetString(30280));
            messages.Add(139, StringTable.GetString(797));
            messages.Add(140, StringTable.GetString(31629));

            // Keys 120 and 121 get the same texts as 152 and 153.
            messages.Add(120, StringTable.GetString(29903));
            messages.Add(121, StringTable.GetString(29928));
            messages.Add(122, StringTable.GetString(30553));
            messages.Add(123, StringTable.GetString(30576));
            messages.Add(124, StringTable.GetString(30507));
            messages.Add(125, StringTable.GetString(28895));
            messages.Add(126, StringTable.GetString(28899));

            messages.Add(113, StringTable.GetString(28806));
            messages.Add(114, StringTable.GetString(28835));
            messages.Add(115, StringTable.GetString(28849));
            messages.Add(116, StringTable.GetString(28766));
            messages.Add(117, StringTable.GetString(28783));
            messages.Add(118, StringTable.GetString(28786));
            messages.Add(119, StringTable.GetString(620));

            // Keys 1 to 7 are added last but end up first; each of these seven inserts shifts all
            // 155 entries already present. After this block the list holds 162 entries, 157 of
            // them from GetString.
            messages.Add(1, StringTable.GetString(28697));
            messages.Add(2, StringTable.GetString(5541));
            messages.Add(3, StringTable.GetString(28727));
            messages.Add(4, StringTable.GetString(29148));
            messages.Add(5, StringTable.GetString(379));
            messages.Add(6, StringTable.GetString(29158));
            messages.Add(7, StringTable.GetString(29066));
        }
    }
}
