/*
 * Six report kinds, numbered zero to five in declared order.
 */
namespace ExcelSMS
{
    public  enum ReportType
    {
        SentReport, ShortcodeReport, MissCallReport, OptinReport, QuizSMSReport,SummaryReport
    }
}
