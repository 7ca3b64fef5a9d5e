/*
 * Checks DBUtils' preferred-size lookups against a small DataSet XML database. The database is
 * written to a temporary file that ASCONTROLS_DATABASE points to, and each test sets its own user
 * and machine registry settings. The constructor builds the tables, writes them and resets
 * DBUtils' cache. Dispose removes the registry keys and the file. xUnit builds a new instance for
 * each test, so each test starts from fresh data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ASControls.Tests
{
  /// <summary>
  /// The preferred-sizes lookups through the host's stand-in, on a database file and settings that
  /// each test writes and removes. Profiles 3 and 7 are the user's, 9 stands after a gap in the
  /// user's list, and region 1 holds profiles 3 and 8. Weld category 2 has types 20 and 21,
  /// profile category 1 has types 1 and 2.
  /// </summary>
  public class DBUtilsTests : IDisposable
  {
    private readonly string _database = Path.GetTempFileName();

    public DBUtilsTests()
    {
      var dataSet = new DataSet("Database");
      AddTable(dataSet, "PreferredSizesProfiles", new[] { "ProfileID", "RegionKey", "Status", "PlanNumber" },
        new object[] { 3, 1, "Released", "1" }, new object[] { 8, 1, "Released", "2" }, new object[] { 7, 2, "Released", "3" });
      AddTable(dataSet, "PreferredSizesCategoryAssignment", new[] { "CategoryID", "TypeID" },
        new object[] { 1, 1 }, new object[] { 2, 20 }, new object[] { 1, 2 }, new object[] { 2, 21 }, new object[] { 9, 22 });
      AddTable(dataSet, "PreferredSizesItems", new[] { "ID", "ProfileID", "TypeID", "MasterTableID", "Key", "Name", "MasterKey" },
        new object[] { 1, 3, 20, 0, "1", "", "" },
        new object[] { 2, 7, 21, 0, "10", "", "" },
        new object[] { 3, 3, 21, 0, "1", "", "" },
        new object[] { 4, 3, 22, 0, "5", "", "" },
        new object[] { 5, 9, 20, 0, "6", "", "" },
        new object[] { 6, 8, 20, 0, "7", "", "" },
        new object[] { 7, 3, 1, 100, "HEA200", "", "HEA" },
        new object[] { 8, 3, 1, 100, "HEA300", "", "HEA" },
        new object[] { 9, 7, 2, 100, "UPN100", "", "UPN" },
        new object[] { 10, 3, 1, 101, "HEB200", "", "HEB" });
      dataSet.WriteXml(_database, XmlWriteMode.WriteSchema);
      Environment.SetEnvironmentVariable("ASCONTROLS_DATABASE", _database);
      // DBUtils keeps results between calls, as ResetCacheReadsChangedSettings shows, so each test
      // clears the cache before reading its own settings.
      DBUtils.ResetCache();
    }

    public void Dispose()
    {
      // The false argument keeps Dispose from throwing when a test never created the key.
      Registry.CurrentUser.DeleteSubKeyTree("ProjectData", false);
      Registry.LocalMachine.DeleteSubKeyTree("DataBase", false);
      File.Delete(_database);
    }

    private static void AddTable(DataSet dataSet, string name, string[] columns, params object[][] rows)
    {
      // Column types come from the first row's values, so every row must give the same types in
      // the same order; for example, ProfileID is int and Status is string.
      DataTable table = dataSet.Tables.Add(name);
      for (int i = 0; i < columns.Length; i++)
        table.Columns.Add(columns[i], rows[0][i].GetType());
      foreach (object[] row in rows)
        table.Rows.Add(row);
    }

    private static void SetUserProfiles(params int[] profiles)
    {
      // SetUserProfiles(3, 7, -1, 9) writes LogicalGroupKeys_0 = 3 through LogicalGroupKeys_3 = 9,
      // each as an integer value.
      using (RegistryKey key = Registry.CurrentUser.CreateSubKey("ProjectData"))
        for (int i = 0; i < profiles.Length; i++)
          key.SetValue("LogicalGroupKeys_" + i, profiles[i]);
    }

    [Fact]
    public void PreferredItemsKeysKeepTheUsersProfilesAndTheCategorysTypesOnce()
    {
      // Key 1 comes from profile 3, through types 20 and 21, and is expected once; key 10 comes
      // from profile 7, type 21. Key 5 belongs to type 22, which is assigned to category 9. Key 6
      // is on profile 9, after the -1, and key 7 is on profile 8, which is not listed; none of
      // these three is expected.
      SetUserProfiles(3, 7, -1, 9);

      Assert.Equal(new[] { "1", "10" }, DBUtils.getPreferredItemsKeys(2));
    }

    [Fact]
    public void PreferredProfilesItemsKeepOneMasterTableWithItsMasterKeys()
    {
      // Items 7, 8 and 9 are on master table 100, and item 10 is on table 101. Keys keep row
      // order, and each master key is expected once: HEA for two items, then UPN.
      SetUserProfiles(3, 7);

      List<string> keys, masterKeys;
      DBUtils.getPreferredProfilesItems(100, out keys, out masterKeys);

      Assert.Equal(new[] { "HEA200", "HEA300", "UPN100" }, keys);
      Assert.Equal(new[] { "HEA", "UPN" }, masterKeys);
    }

    [Fact]
    public void WithoutUserProfilesTheRegionsFirstProfileIsUsed()
    {
      // No LogicalGroupKeys values exist here, so the expected result comes from region 1's first
      // profile, 3, whose weld key is 1. Profile 8's key 7 is not expected.
      using (RegistryKey key = Registry.LocalMachine.CreateSubKey("DataBase"))
        key.SetValue("Region Key", "1");

      Assert.Equal(new[] { "1" }, DBUtils.getPreferredItemsKeys(2));
    }

    [Fact]
    public void ResetCacheReadsChangedSettings()
    {
      SetUserProfiles(7);
      Assert.Equal(new[] { "10" }, DBUtils.getPreferredItemsKeys(2));

      // This overwrites LogicalGroupKeys_0 with 3, yet the next lookup still returns the cached
      // "10" until ResetCache.
      SetUserProfiles(3);
      Assert.Equal(new[] { "10" }, DBUtils.getPreferredItemsKeys(2));

      DBUtils.ResetCache();
      Assert.Equal(new[] { "1" }, DBUtils.getPreferredItemsKeys(2));
    }
  }
}
