/*
 * Turns a "<br>"-separated, comma-delimited report string into a seven-column DataTable of phone,
 * keyword, shortcode, content, circle, operators and date. It keeps only rows with exactly seven
 * fields.
 */
using System;
using System.Data;

namespace ExcelSMS
{
    /// <summary>
    /// Columns - Phone, Keyword, Shortcode, Content, Circle, Operators, Date,
    /// </summary>
    internal class ShortcodeReportTable: IBaseReportTable
    {
        /// <summary>
        /// A single table is cleared and refilled by each call and returned every time.
        /// </summary>
        DataTable dt;
        public ShortcodeReportTable()
        {
            dt = new DataTable();
            dt.Columns.Add("Phone", Type.GetType("System.String"));
            dt.Columns.Add("Keyword", Type.GetType("System.String"));
            dt.Columns.Add("Shortcode", Type.GetType("System.String"));
            dt.Columns.Add("Content", Type.GetType("System.String"));
            dt.Columns.Add("Circle", Type.GetType("System.String"));
            dt.Columns.Add("Operators", Type.GetType("System.String"));
            dt.Columns.Add("Date", Type.GetType("System.String"));
        }

        #region IBaseReportTable Members

        public DataTable TableConvert(string report)
        {
            dt.Rows.Clear();
            // Trimming removes surrounding whitespace from the whole report, not from each row.
            // Spaces around fields inside the text are kept.
            report = report.Replace("\n", "").Trim();

            // Empty parts are dropped here. They would be skipped anyway, because they contain no
            // commas.
            string[] rows = report.Split(new string[] { "<br>" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string row in rows)
            {
                int commacount = 0;
                foreach (char c in row)
                {
                    if (c == ',')
                        commacount++;
                }

                string[] columns;
                // Exactly six commas are needed. For example, "p,k,s,c,r,o,d" gives one row. If
                // the content field contains a comma, the count becomes seven and the row is
                // dropped.
                if (commacount == 6)
                {
                    columns = row.Split(new char[] {','}, StringSplitOptions.None);
                    DataRow drow = dt.NewRow();
                    drow[0] = columns[0];
                    drow[1] = columns[1];
                    drow[2] = columns[2];
                    drow[3] = columns[3];
                    drow[4] = columns[4];
                    drow[5] = columns[5];
                    drow[6] = columns[6];
                    dt.Rows.Add(drow);
                }
            }
            return dt;
        }

        #endregion
    }
}
