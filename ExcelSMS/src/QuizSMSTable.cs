/*
 * Turns a "<br>"-separated, comma-delimited report string into a six-column DataTable of phone,
 * keyword, short code, question, answer and date, all stored as strings.
 */
using System;
using System.Data;

namespace ExcelSMS
{
    /// <summary>
    /// Columns - Phone, Keyword, Shortcode,Question, Answer, Date,
    /// </summary>
    internal class QuizSMSTable:IBaseReportTable
    {
        /// <summary>
        /// The single table is shared by all calls. Its rows are cleared and refilled each time,
        /// which also changes any table already handed out.
        /// </summary>
        DataTable dt;
        public QuizSMSTable()
        {
            dt = new DataTable();
            dt.Columns.Add("Phone", Type.GetType("System.String"));
            dt.Columns.Add("Keyword", Type.GetType("System.String"));
            dt.Columns.Add("Short code", Type.GetType("System.String"));
            dt.Columns.Add("Question", Type.GetType("System.String"));
            dt.Columns.Add("Answer", Type.GetType("System.String"));
            dt.Columns.Add("Date", Type.GetType("System.String"));
        }

        #region IBaseReportTable Members

        public DataTable TableConvert(string report)
        {
            dt.Rows.Clear();
            // Only "\n" is removed, so "\r" characters remain inside field text.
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
                // Six fields need exactly five commas. "p,k,s,q,a,d" makes one row. An answer or
                // question containing a comma raises the count, and the whole row is skipped
                // instead of being split wrongly.
                if (commacount == 5)
                {
                    columns = row.Split(new char[] { ',' }, StringSplitOptions.None);
                    DataRow drow = dt.NewRow();
                    drow[0] = columns[0];
                    drow[1] = columns[1];
                    drow[2] = columns[2];
                    drow[3] = columns[3];
                    drow[4] = columns[4];
                    drow[5] = columns[5];
                    dt.Rows.Add(drow);
                }
            }
            return dt;
        }

        #endregion
    }
}
