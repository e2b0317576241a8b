/*
 * The example host's part for 001_mellarel: it makes a MellarelClient as the host does, makes one
 * request and prints each event the client raises, with its arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using mellarel;
using mellarel.Docs;
using mellarel.WS;

namespace Example
{
    /// <summary>
    /// Turns the client's and PDF writer's event-based replies into blocking calls: every public
    /// event of both is hooked to OnEvent, and Write waits for the next one. Run carries out one
    /// command from the command line.
    /// </summary>
    public class MellarelHost
    {
        /// <summary>
        /// Program.Main sends any first argument found here to Run. A name that has no case in
        /// Run's switch makes no request, and Run then returns 0.
        /// </summary>
        public static readonly string[] Commands = { "test", "years", "makes", "models", "engines", "countries", "vin", "term", "partial", "autonav",
            "image", "taxonomies", "summaries", "related", "search", "details", "recalls", "maint-nav", "maint-lookup",
            "docs", "dtc-refset", "dtc-tests", "vector", "follow", "follow-doc", "pdf-html", "pdf-docs", "pdf-maint", "pdf-combine" };

        /// <summary>
        /// OnEvent sets this and Write resets it and waits on it. Because it is an AutoResetEvent,
        /// one WaitOne takes up one Set.
        /// </summary>
        private readonly AutoResetEvent _raised = new AutoResetEvent(false);
        /// <summary>
        /// Index 0 holds the event's name and the rest hold its arguments. Each event overwrites
        /// it, so it always holds the latest event only.
        /// </summary>
        private object[] _lastArgs;
        /// <summary>
        /// Only Run sets this. Callers that go straight to Request or Write get the ExceptionThrown
        /// event's arguments back instead of the process ending.
        /// </summary>
        private bool _exitOnException;

        public mellarel.Settings Settings { get; private set; }
        public MellarelClient Client { get; private set; }
        public mellarel.PdfWriter.PdfWriter PdfWriter { get; private set; }
        public RelatedDocsHandler DocsHandler { get; private set; }

        /// <summary>
        /// The host's settings for the MELLAREL web service: MELLAREL_URL, MELLAREL_PUBLIC_KEY, MELLAREL_PRIVATE_KEY
        /// (defaults: the stand-in on port 8642), pages under the temp folder
        /// </summary>
        public static mellarel.Settings MakeSettings()
        {
            var settings = new mellarel.Settings
            {
                WSRootUrl = Environment.GetEnvironmentVariable("MELLAREL_URL") ?? "http://127.0.0.1:8642",
                PublicKey = Environment.GetEnvironmentVariable("MELLAREL_PUBLIC_KEY") ?? "StandInPublic",
                PrivateKey = Environment.GetEnvironmentVariable("MELLAREL_PRIVATE_KEY") ?? "StandInPrivateKey"
            };
            // The pages and cache folders go under one subfolder of the user's temp folder. The
            // other two paths are the working folder.
            string temp = Path.Combine(Path.GetTempPath(), "mellarel-example");
            settings.SetPaths(Environment.CurrentDirectory, Path.Combine(temp, "pages"), Environment.CurrentDirectory, Path.Combine(temp, "cache"));
            return settings;
        }

        /// <summary>
        /// With this constructor the MELLAREL_* environment variables decide the settings.
        /// </summary>
        public MellarelHost() : this(MakeSettings()) { }

        public MellarelHost(mellarel.Settings settings)
        {
            Settings = settings;
            Client = new MellarelClient();
            Client.SetSettings(settings);
            DocsHandler = new RelatedDocsHandler();
            DocsHandler.Init(settings.TempPath);
            PdfWriter = new mellarel.PdfWriter.PdfWriter();
            PdfWriter.Init("", settings.TempPath);
            // The handlers are attached only after the client and writer have been set up, so only
            // events raised from here on reach OnEvent.
            Attach(Client);
            Attach(PdfWriter);
        }

        /// <summary>
        /// Prints each event of the source, as the host's handlers receive them
        /// </summary>
        private void Attach(object source)
        {
            // GetEvents returns public events only. Each one gets its own handler, compiled at run
            // time, so any delegate signature can be printed.
            foreach (EventInfo info in source.GetType().GetEvents())
            {
                // The lambda's parameters copy the delegate's Invoke signature. For example, an
                // event of type Action<string, int> gives two parameters, a string and an int.
                var parameters = info.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                // The body calls the private OnEvent with the event's name and an object array of
                // the arguments. Expression.Convert boxes value-type arguments so they fit in that
                // array.
                var call = Expression.Call(Expression.Constant(this), typeof(MellarelHost).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance),
                    Expression.Constant(info.Name), Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
                // The lambda is compiled to the event's exact delegate type, because
                // AddEventHandler needs that type.
                info.AddEventHandler(source, Expression.Lambda(info.EventHandlerType, call, parameters).Compile());
            }
        }

        private void OnEvent(string name, object[] args)
        {
            // String arguments are printed in quotes and all others through their ToString. For
            // example, the arguments {"a", 3} print as Name("a", 3).
            Console.WriteLine(name + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")");
            // The name is put first, so index 1 is the event's first argument. PdfOfPage and
            // PdfOfMaintenance read that index as a file path.
            _lastArgs = new object[] { name }.Concat(args).ToArray();
            // The signal is set only after _lastArgs is assigned, so a waiter woken by it reads
            // this event's arguments.
            _raised.Set();
        }

        /// <summary>
        /// Makes the request and waits for its event: the event's name and arguments
        /// </summary>
        public object[] Request(Action<MellarelClient> request)
        {
            // Request goes through Write and ignores the writer argument, so both share one wait,
            // one timeout and one exit rule.
            return Write(w => request(Client));
        }

        /// <summary>
        /// Has the PDF writer write and waits for its event
        /// </summary>
        public object[] Write(Action<mellarel.PdfWriter.PdfWriter> write)
        {
            // Resetting before the call keeps a leftover signal from an earlier event from being
            // taken as this call's reply. An event raised synchronously inside the call still
            // counts, because it sets the signal after the reset.
            _raised.Reset();
            write(PdfWriter);
            // Only the first event wakes this wait. If a request raises several events, the value
            // returned is whichever arrived last before the read.
            if (!_raised.WaitOne(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("no event");
            // When Run is driving, a failed request ends the process here with exit code 1, and
            // Run's own return is never reached.
            if (_exitOnException && (string)_lastArgs[0] == "ExceptionThrown")
                Environment.Exit(1); // a command stops at its first failed request
            return _lastArgs;
        }

        /// <summary>
        /// The first vehicle of the VIN
        /// </summary>
        public MotorVehicle Vehicle(string vin)
        {
            // The reply is read from Client.Vehicles after the event has come back. Run uses this
            // method through the delegate v, so each v(a[0]) costs one extra VIN request.
            Request(c => c.RequestVehiclesByVin(vin, false, 0));
            if (Client.Vehicles.Length == 0)
                throw new ArgumentException("no vehicle of VIN " + vin);
            return Client.Vehicles[0];
        }

        /// <summary>
        /// Runs the year, make, model, submodel and engine lookups as far as the names given, then the countries
        /// </summary>
        public MotorVehicle Ymme(string[] names)
        {
            // Each lookup needs the choice made in the step before, so the count of names decides
            // how far the chain goes. For example, {"2015", "Ford"} prints years and makes, sets
            // the make, prints models and stops.
            var vehicle = new MotorVehicle();
            Request(c => c.RequestYears(1));
            Console.WriteLine("  years: " + string.Join(", ", Client.Years));
            if (names.Length < 1) return vehicle;
            vehicle.Year = names[0];
            Request(c => c.RequestMakes(vehicle, 2));
            Console.WriteLine("  makes: " + string.Join(", ", Client.Makes.Select(m => m.Description)));
            if (names.Length < 2) return vehicle;
            // Single throws if no make, or more than one make, has exactly that description.
            vehicle.Make = Client.Makes.Single(m => m.Description == names[1]);
            Request(c => c.RequestModels(vehicle, 3));
            Console.WriteLine("  models: " + string.Join(", ", Client.Models.Select(m => m.Description + " (" + string.Join(", ", m.SubModels.Select(s => s.Description)) + ")")));
            // The model is set only when a submodel name is given too. Three names print the
            // models and return with only year and make set.
            if (names.Length < 4) return vehicle;
            vehicle.Model = Client.Models.Single(m => m.Description == names[2]);
            // FindIndex gives -1 when no submodel has the fourth name.
            vehicle.Model.SetSelectedSubModel(vehicle.Model.SubModels.ToList().FindIndex(s => s.Description == names[3]));
            Request(c => c.RequestEngines(vehicle, 4));
            Console.WriteLine("  engines: " + string.Join(", ", Client.Engines.Select(e => e.Description)));
            if (names.Length < 5) return vehicle;
            vehicle.Engine = Client.Engines.Single(e => e.Description == names[4]);
            Request(c => c.RequestCountries(vehicle, 5));
            Console.WriteLine("  countries: " + string.Join(", ", Client.Countries.Select(e => e.Description)) + "; vehicle: " + vehicle.Description);
            return vehicle;
        }

        /// <summary>
        /// The variable a holds the command's own arguments. Any a[i] that is not given throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int Run(string[] args)
        {
            string[] a = args.Skip(1).ToArray();
            Func<string, MotorVehicle> v = Vehicle;
            _exitOnException = true;
            switch (args[0])
            {
                case "test": Request(c => c.RequestTest(0)); Console.WriteLine("CanConnect: " + Client.CanConnect(true)); break;
                // All five commands run the same chain. How far it goes depends only on how many
                // names follow, not on which of the five words was used.
                case "years": case "makes": case "models": case "engines": case "countries": Ymme(a); break;
                case "vin": Request(c => c.RequestVehiclesByVin(a[0], false, 0)); PrintVehicles(); break;
                case "term": Request(c => c.RequestVehiclesByTerm(a[0], false, 0)); PrintVehicles(); break;
                case "partial": Request(c => c.RequestVehiclesByPartialVehicle(Partial(a), false, 0)); PrintVehicles(); break;
                case "autonav": Request(c => c.RequestAutoNavigation(a[0], a.Length > 1 ? a[1] : "", false, 0)); PrintVehicles(); break;
                case "image": Request(c => c.RequestVehicleImage(v(a[0]), 0)); break;
                case "taxonomies": Request(c => c.RequestTaxonomies(v(a[0]), a[1], 0)); break;
                // a[1] is passed as both the third and the last argument. a[3] is optional and
                // defaults to "".
                case "summaries": Request(c => c.RequestSummaries(v(a[0]), a[2], a.Length > 3 ? a[3] : "", a[1], 0, a[1])); break;
                case "related": Request(c => c.RequestSummariesRelatedTo(v(a[0]), a[2], a[1], a[3], 0, a[1])); break;
                case "search": Request(c => c.RequestSummariesBySearchTerm(v(a[0]), a[1], a.Length > 2 ? a[2] : "", 0, a[1])); break;
                case "details": Request(c => c.RequestDetails(v(a[0]), a[1], a[2], a.Length > 3 ? a[3] : "", a.Length > 4 ? a[4] : "", 0, false)); break;
                case "recalls": Request(c => c.RequestRecalls(v(a[0]), 0)); break;
                case "maint-nav": Request(c => c.RequestMaintenanceSchedulesNavigation(v(a[0]), a[1], 0)); break;
                case "maint-lookup": Request(c => c.RequestMaintenanceSchedulesLookup(v(a[0]), a[1], a[2], a[3], 0)); break;
                // The image request is made, and its event is waited for, before the documents
                // request is sent.
                case "docs": Request(c => c.RequestVehicleImage(v(a[0]), 0)); Request(c => c.RequestDocumentsViaDetail(a[1], DocsHandler, 0)); break;
                case "dtc-refset": Request(c => c.RequestDTCReferenceSet(v(a[0]), a[1], DocsHandler, 0)); break;
                case "dtc-tests": Request(c => c.RequestDTCSAESystemTests(v(a[0]), a[1], DocsHandler, 0)); break;
                case "vector": Request(c => c.RequestVectorImages(v(a[0]), a[1], a[2], DocsHandler, 0, 1)); break;
                // Without a third argument the target is a new empty file that
                // Path.GetTempFileName creates.
                case "follow": Request(c => c.FollowLink(v(a[0]), a[1], a.Length > 2 ? a[2] : Path.GetTempFileName(), true, 0)); break;
                case "follow-doc": Request(c => c.FollowDocumentLink(v(a[0]), a[1], a.Length > 2 ? a[2] : "Document", 0)); break;
                case "pdf-html": PdfOfPage(v(a[0]), a[1]); break;
                // The reference-set request fills DocsHandler, and only then is the PDF generated
                // from it.
                case "pdf-docs": Request(c => c.RequestDTCReferenceSet(v(a[0]), a[1], DocsHandler, 0)); Write(w => w.GeneratePdfForDocs(Client, DocsHandler, a[2], 1)); break;
                case "pdf-maint": PdfOfMaintenance(v(a[0]), a[1]); break;
                // The first argument is the output and the rest are the inputs. The array is
                // passed by ref, so CombinePdfs may replace it. No event is waited for here.
                case "pdf-combine": string[] pdfs = a.Skip(1).ToArray(); Console.WriteLine("CombinePdfs: " + PdfWriter.CombinePdfs(a[0], ref pdfs)); break;
            }
            // Returns 1 when the latest recorded event is ExceptionThrown, and 0 otherwise,
            // including when no event arrived.
            return _lastArgs != null && (string)_lastArgs[0] == "ExceptionThrown" ? 1 : 0;
        }

        /// <summary>
        /// The specifications page of the vehicle with the documents it links to, in one PDF
        /// </summary>
        public object[] PdfOfPage(MotorVehicle vehicle, string pdfFilename)
        {
            // The first argument of the reply event is cast to a string and used as the path of
            // the page file.
            string page = (string)Request(c => c.RequestSummaries(vehicle, "5", "51", "Specifications", 0, "Specifications"))[1];
            // the host records the documents that the page links to
            DocsHandler.Init(Settings.TempPath);
            // Group 1 runs to the next '&' and group 2 to the next double quote, so links are
            // found only inside double-quoted attributes. For example,
            // ...fullLink=a/b&documentName=Wiring%20Diagram" gives the link "a/b" and the name
            // "Wiring Diagram". Only the name is percent-decoded.
            foreach (System.Text.RegularExpressions.Match link in System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(page), "mellarelLinkDocument://\\?fullLink=([^&]*)&documentName=([^\"]*)"))
                DocsHandler.AddDocLink(link.Groups[1].Value, Uri.UnescapeDataString(link.Groups[2].Value));
            return Write(w => w.GeneratePdfForHtml(Client, DocsHandler, page, pdfFilename, 1));
        }

        /// <summary>
        /// The maintenance schedules at 30,000 miles: the page's body in a PDF
        /// </summary>
        public object[] PdfOfMaintenance(MotorVehicle vehicle, string pdfFilename)
        {
            // The lookup arguments are fixed: "Miles", "30000" and "Normal". The reply's first
            // argument is the path of the page to read.
            string page = File.ReadAllText((string)Request(c => c.RequestMaintenanceSchedulesLookup(vehicle, "Miles", "30000", "Normal", 0))[1]);
            // The PDF is given the text from the first "<table>" up to, but not including, the
            // last "</body>". If either tag is missing, IndexOf gives -1 and Substring throws
            // ArgumentOutOfRangeException.
            int start = page.IndexOf("<table>");
            return Write(w => w.GeneratePdfForMaintHtmlString(page.Substring(start, page.LastIndexOf("</body>") - start), pdfFilename, 1));
        }

        /// <summary>
        /// A vehicle of which the host knows the year and the texts of make, model and engine
        /// </summary>
        private static MotorVehicle Partial(string[] a)
        {
            // a[0] is the year and a[1] the make text, and both are required. A missing model or
            // engine becomes one made from "".
            var vehicle = new MotorVehicle { Year = a[0] };
            vehicle.Make = new Make(a[1]);
            vehicle.Model = new Model(a.Length > 2 ? a[2] : "");
            vehicle.Engine = new Engine(a.Length > 3 ? a[3] : "");
            return vehicle;
        }

        private void PrintVehicles()
        {
            // A null Vehicles array is treated as no vehicles.
            foreach (MotorVehicle vehicle in Client.Vehicles ?? new MotorVehicle[0])
                Console.WriteLine("  " + vehicle.Description + "  (base vehicle " + vehicle.BaseVehicleId + ")");
        }
    }
}
