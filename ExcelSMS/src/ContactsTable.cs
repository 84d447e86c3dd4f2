/*
 * Turns a report string, with rows separated by "<br>" and fields by commas, into a three-column
 * DataTable of name, mobile number and group name.
 */
using System;
using System.Data;

namespace ExcelSMS
{
    /// <summary>
    /// Columns - Name, Phone, GroupName,
    /// </summary>
    internal class ContactsTable: IBaseReportTable
    {
        /// <summary>
        /// The same table is reused on every call, so each call clears the rows of any table
        /// returned earlier.
        /// </summary>
        DataTable dt;
        public ContactsTable()
        {
            dt = new DataTable();
            dt.Columns.Add("Name", Type.GetType("System.String"));
            dt.Columns.Add("Mobile No", Type.GetType("System.String"));
            dt.Columns.Add("GroupName", Type.GetType("System.String"));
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
                // Only rows with exactly two commas are kept. For example, "Ann,98,G1<br>Bob,99"
                // gives one row, because "Bob,99" has one comma and is dropped. Empty parts and
                // rows whose fields contain commas are dropped the same way.
                if (commacount == 2)
                {
                    columns = row.Split(new char[] {','}, StringSplitOptions.None);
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
