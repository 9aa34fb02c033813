/*
 * Builds a fixed in-memory table of PidDefinition2 entries and serves them either by list position
 * or by Id. The file also defines ServiceInfo, a small record type. PidCollection's constructor
 * runs LoadDefinitions, which creates one PidDefinition2 per entry, fills its name and unit keys
 * from StringTable lookups along with its numeric range fields, and appends it through Add, so the
 * table is complete when construction returns. Callers read entries positionally through the int
 * indexer, or by Id through the byte indexer, which scans the list with FindIndexById and reuses
 * the int indexer's null-on-miss rule. The other members pass straight through to the
 * CollectionBase list, so any edit after construction can change positions but never the Ids that
 * lookups rely on.
 */
namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// Typed wrapper over CollectionBase that holds PidDefinition2 items. CollectionBase's default
    /// validation refuses null items on Add, InsertAt and the int indexer's setter with an
    /// ArgumentNullException, so typed callers can only store real objects.
    /// </summary>
    public class PidCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Each instance runs the whole table build, so two collections hold separate
        /// PidDefinition2 objects and changing an entry in one leaves the other untouched.
        /// Construction also makes one StringTable lookup per name and unit assigned, and any
        /// exception from those calls propagates out of the constructor.
        /// </summary>
        public PidCollection()
        {
            LoadDefinitions();
        }
        /// <summary>
        /// Appends 90 entries in ascending Id order: Ids 1 to 57, then 129 to 135, 138 to 146, 150
        /// to 153, 156, 157, 168, 169, 173 to 177 and 251 to 254. Position and Id line up only for
        /// the first 57 entries, so position 57 holds Id 129 and collection[n] is not in general
        /// the entry with Id n. Every Id here is unique, which matters because FindIndexById
        /// returns the first match and would never reach a later duplicate.
        /// </summary>
        private void LoadDefinitions()
        {
            // The one variable pid is pointed at a fresh PidDefinition2 before each block, because
            // Add stores the reference. Refilling the same object would leave several list slots
            // sharing one set of values. Fields a block does not assign, such as ImperialUnit,
            // Scale, Offset and MaxValue here, keep whatever PidDefinition2 gives them by default.
            var pid = new PidDefinition2();
            pid.Id = 1;
            pid.Name = StringTable.GetString(28487);
            // In unsigned-range blocks like this one, PrimaryValue is 0 and SecondaryValue equals
            // MinValue times 65535. For example, Id 1 gives 1.0 × 65535 = 65535, Id 2 gives 0.1 ×
            // 65535 = 6553.5, and Id 3 gives 0.01 × 65535 = 655.35.
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 2;
            // Ids 1 to 6 share the same Name and MetricUnit keys and differ only in MinValue and
            // the matching upper bound, so a Name does not single out an entry; only Id does.
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 6553.5;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 3;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 4;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65.535;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 5;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.0000305;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = 0.0;
            // 1.999 is 0.0000305 × 65535 (about 1.9988) rounded to three decimals, so this bound
            // is rounded rather than exact; Id 6 does the same with 0.000305 × 65535 shown as
            // 19.99.
            pid.SecondaryValue = 1.999;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 6;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.000305;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 19.99;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 7;
            // Id 7 reuses the Name key of Ids 33 to 35 but carries its own unit key, MinValue 0.25
            // and a SecondaryValue of 16384, just above 0.25 × 65535 = 16383.75.
            pid.Name = StringTable.GetString(28180);
            pid.MinValue = 0.25;
            pid.MetricUnit = StringTable.GetString(6068);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 16384.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 8;
            pid.Name = StringTable.GetString(28577);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(5985);
            // Id 8 is the first entry with an ImperialUnit. All 24 entries that set ImperialUnit
            // also set Scale, and no entry sets Scale without it, so the two are always assigned
            // as a pair in this table.
            pid.ImperialUnit = StringTable.GetString(6010);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            pid.Scale = 0.62137;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 9;
            pid.Name = StringTable.GetString(28577);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(5985);
            pid.ImperialUnit = StringTable.GetString(6010);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            pid.Scale = 0.62137;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 10;
            // Ids 10 to 12 share one Name key; Id 10 has its own unit key with 0.122 × 65535 ≈
            // 7995, while Ids 11 and 12 share a unit key and give 65.535 and 655.35.
            pid.Name = StringTable.GetString(28318);
            pid.MinValue = 0.122;
            pid.MetricUnit = StringTable.GetString(28669);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 7995.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 11;
            pid.Name = StringTable.GetString(28318);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(32265);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65.535;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 12;
            pid.Name = StringTable.GetString(28318);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(32265);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 13;
            pid.Name = StringTable.GetString(28310);
            // 0.00390625 is 1/256, and 255.996 is 1/256 × 65535 = 255.99609375 shortened, the same
            // unsigned relation with an exact binary fraction as MinValue.
            pid.MinValue = 0.00390625;
            pid.MetricUnit = StringTable.GetString(28334);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 255.996;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 14;
            pid.Name = StringTable.GetString(28310);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(12164);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65.535;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 15;
            pid.Name = StringTable.GetString(28310);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(12164);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 16;
            // Name key 28580 recurs in Ids 16, 17, 18, 52, 53 and 143 to 145 with different
            // MetricUnit keys, so for these entries the unit key and MinValue are what tell them
            // apart besides Id.
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28599);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 17;
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 100.0;
            pid.MetricUnit = StringTable.GetString(26787);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 6553.5;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 18;
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(26787);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 19;
            pid.Name = StringTable.GetString(26809);
            pid.MinValue = 1.0;
            // Ids 19 to 21 share one Name key, MinValue 1.0 and the range 0 to 65535, and differ
            // only in their MetricUnit key.
            pid.MetricUnit = StringTable.GetString(26812);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 20;
            pid.Name = StringTable.GetString(26809);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(26700);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 21;
            pid.Name = StringTable.GetString(26809);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(26696);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 22;
            pid.Name = StringTable.GetString(28198);
            pid.MinValue = 0.1;
            pid.MaxValue = -40.0;
            pid.MetricUnit = StringTable.GetString(28218);
            pid.ImperialUnit = StringTable.GetString(28214);
            // Id 22 is the one unsigned-style entry whose range starts below zero: PrimaryValue
            // −40 with SecondaryValue 6513.5, which is 0.1 × 65535 = 6553.5 moved down by the same
            // 40.
            pid.PrimaryValue = -40.0;
            pid.SecondaryValue = 6513.5;
            // Ids 22, 150 and 151 are the only entries that set Offset, each giving 32.0 next to a
            // Scale of 1.8; every other entry with an ImperialUnit carries Scale alone.
            pid.Scale = 1.8;
            pid.Offset = 32.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 23;
            pid.Name = StringTable.GetString(28250);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.ImperialUnit = StringTable.GetString(6127);
            pid.PrimaryValue = 0.0;
            // Ids 23 to 27 all pair MetricUnit key 6123 with ImperialUnit key 6127 and Scale
            // 0.1450377, and differ in Name key and MinValue.
            pid.SecondaryValue = 655.35;
            pid.Scale = 0.1450377;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 24;
            pid.Name = StringTable.GetString(28333);
            pid.MinValue = 0.0117;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.ImperialUnit = StringTable.GetString(6127);
            pid.PrimaryValue = 0.0;
            // 766.76 is 0.0117 × 65535 = 766.7595 rounded to two decimals.
            pid.SecondaryValue = 766.76;
            pid.Scale = 0.1450377;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 25;
            pid.Name = StringTable.GetString(28341);
            pid.MinValue = 0.079;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.ImperialUnit = StringTable.GetString(6127);
            pid.PrimaryValue = 0.0;
            // 5177.27 is 0.079 × 65535 = 5177.265 rounded.
            pid.SecondaryValue = 5177.27;
            pid.Scale = 0.1450377;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 26;
            pid.Name = StringTable.GetString(28250);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.ImperialUnit = StringTable.GetString(6127);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            pid.Scale = 0.1450377;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 27;
            pid.Name = StringTable.GetString(28416);
            pid.MinValue = 10.0;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.ImperialUnit = StringTable.GetString(6127);
            pid.PrimaryValue = 0.0;
            // 655350 is 10 × 65535, the widest unsigned range in the table.
            pid.SecondaryValue = 655350.0;
            pid.Scale = 0.1450377;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 28;
            pid.Name = StringTable.GetString(28402);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28407);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 29;
            pid.Name = StringTable.GetString(28402);
            pid.MinValue = 0.5;
            pid.MetricUnit = StringTable.GetString(28407);
            pid.PrimaryValue = 0.0;
            // 32767.5 is 0.5 × 65535, for the same Name and unit keys that Id 28 covers in steps
            // of 0.01.
            pid.SecondaryValue = 32767.5;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 30;
            pid.Name = StringTable.GetString(28267);
            pid.MinValue = 0.0000305;
            pid.MetricUnit = StringTable.GetString(28273);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 1.999;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 31;
            pid.Name = StringTable.GetString(28171);
            pid.MinValue = 0.05;
            pid.MetricUnit = StringTable.GetString(28273);
            pid.PrimaryValue = 0.0;
            // 3276.75 is 0.05 × 65535.
            pid.SecondaryValue = 3276.75;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 32;
            pid.Name = StringTable.GetString(28186);
            pid.MinValue = 0.0039062;
            pid.MetricUnit = StringTable.GetString(28273);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 255.993;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 33;
            pid.Name = StringTable.GetString(28180);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28202);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65.535;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 34;
            pid.Name = StringTable.GetString(28180);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(32263);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 35;
            pid.Name = StringTable.GetString(28180);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28473);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 36;
            pid.Name = StringTable.GetString(28469);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(26828);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 37;
            pid.Name = StringTable.GetString(26823);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(3458);
            pid.ImperialUnit = StringTable.GetString(3464);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            pid.Scale = 0.62137;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 38;
            pid.Name = StringTable.GetString(28365);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(28378);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 6.5535;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 39;
            pid.Name = StringTable.GetString(28375);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28393);
            pid.ImperialUnit = StringTable.GetString(28389);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            // Ids 39 and 40 share Name, unit keys and Scale 0.0022046 and differ only in MinValue
            // and the range it produces, 655.35 against 65535.
            pid.Scale = 0.0022046;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 40;
            pid.Name = StringTable.GetString(28375);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28393);
            pid.ImperialUnit = StringTable.GetString(28389);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            pid.Scale = 0.0022046;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 41;
            pid.Name = StringTable.GetString(28505);
            pid.MinValue = 0.25;
            pid.MetricUnit = StringTable.GetString(26844);
            pid.ImperialUnit = StringTable.GetString(26838);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 16.384;
            pid.Scale = 4.015;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 42;
            pid.Name = StringTable.GetString(28375);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(26862);
            pid.ImperialUnit = StringTable.GetString(26859);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65.535;
            pid.Scale = 2.205;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 43;
            pid.Name = StringTable.GetString(26853);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(26874);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 44;
            pid.Name = StringTable.GetString(26773);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(26867);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 45;
            pid.Name = StringTable.GetString(28639);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28655);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 46;
            pid.Name = StringTable.GetString(26758);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(26781);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 1.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 47;
            pid.Name = StringTable.GetString(28645);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(5698);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 48;
            pid.Name = StringTable.GetString(28645);
            pid.MinValue = 0.001526;
            pid.MetricUnit = StringTable.GetString(5698);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 100.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 49;
            pid.Name = StringTable.GetString(28664);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(28659);
            pid.PrimaryValue = 0.0;
            // 65.535 is 0.001 × 65535.
            pid.SecondaryValue = 65.535;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 50;
            pid.Name = StringTable.GetString(28554);
            pid.MinValue = 0.0000305;
            pid.MetricUnit = StringTable.GetString(28549);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 1.999;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 51;
            pid.Name = StringTable.GetString(28574);
            pid.MinValue = 0.00024414;
            pid.MetricUnit = StringTable.GetString(28273);
            pid.PrimaryValue = 0.0;
            // 15.99976 is 0.00024414 × 65535 rounded to five decimals.
            pid.SecondaryValue = 15.99976;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 52;
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28603);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 53;
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 10.0;
            pid.MetricUnit = StringTable.GetString(28599);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 54;
            // Ids 54 to 56 share Name, both unit keys and Scale 0.00221; their MinValue steps
            // through 0.01, 0.1 and 1.0, giving upper bounds of 655.35, 6553.5 and 65535.
            pid.Name = StringTable.GetString(28594);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28493);
            pid.ImperialUnit = StringTable.GetString(28491);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 655.35;
            pid.Scale = 0.00221;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 55;
            pid.Name = StringTable.GetString(28594);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(28493);
            pid.ImperialUnit = StringTable.GetString(28491);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 6553.5;
            pid.Scale = 0.00221;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 56;
            pid.Name = StringTable.GetString(28594);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28493);
            pid.ImperialUnit = StringTable.GetString(28491);
            pid.PrimaryValue = 0.0;
            pid.SecondaryValue = 65535.0;
            pid.Scale = 0.00221;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 57;
            pid.Name = StringTable.GetString(28645);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(5698);
            // Id 57 closes the 1 to 57 run and is its first entry with a range symmetric about
            // zero, −327.68 to 327.68; the next block jumps to Id 129, which is where positions
            // and Ids stop matching.
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.68;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 129;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28509);
            // From Id 129 on, the blocks use signed ranges. Ids 129 to 134 reuse the Name and
            // MetricUnit keys of Ids 1 to 6. In blocks such as Id 130, PrimaryValue is MinValue ×
            // −32768 and SecondaryValue is MinValue × 32767, so 0.1 gives −3276.8 and 3276.7, and
            // 0.01 (Id 131) gives −327.68 and 327.67.
            pid.PrimaryValue = -32768.0;
            pid.SecondaryValue = 32768.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 130;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = -3276.8;
            pid.SecondaryValue = 3276.7;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 131;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.67;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 132;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = -32.768;
            pid.SecondaryValue = 32.767;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 133;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.0000305;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = -0.999;
            pid.SecondaryValue = 0.999;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 134;
            pid.Name = StringTable.GetString(28487);
            pid.MinValue = 0.000305;
            pid.MetricUnit = StringTable.GetString(28509);
            pid.PrimaryValue = -9.994;
            pid.SecondaryValue = 9.994;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 135;
            pid.Name = StringTable.GetString(28456);
            pid.MetricUnit = StringTable.GetString(988);
            pid.MinValue = 1.0;
            pid.PrimaryValue = -32768.0;
            pid.SecondaryValue = 32767.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 138;
            pid.Name = StringTable.GetString(28318);
            pid.MinValue = 0.122;
            pid.MetricUnit = StringTable.GetString(32265);
            pid.PrimaryValue = -3.9977;
            pid.SecondaryValue = 3.9976;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 139;
            pid.Name = StringTable.GetString(28318);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(32265);
            pid.PrimaryValue = -32.768;
            pid.SecondaryValue = 32.767;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 140;
            pid.Name = StringTable.GetString(28318);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(32265);
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.67;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 141;
            pid.Name = StringTable.GetString(28310);
            pid.MinValue = 0.00390625;
            pid.MetricUnit = StringTable.GetString(28334);
            // −128 and 127.996 are 1/256 × −32768 and 1/256 × 32767 = 127.99609375, the signed
            // counterpart of Id 13, which uses the same Name and unit keys.
            pid.PrimaryValue = -128.0;
            pid.SecondaryValue = 127.996;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 142;
            pid.Name = StringTable.GetString(28310);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(12164);
            pid.PrimaryValue = -32.768;
            pid.SecondaryValue = 32.767;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 143;
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28536);
            pid.PrimaryValue = -32768.0;
            pid.SecondaryValue = 32767.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 144;
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28530);
            pid.PrimaryValue = -32768.0;
            pid.SecondaryValue = 32767.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 145;
            pid.Name = StringTable.GetString(28580);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(28530);
            pid.PrimaryValue = -3276.8;
            pid.SecondaryValue = 3276.7;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 146;
            pid.Name = StringTable.GetString(28430);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(397);
            pid.ImperialUnit = StringTable.GetString(28425);
            // Id 146 is the only entry with Scale 0.737562; its range −3276.8 to 3276.7 follows
            // the signed relation for MinValue 0.1.
            pid.Scale = 0.737562;
            pid.PrimaryValue = -3276.8;
            pid.SecondaryValue = 3276.7;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 150;
            pid.Name = StringTable.GetString(28198);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(28218);
            // Ids 150 and 151 reuse Id 22's MetricUnit and ImperialUnit keys with the same Scale
            // and Offset, but carry signed ranges of −3276.8 to 3276.7 and −327.68 to 327.67.
            pid.ImperialUnit = StringTable.GetString(28214);
            pid.PrimaryValue = -3276.8;
            pid.SecondaryValue = 3276.7;
            pid.Scale = 1.8;
            pid.Offset = 32.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 151;
            pid.Name = StringTable.GetString(28210);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28218);
            pid.ImperialUnit = StringTable.GetString(28214);
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.67;
            pid.Scale = 1.8;
            pid.Offset = 32.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 152;
            pid.Name = StringTable.GetString(28639);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28655);
            pid.PrimaryValue = -32768.0;
            pid.SecondaryValue = 32767.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 153;
            pid.Name = StringTable.GetString(28414);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.ImperialUnit = StringTable.GetString(1960);
            pid.PrimaryValue = -3276.8;
            pid.SecondaryValue = 3276.7;
            pid.Scale = 0.1450377;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 156;
            pid.Name = StringTable.GetString(28402);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28407);
            // Id 156 is the signed counterpart of Id 28, with the same Name key, unit key and
            // MinValue 0.01.
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.67;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 157;
            pid.Name = StringTable.GetString(28402);
            pid.MinValue = 0.5;
            pid.MetricUnit = StringTable.GetString(28407);
            pid.PrimaryValue = -16384.0;
            // −16384 and 16383.5 are 0.5 × −32768 and 0.5 × 32767.
            pid.SecondaryValue = 16383.5;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 168;
            pid.Name = StringTable.GetString(28375);
            pid.MinValue = 1.0;
            pid.MetricUnit = StringTable.GetString(28300);
            // Id 168 shares its Name key and Scale 0.0022046 with Ids 39 and 40 but uses different
            // MetricUnit and ImperialUnit keys.
            pid.ImperialUnit = StringTable.GetString(28294);
            pid.PrimaryValue = -32768.0;
            pid.SecondaryValue = 32767.0;
            pid.Scale = 0.0022046;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 169;
            pid.Name = StringTable.GetString(28505);
            pid.MinValue = 0.25;
            pid.MetricUnit = StringTable.GetString(28519);
            pid.ImperialUnit = StringTable.GetString(28542);
            pid.PrimaryValue = -8192.0;
            // −8192 and 8191.75 are 0.25 × −32768 and 0.25 × 32767. Id 254 repeats this range,
            // Scale 0.0040146309 and ImperialUnit key 28542 under a different Name key and
            // MetricUnit key.
            pid.SecondaryValue = 8191.75;
            pid.Scale = 0.0040146309;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 173;
            pid.Name = StringTable.GetString(28639);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(28655);
            // Ids 173, 174 and 152 share one Name key and unit key, and their MinValue of 0.01,
            // 0.1 and 1.0 sets the signed bounds ±327.68, ±3276.8 and ±32768.
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.67;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 174;
            pid.Name = StringTable.GetString(28639);
            pid.MinValue = 0.1;
            pid.MetricUnit = StringTable.GetString(28655);
            pid.PrimaryValue = -3276.8;
            pid.SecondaryValue = 3276.7;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 175;
            pid.Name = StringTable.GetString(28645);
            pid.MinValue = 0.01;
            pid.MetricUnit = StringTable.GetString(5698);
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.67;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 176;
            pid.Name = StringTable.GetString(28645);
            pid.MinValue = 0.003052;
            pid.MetricUnit = StringTable.GetString(5698);
            pid.PrimaryValue = -100.01;
            pid.SecondaryValue = 100.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 177;
            pid.Name = StringTable.GetString(28365);
            pid.MinValue = 2.0;
            pid.MetricUnit = StringTable.GetString(28669);
            pid.PrimaryValue = -65536.0;
            // −65536 and 65534 are 2.0 × −32768 and 2.0 × 32767, the only entry with a MinValue
            // above 1 in the signed blocks other than Id 251.
            pid.SecondaryValue = 65534.0;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 251;
            pid.Name = StringTable.GetString(28414);
            pid.MinValue = 10.0;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.ImperialUnit = StringTable.GetString(1960);
            pid.PrimaryValue = -327680.0;
            pid.SecondaryValue = 32767.0;
            pid.Scale = 0.1450377;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 252;
            pid.Name = StringTable.GetString(28414);
            pid.MinValue = 0.01;
            // Ids 252 and 253 share Name key 28414 and MetricUnit key 6123 with Id 251, but set no
            // ImperialUnit or Scale.
            pid.MetricUnit = StringTable.GetString(6123);
            pid.PrimaryValue = -327.68;
            pid.SecondaryValue = 327.67;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 253;
            pid.Name = StringTable.GetString(28414);
            pid.MinValue = 0.001;
            pid.MetricUnit = StringTable.GetString(6123);
            pid.PrimaryValue = -32.768;
            pid.SecondaryValue = 32.767;
            Add(pid);
            pid = new PidDefinition2();
            pid.Id = 254;
            pid.Name = StringTable.GetString(28414);
            pid.MinValue = 0.25;
            pid.MetricUnit = StringTable.GetString(4038);
            pid.ImperialUnit = StringTable.GetString(28542);
            pid.PrimaryValue = -8192.0;
            pid.SecondaryValue = 8191.75;
            pid.Scale = 0.0040146309;
            Add(pid);
        }
        /// <summary>
        /// C# requires every indexer in a type to carry the same IndexerName, so both overloads
        /// here use Item.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Item")]
        public PidDefinition2 this[int index]
        {
            get
            {
                // On an empty list Count − 1 is −1, so every index fails this check and the getter
                // returns null.
                if (index >= 0 && index <= base.List.Count - 1) return (PidDefinition2)base.List[index];
                return null;
            }
            set
            {
                // Unlike the getter, the setter has no range check. CollectionBase throws
                // ArgumentOutOfRangeException for an index outside 0 to Count − 1, and
                // ArgumentNullException for a null value.
                base.List[index] = value;
            }
        }
        [System.Runtime.CompilerServices.IndexerName("Item")]
        public PidDefinition2 this[byte unitScalingID]
        {
            get
            {
                // A missing Id makes FindIndexById return −1, which the int getter maps to null,
                // so an unknown Id such as 58 yields null rather than throwing.
                return this[FindIndexById(unitScalingID)];
            }
        }
        /// <summary>
        /// Returns the position the item was stored at, which equals Count before the call.
        /// Duplicates are accepted, but null is refused by CollectionBase validation.
        /// </summary>
        public int Add(PidDefinition2 item)
        {
            return base.List.Add(item);
        }
        /// <summary>
        /// Matches with the item's Equals and returns the first position or −1. It looks for an
        /// entry object, not an Id; the byte indexer does Id lookups.
        /// </summary>
        public int IndexOf(PidDefinition2 item)
        {
            return base.List.IndexOf(item);
        }
        /// <summary>
        /// Accepts indexes 0 to Count, where Count appends. Inserting shifts every later entry up
        /// one position without changing any Id. An index outside that range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InsertAt(int index, PidDefinition2 item)
        {
            base.List.Insert(index, item);
        }
        public void Remove(PidDefinition2 item)
        {
            // Removes only the first matching item and shifts later entries down one position.
            // CollectionBase throws ArgumentException when the item is not in the list.
            base.List.Remove(item);
        }
        public bool Contains(PidDefinition2 item)
        {
            // Uses the same Equals-based match as IndexOf, returning true exactly when IndexOf
            // would give a position of 0 or more.
            return base.List.Contains(item);
        }
        /// <summary>
        /// Linear scan from position 0, so the first entry with a matching Id wins and the cost
        /// grows with the list length. It returns −1 when nothing matches, which the byte indexer
        /// passes to the int indexer. Because the parameter is a byte, Ids above 255 can never be
        /// found this way.
        /// </summary>
        private int FindIndexById(byte id)
        {
            for (int i = 0; i < base.List.Count; i++)
            {
                if (((PidDefinition2)base.List[i]).Id == id)
                {
                    return i;
                }
            }
            return -1;
        }
    }
    /// <summary>
    /// Plain record of a byte Code plus three strings, with no connection to PidCollection in this
    /// file. The properties store and return values without any checks.
    /// </summary>
    public class ServiceInfo
    {
        private byte code;
        private string title;
        private string description;
        private string unit;
        public byte Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }
        /// <summary>
        /// Leaves every field at its default, so Code is 0 and Title, Description and Unit are null
        /// until a caller assigns them through the setters.
        /// </summary>
        public ServiceInfo()
        {
        }
    }
}
