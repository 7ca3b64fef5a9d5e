// Stands in for the host CAD program's API: its database, read from the DataSet XML file that the
// environment variable ASCONTROLS_DATABASE names, on each call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess
{
  public class AstorBase
  {
    public static AstorBase Instance { get; } = new AstorBase();

    public DataTable ReadTable(string name)
    {
      var dataSet = new DataSet();
      dataSet.ReadXml(Environment.GetEnvironmentVariable("ASCONTROLS_DATABASE"));
      return dataSet.Tables[name];
    }
  }

  public class AstorCurrentAddIn
  {
    public static AstorCurrentAddIn Instance { get; } = new AstorCurrentAddIn();

    /// <summary>
    /// The profiles of a region, from PreferredSizesProfiles (ProfileID, RegionKey, Status,
    /// PlanNumber); status and plan number are those of the first one.
    /// </summary>
    public DataTable getPreferredSizesProfiles(int regionKey, out string statusText, out string planNumber)
    {
      DataTable all = AstorBase.Instance.ReadTable("PreferredSizesProfiles");
      DataTable profiles = all.Clone();
      foreach (DataRow row in all.Rows)
        if ((int)row["RegionKey"] == regionKey)
          profiles.ImportRow(row);
      statusText = profiles.Rows.Count > 0 ? (string)profiles.Rows[0]["Status"] : "";
      planNumber = profiles.Rows.Count > 0 ? (string)profiles.Rows[0]["PlanNumber"] : "";
      return profiles;
    }

    public int getPreferredSizesCategoryAssignmentCount(int categoryID)
    {
      return AssignedTypes(categoryID).Count();
    }

    public void getPreferredSizesCategoryAssignment(int categoryID, int index, out int typeID)
    {
      typeID = AssignedTypes(categoryID).ElementAt(index);
    }

    /// <summary>
    /// The type ids assigned to a category, in the order of the file.
    /// </summary>
    private static IEnumerable<int> AssignedTypes(int categoryID)
    {
      return AstorBase.Instance.ReadTable("PreferredSizesCategoryAssignment").Select().Where(row => (int)row["CategoryID"] == categoryID).Select(row => (int)row["TypeID"]);
    }

    public DataTable GetPreferredSizesItems()
    {
      return AstorBase.Instance.ReadTable("PreferredSizesItems");
    }
  }
}
