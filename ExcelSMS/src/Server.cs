using System.Net;

namespace ExcelSMS
{
    /// <summary>
    /// Client of the SMS web service at Settings.ServiceUrl.
    /// </summary>
    internal static class Server
    {
        /// <summary>
        /// The service's "&lt;br&gt;"-separated answer, whose first segment is not a group, or
        /// "No internet connection found" when the service can't be reached. An error answer
        /// from a reached service throws.
        /// </summary>
        internal static string GetGroupNames()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return client.DownloadString(Properties.Settings.Default.ServiceUrl + "groups");
                }
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.ProtocolError)
                    throw;
                return "No internet connection found";
            }
        }
    }
}
