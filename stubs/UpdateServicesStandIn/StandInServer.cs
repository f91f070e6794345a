// Stand-in for the vendor's installer SOAP service (DornezoSOAPService), its licence SOAP service
// (LicenseService) and the module file host, which can't be had. SOAP 1.2 over HTTP on 127.0.0.1.
// Installer calls do their work on the folder it is given; every licence call is logged and refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace UpdateServicesStandIn
{
    /// <summary>
    /// Files are kept under Root as container/versionsFolder/dealerId/moduleName/status/fileName
    /// (empty parts left out). getModuleLink hands out a temporary link to such a file, served under
    /// /files/ until deleteLink; Root is also served as it is under /www/. Translations are read
    /// from Root/translations/&lt;duid&gt;.txt, one "English=translated" line each.
    /// </summary>
    public class StandInServer : IDisposable
    {
        static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
        static readonly XNamespace InstallerNs = "http://services/telbera/dornezo/com/xsd";

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> links = new Dictionary<string, string>();
        readonly List<string> log = new List<string>();
        Thread thread;

        public string Root { get; private set; }
        public int Port { get; private set; }
        /// <summary>isUpdaterSupported answers true from this updater protocol version on.</summary>
        public int MinUpdaterVersion = 1;
        /// <summary>canUpdate answers 0 (restricted) for these dealer ids.</summary>
        public HashSet<string> RestrictedDealers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public StandInServer(string root, int port)
        {
            Root = Path.GetFullPath(root);
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        public string[] Log { get { lock (log) return log.ToArray(); } }

        public void Start()
        {
            listener.Start();
            thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }

        void Write(string line)
        {
            lock (log) log.Add(line);
            Console.WriteLine(line);
        }

        void Handle(HttpListenerContext ctx)
        {
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                Write(ctx.Request.HttpMethod + " " + path);
                if (ctx.Request.HttpMethod == "POST" && path.StartsWith("/services/"))
                    Soap12(ctx, path.Substring("/services/".Length));
                else
                    ServeFile(ctx, path);
            }
            catch (Exception ex)
            {
                Write("error " + ex.Message);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        void ServeFile(HttpListenerContext ctx, string path)
        {
            string file = null;
            if (path.StartsWith("/files/"))
            {
                lock (links) links.TryGetValue(path.Split('/')[2], out file);
            }
            else if (path.StartsWith("/www/"))
            {
                file = Path.GetFullPath(Path.Combine(Root, Uri.UnescapeDataString(path.Substring(5))));
            }
            if (file == null || !File.Exists(file))
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.ContentLength64 = data.Length;
            if (ctx.Request.HttpMethod != "HEAD")
                ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        void Soap12(HttpListenerContext ctx, string service)
        {
            XDocument request;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                request = XDocument.Parse(reader.ReadToEnd());
            XElement call = request.Root.Element(Soap + "Body").Elements().First();
            string op = call.Name.LocalName;
            var args = call.Elements().ToDictionary(e => e.Name.LocalName, e => e);
            Write(service + "." + op + " " + string.Join(" ", args.Select(a => a.Key + "=" + a.Value.Value)));

            if (!service.StartsWith("DornezoSOAPService"))
            {
                Fault(ctx, "The licence service refuses every call.");
                return;
            }
            object result;
            switch (op)
            {
                case "isUpdaterSupported":
                    result = int.Parse(args["cp"].Value) >= MinUpdaterVersion;
                    break;
                case "canUpdate":
                    result = RestrictedDealers.Contains(args["duid"].Value) ? 0 : 1;
                    break;
                case "getModuleLink":
                    result = ModuleLink(args["module"]);
                    break;
                case "deleteLink":
                    lock (links) result = links.Remove(new Uri(args["linkURL"].Value).AbsolutePath.Split('/')[2]);
                    break;
                case "translate":
                    result = Translate(args["phraze"].Value, args["duid"].Value);
                    break;
                default:
                    Fault(ctx, "Operation " + op + " is not served by the stand-in.");
                    return;
            }
            string text = result is bool ? result.ToString().ToLowerInvariant() : Convert.ToString(result);
            var body = new XElement(InstallerNs + (op + "Response"), new XElement(InstallerNs + "return", text));
            Reply(ctx, 200, body);
        }

        string ModuleLink(XElement module)
        {
            Func<string, string> part = n =>
            {
                XElement e = module.Elements().FirstOrDefault(x => x.Name.LocalName == n);
                return e == null ? "" : e.Value;
            };
            string[] parts = { part("container"), part("versionsFolder"), part("dealerId"), part("moduleName"), part("status"), part("fileName") };
            string file = Path.GetFullPath(Path.Combine(new[] { Root }.Concat(parts.Where(p => p.Length > 0)).ToArray()));
            if (!File.Exists(file))
                return "";
            string token = Guid.NewGuid().ToString("N");
            lock (links) links[token] = file;
            return BaseUrl + "files/" + token + "/" + Path.GetFileName(file);
        }

        string Translate(string phrazes, string duid)
        {
            var table = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string file = Path.Combine(Root, "translations", duid + ".txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) table[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            return string.Join("[@]", phrazes.Split(new[] { "[@]" }, StringSplitOptions.None)
                .Select(p => table.ContainsKey(p) ? table[p] : p));
        }

        void Fault(HttpListenerContext ctx, string reason)
        {
            Write("refused: " + reason);
            var fault = new XElement(Soap + "Fault",
                new XElement(Soap + "Code", new XElement(Soap + "Value", "s:Receiver")),
                new XElement(Soap + "Reason", new XElement(Soap + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), reason)));
            Reply(ctx, 500, fault);
        }

        static void Reply(HttpListenerContext ctx, int status, XElement body)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                new XElement(Soap + "Body", body));
            byte[] data = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/soap+xml; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
