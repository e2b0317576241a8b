/*
 * Stand-in for the MELLAREL web service, which cannot be had here: a small HTTP service on 127.0.0.1
 * that answers what 001_mellarel's WSClient asks, from the data set in data/ (vehicles, their
 * configurations, content items and document files). It checks each request's signature against its
 * own key pair, wraps the items in the response envelopes, filters them by the query and pages them.
 * Start: mono MellarelService.exe PORT
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace MellarelService
{
    public class Service
    {
        private const string XML_PREFIX = "<?xml version=\"1.0\"?>";
        private static readonly string[] MinorKeys = { "AX", "BD", "BS", "BR", "CB", "DT", "MB", "SP", "ST", "TR", "WB" };
        private static readonly string[] VehicleKeys = { "SM", "EN", "CO" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly XElement _data;
        private readonly string _dataPath;

        public string PublicKey { get { return (string)_data.Attribute("PublicKey"); } }
        public string PrivateKey { get { return (string)_data.Attribute("PrivateKey"); } }
        public string RootUrl { get; private set; }

        public Service(int port)
        {
            _dataPath = Path.Combine(Path.GetDirectoryName(typeof(Service).Assembly.Location), "data");
            _data = XElement.Load(Path.Combine(_dataPath, "data.xml"));
            RootUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(RootUrl + "/");
        }

        public static int Main(string[] args)
        {
            var service = new Service(args.Length > 0 ? int.Parse(args[0]) : 8642);
            service.Start();
            Console.WriteLine("MELLAREL stand-in at " + service.RootUrl + "  public key " + service.PublicKey + "  private key " + service.PrivateKey);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try { context = _listener.EndGetContext(ar); }
            catch (Exception) { return; }
            _listener.BeginGetContext(OnContext, null);
            try
            {
                Handle(context);
            }
            catch (Exception ex)
            {
                Reply(context, 500, Error("Server error", ex.Message));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            if (!IsSigned(request, path))
            {
                Reply(context, 401, Error("Unauthorized", "The request's signature or date is not valid."));
                return;
            }
            var query = new Dictionary<string, string>();
            foreach (string key in request.QueryString.AllKeys.Where(k => k != null))
                query[key] = request.QueryString[key];

            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            object answer = parts.Length > 2 && parts[1] == "Information" && parts[2] == "YMME" ? Ymme(parts.Skip(3).ToArray(), query)
                : parts.Length > 3 && parts[2] == "Vehicles" && parts[3] == "Search" ? (object)Search(parts[4], query)
                : parts.Length > 6 && parts[4] == "BaseVehicleID" ? Vehicle(parts[5], parts.Skip(6).ToArray(), query) : null;
            if (answer == null)
                Reply(context, 404, Error("Not found", "Nothing is found at " + path + "."));
            else if (answer is byte[])
                Reply(context, 200, (byte[])answer);
            else
                Reply(context, 200, Encoding.UTF8.GetBytes(XML_PREFIX + answer));
        }

        /// <summary>
        /// The signature: HMAC-SHA256 with the private key over public key, verb, the Date header's epoch seconds and the path
        /// </summary>
        private bool IsSigned(HttpListenerRequest request, string path)
        {
            string auth = request.Headers["Authorization"] ?? "";
            DateTime date;
            if (!auth.StartsWith("Shared " + PublicKey + ":") || !DateTime.TryParse(request.Headers["Date"], out date))
                return false;
            date = date.ToUniversalTime();
            if (Math.Abs((DateTime.UtcNow - date).TotalMinutes) > 15)
                return false;
            long epoch = (long)(date - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            using (var hmac = new HMACSHA256(Encoding.ASCII.GetBytes(PrivateKey)))
            {
                string expected = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(PublicKey + "\n" + request.HttpMethod + "\n" + epoch + "\n" + path)));
                return auth.Substring(auth.IndexOf(':') + 1) == expected;
            }
        }

        private static XElement Error(string shortDescription, string longDescription)
        {
            return new XElement("Error", new XElement("ShortDescription", shortDescription), new XElement("LongDescription", longDescription));
        }

        private static void Reply(HttpListenerContext context, int status, object body)
        {
            byte[] bytes = body as byte[] ?? Encoding.UTF8.GetBytes(XML_PREFIX + body);
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        #region Vehicles

        private IEnumerable<XElement> BaseVehicles { get { return _data.Elements("BaseVehicle"); } }

        // a configuration of a base vehicle: submodel, engine and country
        private IEnumerable<XElement> Configs(Func<XElement, bool> baseVehicle)
        {
            return BaseVehicles.Where(baseVehicle).SelectMany(b => b.Elements("Config"));
        }

        private static string A(XElement e, string name)
        {
            return (string)e.Attribute(name) ?? (string)e.Parent.Attribute(name);
        }

        private XElement Ymme(string[] p, Dictionary<string, string> query)
        {
            // Years[/y/Makes[/m/Models[/mo/(Engines|Vehicles|BaseVehicle)]]]
            if (p.Length == 1)
                return new XElement("Years", BaseVehicles.Select(b => (string)b.Attribute("Year")).Distinct().OrderByDescending(y => y).Select(y => new XElement("Year", y)));
            var ofYear = BaseVehicles.Where(b => (string)b.Attribute("Year") == p[1]);
            if (p.Length == 3)
                return new XElement("Makes", ofYear.GroupBy(b => (string)b.Attribute("MakeID")).Select(g => new XElement("VehicleMake",
                    new XElement("MakeID", g.Key), new XElement("MakeName", (string)g.First().Attribute("Make")))));
            var ofMake = ofYear.Where(b => (string)b.Attribute("MakeID") == p[3]);
            if (p.Length == 5)
                return new XElement("Models", ofMake.Select(b => new XElement("VehicleModelItem",
                    new XElement("ModelID", (string)b.Attribute("ModelID")), new XElement("ModelName", (string)b.Attribute("Model")),
                    new XElement("SubModels", b.Elements("Config").GroupBy(c => (string)c.Attribute("SubModelID")).Select(g => new XElement("VehicleSubModel",
                        new XElement("SubModelID", g.Key), new XElement("SubModelName", (string)g.First().Attribute("SubModel"))))))));
            var ofModel = ofMake.Where(b => (string)b.Attribute("ModelID") == p[5]).SelectMany(b => b.Elements("Config"));
            switch (p.Length == 7 ? p[6] : "")
            {
                case "Engines":
                    return new XElement("Engines", ofModel.Where(c => Matches(c, "SubModelID", query, "SM")).GroupBy(c => (string)c.Attribute("EngineID"))
                        .Select(g => new XElement("EngineInfo", new XElement("EngineID", g.Key), new XElement("Description", (string)g.First().Attribute("Engine")))));
                case "Vehicles":
                    return new XElement("Vehicles", ofModel.Where(c => Matches(c, "SubModelID", query, "SM") && Matches(c, "EngineID", query, "EN"))
                        .Select(c => new XElement("Vehicle", new XElement("CountryID", A(c, "CountryID")), new XElement("Description", A(c, "Country")),
                            new XElement("BaseVehicleID", A(c, "ID")))));
                case "BaseVehicle":
                    return new XElement("BaseVehicle", ofModel.Select(c => new XElement("BaseVehicleID", A(c, "ID"))).FirstOrDefault());
            }
            return null;
        }

        private static bool Matches(XElement e, string attribute, Dictionary<string, string> query, string key)
        {
            return !query.ContainsKey(key) || query[key] == (string)e.Attribute(attribute);
        }

        private XElement Search(string by, Dictionary<string, string> query)
        {
            IEnumerable<XElement> configs;
            if (by == "ByVIN")
            {
                string vin = (query.ContainsKey("VIN") ? query["VIN"] : "").ToUpperInvariant();
                configs = Configs(b => vin.Length >= 8 && vin.StartsWith((string)b.Attribute("VIN")));
            }
            else
            {
                var words = (query.ContainsKey("SearchTerm") ? query["SearchTerm"] : "").Split(' ').Where(w => w != "").ToList();
                configs = Configs(b => true).Where(c => words.Count > 0 && words.All(w => Describe(c).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0));
            }
            var items = configs.Select(c => new XElement("VehicleSearchItem",
                new XElement("BaseVehicleID", A(c, "ID")), new XElement("Year", A(c, "Year")),
                new XElement("MakeID", A(c, "MakeID")), new XElement("MakeName", A(c, "Make")),
                new XElement("ModelID", A(c, "ModelID")), new XElement("ModelName", A(c, "Model")),
                new XElement("SubModelID", A(c, "SubModelID")), new XElement("SubModelName", A(c, "SubModel")),
                new XElement("EngineID", A(c, "EngineID")), new XElement("EngineDescription", A(c, "Engine")),
                new XElement("CountryID", A(c, "CountryID")), new XElement("CountryDescription", A(c, "Country"))));
            return Page("VehicleSearchRs", "Vehicles", items.ToList(), query, 2, null);
        }

        private static string Describe(XElement config)
        {
            return string.Join(" ", new[] { "Year", "Make", "Model", "SubModel", "Engine", "Country" }.Select(a => A(config, a)));
        }

        #endregion

        #region Content

        private object Vehicle(string baseVehicleId, string[] p, Dictionary<string, string> query)
        {
            var baseVehicle = BaseVehicles.SingleOrDefault(b => (string)b.Attribute("ID") == baseVehicleId);
            if (baseVehicle == null)
                return null;
            string rest = string.Join("/", p);
            if (rest == "Vehicles/Attributes/Configurations")
                return Page("VehicleConfigurationsRs", "Configurations", new List<XElement>(), query, 10, Configurations(baseVehicle, query, null));
            if (p[0] != "Content")
                return null;
            rest = string.Join("/", p.Skip(1));
            var document = baseVehicle.Elements("Document").FirstOrDefault(d => rest.StartsWith((string)d.Attribute("Path")));
            if (document != null)
                return File.ReadAllBytes(Path.Combine(_dataPath, (string)document.Attribute("File")));

            var group = baseVehicle.Elements("Items").FirstOrDefault(g => (string)g.Attribute("Path") == rest);
            if (group == null)
                return null;
            var items = group.Elements("Item").Where(i => IsFor(i, query)).ToList();
            var minorIds = MinorKeys.ToDictionary(k => k, k => items.Select(i => (string)i.Attribute(k)).Where(v => v != null).Distinct().ToList());
            XElement attributes = Configurations(baseVehicle, query, minorIds);
            string list = (string)group.Attribute("List");
            if (list == null)
                return new XElement((string)group.Attribute("Root"), attributes, items.SelectMany(i => i.Elements()));
            return Page((string)group.Attribute("Root"), list, items.SelectMany(i => i.Elements()).ToList(), query, (int?)group.Attribute("PageSize") ?? 50, attributes);
        }

        /// <summary>
        /// An item answers a query when each of its filters that the query names has the query's value; one without a
        /// SearchTerm filter answers a search term where each of its words occurs in the item's text
        /// </summary>
        private static bool IsFor(XElement item, Dictionary<string, string> query)
        {
            string text = string.Join(" ", item.DescendantNodes().OfType<XText>().Select(t => t.Value));
            if (item.Attribute("SearchTerm") == null && query.ContainsKey("SearchTerm")
                && !query["SearchTerm"].Split(' ').All(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                return false;
            return item.Attributes().All(a => !query.ContainsKey(a.Name.LocalName) || query[a.Name.LocalName] == a.Value
                || a.Value.Split(' ').Contains(query[a.Name.LocalName]));
        }

        /// <summary>
        /// The base vehicle's minor attributes, less the options other than the chosen ones, and, for content, less
        /// the options that no item answering the query has
        /// </summary>
        private static XElement Configurations(XElement baseVehicle, Dictionary<string, string> query, Dictionary<string, List<string>> itemIds)
        {
            var attributes = new XElement(baseVehicle.Element("Attributes"));
            foreach (var info in attributes.Elements().Elements().ToList())
            {
                string key = (string)info.Attribute("Key");
                string id = info.Elements().First().Value;
                if ((query.ContainsKey(key) && query[key] != id) || (itemIds != null && !itemIds[key].Contains(id)))
                    info.Remove();
                else
                    info.Attribute("Key").Remove();
            }
            return attributes;
        }

        /// <summary>
        /// One page (pageIndex) of the items in the envelope, with the paging header
        /// </summary>
        private static XElement Page(string root, string list, List<XElement> items, Dictionary<string, string> query, int pageSize, XElement attributes)
        {
            int pageIndex = query.ContainsKey("pageIndex") ? int.Parse(query["pageIndex"]) : 0;
            int start = pageIndex * pageSize;
            var page = items.Skip(start).Take(pageSize).ToList();
            return new XElement(root,
                new XElement("Header", new XElement("StartIndex", start), new XElement("EndIndex", start + Math.Max(page.Count, 1) - 1), new XElement("TotalItemCount", items.Count)),
                new XElement("Body", attributes, new XElement(list, page)));
        }

        #endregion
    }
}
