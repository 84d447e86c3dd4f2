/*
 * Converts a raw report string into a DataTable of rows.
 */
using System.Data;

namespace ExcelSMS
{
    interface IBaseReportTable
    {
        DataTable TableConvert(string report);
    }
}
