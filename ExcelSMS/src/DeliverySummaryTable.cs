/*
 * Turns a "<br>"-separated, comma-delimited report string into a three-column DataTable of
 * username, SMS total and date, all kept as text.
 */
using System;
using System.Data;

namespace ExcelSMS
{
    class DeliverySummaryTable: IBaseReportTable
    {
        /// <summary>
        /// A single instance is cleared and refilled by each call, so a table returned earlier
        /// changes when the method runs again.
        /// </summary>
        DataTable dt;
        public DeliverySummaryTable()
        {
            dt = new DataTable();
            dt.Columns.Add("Username", Type.GetType("System.String"));
            dt.Columns.Add("Total SMS", Type.GetType("System.String"));
            dt.Columns.Add("Date", Type.GetType("System.String"));
        }

        #region IBaseReportTable Members

        public DataTable TableConvert(string report)
        {
            dt.Rows.Clear();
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
                // A row needs exactly two commas to be kept. "u1,40,x" is added, but "u1,40" or
                // "u1,4,0,x" is skipped without notice.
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
