// Stand-in for the app's exceptions SOAP service: HandleException appends the report to exceptions.log and answers an id.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Services
{
    public static class ExceptionsService
    {
        private static readonly XNamespace ns = "blackboardcalculator";
        private static readonly object logLock = new object();

        public static string LogFile => Path.Combine(OutsideServices.Folder, "exceptions.log");

        internal static void Handle(HttpListenerContext context, Uri address)
        {
            var body = OutsideServices.ReadBody(context.Request);
            var id = Guid.NewGuid().ToString("N");
            lock (logLock)
            {
                Directory.CreateDirectory(OutsideServices.Folder);
                File.AppendAllText(LogFile, "---- report " + id + " at " + DateTime.UtcNow.ToString("u") + Environment.NewLine
                    + string.Concat(body.Elements().Select(e => e.Name.LocalName + ": " + e.Value + Environment.NewLine)));
            }
            Console.WriteLine("[Exceptions service] report " + id + ": " + (string)body.Element(ns + "Message"));
            OutsideServices.Reply(context.Response, new XElement(ns + "HandleExceptionResponse", new XElement(ns + "HandleExceptionResult", id)));
        }
    }
}
