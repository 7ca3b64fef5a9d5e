/*
 * Builds DataTable filter expressions from user settings and the add-in's preferred-size tables,
 * then returns the distinct key strings of the item rows that match. A cached profile condition (a
 * ProfileID list) is combined with an OR list of the type IDs assigned to a category, and the
 * result is passed to DataTable.Select on the preferred-sizes item table. The profile condition is
 * built once and kept in a static field until ResetCache clears it, so ResetCache must be called
 * after the underlying settings change for later queries to see the change. One method filters by
 * any category; the other is fixed to category 1, is narrowed to a master table ID and also
 * collects master keys.
 */
using Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;
using System;
using System.Collections.Generic;
using System.Data;

using ASSettingsDB = Autodesk.AdvanceSteel.ASSettings.ASSettingsHandler;
using DatabaseAccess = Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess;

namespace ASControls
{
    public static class DBUtils
    {
        /// <summary>
        /// Clearing the cache to empty forces the next read of CountryIdSelectCondition to rebuild
        /// it from settings.
        /// </summary>
        public static void ResetCache()
        {
            m_CountryIdSelectCondition = "";
        }

        /// <summary>
        /// An empty string doubles as "not yet computed"; when no profile is found the condition
        /// stays empty, so the whole lookup repeats on every read.
        /// </summary>
        static string m_CountryIdSelectCondition = "";

        static private string CountryIdSelectCondition
        {
            get { 
                if( m_CountryIdSelectCondition == "" )
                {
                    // user selected available profile, this is user settings redundancy
                    // standards are taken from previous versions
                    int numCountries = 0;
                    List<int> profiles = new List<int>();

                    // Reads the numbered settings LogicalGroupKeys_0, LogicalGroupKeys_1 and so on
                    // until one returns the -1 default; a value that repeats is kept once.
                    while (true)
                    {
                        int selectedKeyForCountry = (int)ASSettingsDB.Instance.GetValue("HKEY_CURRENT_USER\\ProjectData\\", "LogicalGroupKeys_" + numCountries.ToString(), -1);
                        if (selectedKeyForCountry == -1)
                            break;
                        if (!profiles.Contains(selectedKeyForCountry))
                            profiles.Add(selectedKeyForCountry);
                        ++numCountries;
                    }

                    // Only when no numbered setting yields a profile is the region key parsed, and
                    // then only the first column of the first row returned for that region is
                    // used, because of the break.
                    if (profiles.Count == 0)
                    {
                        // get info from region
                        string regionKeyText = ASSettingsDB.Instance.GetValue("HKEY_LOCAL_MACHINE\\DataBase\\", "Region Key", "").ToString();
                        int regionKey;
                        if (regionKeyText != null && int.TryParse(regionKeyText, out regionKey))
                        {
                            String statusText; String planNumber;
                            DataTable dtProfiles = DatabaseAccess.AstorCurrentAddIn.Instance.getPreferredSizesProfiles(regionKey, out statusText, out planNumber);
                            foreach (DataRow row in dtProfiles.Rows)
                            {
                                profiles.Add((int)row[0]);
                                break;
                            }
                        }
                    }

                    if (profiles.Count > 0)
                    {
                        m_CountryIdSelectCondition = "(";
                        // For example, profiles 3 and 7 give "(ProfileID ='3' OR ProfileID ='7')".
                        for (int q = 0; q < profiles.Count; q++)
                            m_CountryIdSelectCondition += "ProfileID ='" + profiles[q].ToString() + ((q < profiles.Count - 1) ? "' OR " : "'");
                        m_CountryIdSelectCondition += ")";
                    }
                }
                return m_CountryIdSelectCondition; 
            }

        }

        // Returns preferred items keys => item is valid and available
        // It returns list of Keys of items to check, how item can be used, it is checked in TBS::IsTableKeyAvailable
        public static List<string> getPreferredItemsKeys(int categoryID)
        {
            List<string> keys = new List<string>();

            // With no profile condition the expression opens with a bare parenthesis; otherwise
            // the type list is ANDed onto it, e.g. "(ProfileID ='3') AND (TypeID ='5' OR TypeID
            // ='9')".
            String tableSelectCondition = CountryIdSelectCondition + (CountryIdSelectCondition == "" ? "(" : " AND (");

            // get category count
            int assignmentCount = DatabaseAccess.AstorCurrentAddIn.Instance.getPreferredSizesCategoryAssignmentCount(categoryID);
            // A category with no assigned types has no preferred items.
            if (assignmentCount == 0)
                return keys;

            for (int i = 0; i < assignmentCount; ++i)
            {
                int typeID;
                DatabaseAccess.AstorCurrentAddIn.Instance.getPreferredSizesCategoryAssignment(categoryID, i, out typeID);

                // validity condition TypeID is number of section type = ID in m_types
                tableSelectCondition += "TypeID ='" + typeID.ToString() + ((i < assignmentCount - 1) ? "' OR " : "'");
            }
            tableSelectCondition += ")";

            DataTable dtList = DatabaseAccess.AstorCurrentAddIn.Instance.GetPreferredSizesItems();

            DataRow[] rows = dtList.Select(tableSelectCondition);
            foreach (DataRow row in rows)
            {
                // Column 4 of each selected row is read as the item key, and the cast requires it
                // to hold a string.
                string key = (string)row[4];
                // keys need to be unique
                if (!keys.Contains(key))
                    keys.Add(key); 
            }

            return keys;
        }

        /// <summary>
        /// Uses the same type filter as getPreferredItemsKeys but fixed to category 1 and narrowed
        /// to one master table; both out lists are assigned before the early return, so callers get
        /// empty lists rather than null.
        /// </summary>
        public static void getPreferredProfilesItems(int masterTableID, out List<string> preferredKeys, out List<string> preferredMasterKeys)
        {
            int categoryID = 1;
            preferredKeys = new List<string>();
            preferredMasterKeys = new List<string>();

            String tableSelectCondition = CountryIdSelectCondition + (CountryIdSelectCondition == "" ? "(" : " AND (");

            // get category count
            int assignmentCount = DatabaseAccess.AstorCurrentAddIn.Instance.getPreferredSizesCategoryAssignmentCount(categoryID);
            if (assignmentCount == 0)
                return;

            for (int i = 0; i < assignmentCount; ++i)
            {
                int typeID;
                DatabaseAccess.AstorCurrentAddIn.Instance.getPreferredSizesCategoryAssignment(categoryID, i, out typeID);

                // validity condition TypeID is number of section type = ID in m_types
                tableSelectCondition += "TypeID ='" + typeID.ToString() + ((i < assignmentCount - 1) ? "' OR " : "'");
            }
            tableSelectCondition += ")";

            // last condition, filter rows by valid master tableID
            tableSelectCondition += " AND MasterTableID = '" + masterTableID.ToString() + "'";

            DataTable dtList = DatabaseAccess.AstorCurrentAddIn.Instance.GetPreferredSizesItems();

            DataRow[] rows = dtList.Select(tableSelectCondition);
            foreach (DataRow row in rows)
            {
                string key = (string)row[4];
                // Master keys from column 6 are deduplicated separately from item keys, so the two
                // lists need not line up by index.
                string masterKey = (string)row[6];

                if (!preferredKeys.Contains(key)) // keys must be unique
                    preferredKeys.Add(key);
                if (!preferredMasterKeys.Contains(masterKey))
                    preferredMasterKeys.Add(masterKey);
            }
        }

    }



}
