/*
 * Checks that each report table type turns a "<br>"-separated report into DataTable rows holding
 * only the lines with the expected field count, and that an instance hands back one DataTable that
 * a later call empties.
 */
using System;
using System.Data;
using ExcelSMS;
using Xunit;

public class ReportTableTests
{
    [Theory]
    [InlineData(typeof(ContactsTable), "Ann,555,Staff")]
    [InlineData(typeof(DeliverySummaryTable), "ann,120,2026-01-02")]
    [InlineData(typeof(MissCallTable), "555,777,10:00")]
    [InlineData(typeof(OptinTable), "555,in,Staff,j,r")]
    [InlineData(typeof(QuizSMSTable), "555,QUIZ,5656,q,a,d")]
    [InlineData(typeof(ShortcodeReportTable), "555,K,5656,text,North,op,d")]
    public void TableConvert_MakesRowsOfRightlySizedLinesOnly(Type tableType, string row)
    {
        IBaseReportTable table = (IBaseReportTable)Activator.CreateInstance(tableType);
        // A line break inside a row is dropped; a row with one field too many is skipped.
        string report = row.Insert(2, "\n") + "<br>" + row + ",extra<br><br>" + row;

        DataTable result = table.TableConvert(report);

        // Of four segments, the extra-field one and the empty one give no row.
        Assert.Equal(2, result.Rows.Count);
        Assert.Equal(row.Split(','), Array.ConvertAll(result.Rows[0].ItemArray, v => (string)v));
        // Callers must copy rows before converting again.
        Assert.Same(result, table.TableConvert(""));
        Assert.Empty(result.Rows);
    }
}
