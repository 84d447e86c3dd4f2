/*
 * Stand-in for the SMS web service that ExcelSMS.Server asks for the groups. An HttpListener
 * answers GET <prefix>groups with the number of groups, then each non-empty line of the data
 * file, all joined by "<br>". A missing data file answers 500; any other path 404.
 * Run: mono SmsService.exe [prefix] [data file]; it serves until it is stopped.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ExcelSMS.Stubs
{
    public class SmsService : IDisposable
    {
        public const string DefaultPrefix = "http://127.0.0.1:8085/sms/";
        private readonly HttpListener listener = new HttpListener();
        private readonly string dataFile;

        public SmsService(string prefix, string dataFile)
        {
            this.dataFile = dataFile;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = "";
                if (!context.Request.Url.AbsolutePath.EndsWith("/groups"))
                    context.Response.StatusCode = 404;
                else if (!File.Exists(dataFile))
                    context.Response.StatusCode = 500;
                else
                {
                    string[] groups = File.ReadAllLines(dataFile).Where(l => l.Trim().Length > 0).ToArray();
                    body = groups.Length + "<br>" + string.Join("<br>", groups);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : DefaultPrefix;
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "groups.txt");
            using (new SmsService(prefix, file))
            {
                Console.WriteLine("SMS service stand-in at " + prefix + " serving " + file);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
