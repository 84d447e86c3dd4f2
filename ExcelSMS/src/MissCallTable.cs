/*
 * Turns a "<br>"-separated, comma-delimited report string into a three-column DataTable of caller,
 * missed-call number and time.
 */
using System;
using System.Data;

namespace ExcelSMS
{
    class MissCallTable: IBaseReportTable
    {
        /// <summary>
        /// One table per instance, cleared at the start of every conversion and returned to the
        /// caller each time.
        /// </summary>
        DataTable dt;
        public MissCallTable()
        {
            dt = new DataTable();
            dt.Columns.Add("Caller", Type.GetType("System.String"));
            dt.Columns.Add("Miss Call Number", Type.GetType("System.String"));
            dt.Columns.Add("Time", Type.GetType("System.String"));
        }
        #region IBaseReportTable Members

        public DataTable TableConvert(string report)
        {
            dt.Rows.Clear();
            // Only line feeds are removed, so a carriage return before a "<br>" stays in the last
            // field.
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
                // Exactly two commas are required. "c1,555,10:00" becomes one row, while shorter,
                // longer or empty parts are skipped.
                if (commacount == 2)
                {
                    columns = row.Split(new char[] { ',' }, StringSplitOptions.None);
                    DataRow drow = dt.NewRow();
                    drow[0] = columns[0];
                    drow[1] = columns[1];
                    drow[2] = columns[2];
                    dt.Rows.Add(drow);
                }
            }
            return dt;
        }

        #endregion
    }
}
