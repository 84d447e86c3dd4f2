/*
 * Turns a "<br>"-separated, comma-delimited report string into a five-column DataTable of phone,
 * status, group name, joined time and rejoin-or-leave time.
 */
using System;
using System.Data;

namespace ExcelSMS
{
    /// <summary>
    /// Columns - Phone, Status, Group Name, Joined Time, Rejoin Or Leave Time
    /// </summary>
    internal class OptinTable : IBaseReportTable
    {
        /// <summary>
        /// Reused across calls. Each conversion clears the rows of the same table it returned
        /// before.
        /// </summary>
        DataTable dt;
        public OptinTable()
        {
            dt = new DataTable();
            dt.Columns.Add("Phone", Type.GetType("System.String"));
            dt.Columns.Add("Status", Type.GetType("System.String"));
            dt.Columns.Add("Group Name", Type.GetType("System.String"));
            dt.Columns.Add("Joined Time", Type.GetType("System.String"));
            dt.Columns.Add("Rejoin Or Leave Time", Type.GetType("System.String"));
        }
        #region IBaseReportTable Members

        public DataTable TableConvert(string report)
        {
            dt.Rows.Clear();
            // Newlines are removed before splitting, so a row broken across lines is joined back
            // into one before its commas are counted.
            report = report.Replace("\n", "");
            string[] rows = report.Split(new string[] { "<br>" }, StringSplitOptions.None);
            foreach (string row in rows)
            {
                int commacount = 0;
                foreach (char c in row)
                {
                    if (c == ',')
                        commacount++;
                }

                string[] columns;
                // Five fields mean exactly four commas. "p,s,g,t1,t2" is kept, while a row with a
                // missing trailing field (three commas) or an extra comma is dropped.
                if (commacount == 4)
                {
                    columns = row.Split(new char[] { ',' }, StringSplitOptions.None);
                    DataRow drow = dt.NewRow();
                    drow[0] = columns[0];
                    drow[1] = columns[1];
                    drow[2] = columns[2];
                    drow[3] = columns[3];
                    drow[4] = columns[4];
                    dt.Rows.Add(drow);
                }
            }
            return dt;
        }

        #endregion
    }
}
