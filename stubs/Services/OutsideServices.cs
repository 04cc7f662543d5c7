// Stand-in for the app's outside SOAP services (export to Excel, exception reports): HttpListeners on 127.0.0.1 at the ClientConfig's ports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Services
{
    public static class OutsideServices
    {
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly List<HttpListener> listeners = new List<HttpListener>();
        private static readonly ManualResetEventSlim replies = new ManualResetEventSlim(true);
        private static int answered;
        private static string folder;

        // Mono's WCF client runs the app's completion handlers on its own thread, not through the dispatcher. While HoldReplies is
        // set, the services keep their SOAP answers back, so the phone lets them (and the handlers) happen only while it waits.
        public static bool HoldReplies { get => !replies.IsSet; set { if (value) replies.Reset(); else replies.Set(); } }
        public static int Answered => answered;

        // Where the services keep their files (export/*.xlsx, exceptions.log): PHONE_DATA (else ./phone-data) + /services.
        public static string Folder
        {
            get => folder ?? (folder = Path.Combine(Environment.GetEnvironmentVariable("PHONE_DATA") ?? Path.Combine(Environment.CurrentDirectory, "phone-data"), "services"));
            set => folder = value;
        }

        public static void Start()
        {
            lock (listeners)
            {
                if (listeners.Count > 0) return;
                Listen(Address("ServiceReferenceExport.ExportServiceSoap"), ExportService.Handle);
                Listen(Address("ServiceReferenceExceptions.ExceptionsServiceSoap"), ExceptionsService.Handle);
            }
        }

        public static void Stop()
        {
            lock (listeners)
            {
                replies.Set();
                foreach (var listener in listeners) listener.Close();
                listeners.Clear();
            }
        }

        // The endpoint address of a contract in this program's .config (the ClientConfig), else in ServiceReferences.ClientConfig beside it.
        private static Uri Address(string contract)
        {
            foreach (var file in new[] { AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceReferences.ClientConfig") })
            {
                var endpoint = File.Exists(file) ? XDocument.Load(file).Descendants("endpoint").FirstOrDefault(e => (string)e.Attribute("contract") == contract) : null;
                if (endpoint != null) return new Uri((string)endpoint.Attribute("address"));
            }
            throw new InvalidOperationException("No endpoint for " + contract + " in the .config or ServiceReferences.ClientConfig");
        }

        private static void Listen(Uri address, Action<HttpListenerContext, Uri> handle)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + address.Host + ":" + address.Port + "/");
            try { listener.Start(); }
            catch (Exception e) when (e is HttpListenerException || e is System.Net.Sockets.SocketException)
            {
                Console.WriteLine("[Services] cannot listen on " + address + ": " + e.Message);
                return;
            }
            listeners.Add(listener);
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch { return; }
                    try { handle(context, address); }
                    catch (Exception e)
                    {
                        Console.WriteLine("[Services] " + e.Message);
                        try { context.Response.StatusCode = 500; } catch { }
                    }
                    finally { try { context.Response.Close(); } catch { } }
                }
            }) { IsBackground = true, Name = "service " + address }.Start();
        }

        internal static XElement ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return XDocument.Load(reader).Root.Element(soap + "Body").Elements().First();
        }

        internal static void Reply(HttpListenerResponse response, XElement content)
        {
            var bytes = Encoding.UTF8.GetBytes(new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap.NamespaceName),
                new XElement(soap + "Body", content))).ToString(SaveOptions.DisableFormatting));
            replies.Wait(TimeSpan.FromSeconds(50));
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            Interlocked.Increment(ref answered);
        }
    }
}
