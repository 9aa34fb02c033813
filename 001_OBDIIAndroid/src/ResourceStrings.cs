// Four files of the library call the string table ResourceStrings.GetString(k): the same table as StringTable.GetString(k)
global using ResourceStrings = StringTable;
