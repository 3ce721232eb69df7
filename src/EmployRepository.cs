/*
 * Lazily loads employee IDs and names from the Employ table into a dictionary and caches it until
 * Reload swaps in a new lazy loader, so the next Find queries again. Find reads only that cache.
 * AllEmployeeNames and AllDepartmentNames run a fresh query on every call and return distinct,
 * sorted names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using DentistRepository;


namespace DentistRepository
{
    public class EmployRepository
    {
        /// <summary>
        /// Replaced on each Reload, so the query runs on the first Value access after construction
        /// or a reload.
        /// </summary>
        private Lazy<Dictionary<int, string>> Employees;

        public EmployRepository()
        {
            Reload();
        }

        public void Reload()
        {
            Employees = new Lazy<Dictionary<int, string>>(() =>
                {
                    Dictionary<int, string> retValue = new Dictionary<int, string>();
                    SQLHelper sqlH = new SQLHelper();
                    using (IDataReader rd = sqlH.ExecuteReader("select ID,Name from Employ", new DbParameter[0]))
                    {
                        while (rd.Read())
                        {
                            // Dictionary.Add throws on a duplicate ID, and the cast fails unless
                            // the ID column comes back as an int.
                            retValue.Add((int)rd["ID"], rd["Name"].ToString());
                        }
                    }
                    return retValue;
                });
        }

        public string Find(int key)
        {
            // An unknown key gives an empty string rather than an exception; for example, Find(99)
            // with no row 99 returns "".
            if (Employees.Value.Keys.Contains(key)) return Employees.Value[key];
            return string.Empty;
        }

        public List<string> AllEmployeeNames()
        {
            SQLHelper sqlH = new SQLHelper();
            List<string> empNames = new List<string>();
            // Only rows with Worked=1 are returned, and nothing is cached, so each call hits the
            // database.
            using (IDataReader rd = sqlH.ExecuteReader("select Name from Employ where Worked=1"))
            {
                while (rd.Read())
                {
                    empNames.Add(rd["Name"].ToString());
                }
            }
            //解決empNames裡有重複的項目
            return empNames.Distinct().OrderBy(x => x).ToList();
        }

        public List<string> AllDepartmentNames()
        {
            SQLHelper sqlH = new SQLHelper();
            List<string> deptNames = new List<string>();
            using (IDataReader rd = sqlH.ExecuteReader("select Name from Dept"))
            {
                while (rd.Read())
                {
                    deptNames.Add(rd["Name"].ToString());
                }
            }
            //解決deptNames裡有重複的項目
            return deptNames.Distinct().OrderBy(x => x).ToList();
        }
    }
}
