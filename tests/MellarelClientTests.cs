/*
 * Runs the client's requests over HTTP against the service that StandIn starts, then checks the
 * events raised and the pages written. StandIn is an xUnit class fixture: one service serves every
 * test of the class and is stopped on Dispose. Each Settings call points at that service with its
 * keys and a fresh temporary folder. MellarelHost.Request returns the raised event as an object
 * array, holding the event name first and then its values. In the arrays compared whole, the last
 * value is the number passed to the request. Where a request opens a dialog, the answer uses
 * BeginInvoke, so the controls are changed on the thread that owns them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Example;
using mellarel.WS;
using MellarelService;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The MELLAREL stand-in, started in-process for the tests of a class
    /// </summary>
    public class StandIn : IDisposable
    {
        /// <summary>
        /// The port is fixed. The cache test starts its own service on 8644, so stopping that one
        /// leaves this one running.
        /// </summary>
        public readonly Service Service = new Service(8643);

        public StandIn()
        {
            Service.Start();
        }

        public void Dispose()
        {
            Service.Stop();
        }

        /// <summary>
        /// A null key takes the service's private key, and any other value, such as "wrong", breaks
        /// the signature. Each call makes a new temporary folder, passed as both the first and
        /// third path, with pages and cache beneath it. Settings from different calls therefore
        /// share no files.
        /// </summary>
        public mellarel.Settings Settings(string privateKey = null)
        {
            var settings = new mellarel.Settings { WSRootUrl = Service.RootUrl, PublicKey = Service.PublicKey, PrivateKey = privateKey ?? Service.PrivateKey };
            string temp = Path.Combine(Path.GetTempPath(), "mellarel-" + Guid.NewGuid().ToString("N"));
            settings.SetPaths(temp, Path.Combine(temp, "pages"), temp, Path.Combine(temp, "cache"));
            return settings;
        }
    }

    /// <summary>
    /// MellarelClient's requests as the example host makes them, over HTTP against the stand-in service
    /// </summary>
    public class MellarelClientTests : IClassFixture<StandIn>
    {
        /// <summary>
        /// The vehicles found for this VIN all carry base vehicle 5001, as the VIN test asserts.
        /// </summary>
        private const string F150_VIN = "1FTEW1E80FFA00001";
        private readonly StandIn standIn;
        private readonly MellarelHost host;

        /// <summary>
        /// xUnit passes the one shared fixture, while each test gets a new host with its own
        /// folders.
        /// </summary>
        public MellarelClientTests(StandIn standIn)
        {
            this.standIn = standIn;
            host = new MellarelHost(standIn.Settings());
        }

        /// <summary>
        /// The event is checked not to be ExceptionThrown before reading. This way a failed request
        /// is reported as that event and not as a file error. The path is read from index 1 unless
        /// told otherwise.
        /// </summary>
        private string Page(object[] raised, int index = 1)
        {
            Assert.NotEqual("ExceptionThrown", raised[0]);
            return File.ReadAllText((string)raised[index]);
        }

        [Fact]
        public void TestAndCanConnectCheckTheSignature()
        {
            // The right key gives true with an empty message and 7 back. A wrong private key gives
            // false with the Unauthorized message, and CanConnect follows the same result.
            Assert.Equal(new object[] { "TestReturned", true, "", 7 }, host.Request(c => c.RequestTest(7)));
            Assert.True(host.Client.CanConnect(true));

            var wrongKey = new MellarelHost(standIn.Settings("wrong"));
            Assert.Equal(new object[] { "TestReturned", false, "Unauthorized. The request's signature or date is not valid.", 8 }, wrongKey.Request(c => c.RequestTest(8)));
            Assert.False(wrongKey.Client.CanConnect(true));
        }

        [Fact]
        public void YearMakeModelEngineThenTheUserPicksTheCountry()
        {
            MotorVehicle vehicle = null;
            // The answer picks the second country, Canada, and clicks the dialog's only button.
            // The assertions after it check each list the client fetched along the way.
            Ui.AnsweringInBackground(() => vehicle = host.Ymme(new[] { "2015", "Ford", "F-150", "XLT", "3.5L V6 GAS FI" }),
                f => f.BeginInvoke(new Action(() => { Ui.Field<ComboBox>(f, "cmboCountries").SelectedIndex = 1; f.Controls.OfType<Button>().Single().PerformClick(); })));
            Assert.Equal(new[] { "2015", "2012" }, host.Client.Years);
            Assert.Equal(new[] { "Ford" }, host.Client.Makes.Select(m => m.Description));
            Assert.Equal(new[] { "F-150", "Fusion" }, host.Client.Models.Select(m => m.Description));
            Assert.Equal(new[] { "XLT", "Lariat" }, host.Client.Models[0].SubModels.Select(s => s.Description));
            Assert.Equal(new[] { "United States", "Canada" }, host.Client.Countries.Select(c => c.Description));
            // Spacing is compared exactly: two spaces before the engine and four before the
            // country.
            Assert.Equal("2015 Ford F-150 XLT  3.5L V6 GAS FI    Canada", vehicle.Description);
            Assert.True(vehicle.IsValid());
        }

        [Fact]
        public void VehiclesByVinAndByTermAcrossPages()
        {
            // The VIN yields three vehicles, in the order Lariat, XLT, XLT.
            host.Request(c => c.RequestVehiclesByVin(F150_VIN, false, 1));
            Assert.Equal(new[] { "Lariat", "XLT", "XLT" }, host.Client.Vehicles.Select(v => v.SubModel.Description));
            Assert.All(host.Client.Vehicles, v => Assert.Equal("5001", v.BaseVehicleId));

            // five vehicles come in three pages
            host.Request(c => c.RequestVehiclesByTerm("ford", false, 2));
            // Vehicles holds the total over all pages, not only the first page's.
            Assert.Equal(5, host.Client.Vehicles.Length);
            // This two-word term matches a single vehicle, whose full description is checked.
            host.Request(c => c.RequestVehiclesByTerm("fusion turbo", false, 3));
            Assert.Equal("2015 Ford Fusion SE  1.5L L4 GAS TURBO    United States", host.Client.Vehicles.Single().Description);

            // An unknown VIN and a blank term both leave Vehicles empty; Assert.Empty would fail
            // on null.
            host.Request(c => c.RequestVehiclesByVin("ZZZZZZZZZZZZZZZZZ", false, 4));
            Assert.Empty(host.Client.Vehicles);
            host.Request(c => c.RequestVehiclesByTerm(" ", false, 5));
            Assert.Empty(host.Client.Vehicles);
        }

        [Fact]
        public void ImageTaxonomiesAndSummariesOfTheVehicle()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            // The image event carries the saved file's path at index 1.
            Assert.True(File.Exists((string)host.Request(c => c.RequestVehicleImage(f150, 1))[1]));

            string taxonomies = Page(host.Request(c => c.RequestTaxonomies(f150, "EstimatedWorkTimes", 2)));
            Assert.Contains("Disc Brakes", taxonomies);
            Assert.Contains("Lubrication", taxonomies);

            string locations = Page(host.Request(c => c.RequestSummaries(f150, "3", "", "ComponentLocations", 3, "Locations")));
            // Locations for system 3 keep their order, the ABS module before the fluid sensor, and
            // the oil pressure sensor is left out.
            Assert.True(locations.IndexOf("ABS Module") < locations.IndexOf("Brake Fluid Level Sensor"));
            Assert.DoesNotContain("Oil Pressure Sensor", locations);
        }

        [Fact]
        public void RecallsAreCountedOverPagesAndFilteredBySubModel()
        {
            MotorVehicle lariat = host.Vehicle(F150_VIN);
            // The count at index 2 covers every page of recalls: 2 for this vehicle.
            object[] raised = host.Request(c => c.RequestRecalls(lariat, 1));
            Assert.Equal(2, raised[2]);
            Assert.Contains("Seat belt pretensioner", Page(raised));

            // The second vehicle of the VIN list, an XLT by the order checked in the VIN test,
            // gets a count of 1.
            MotorVehicle xlt = host.Client.Vehicles[1];
            Assert.Equal(1, host.Request(c => c.RequestRecalls(xlt, 2))[2]);
        }

        [Fact]
        public void AnAmbiguousCabTypeIsClarifiedAndTheRequestRunsAgain()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            object[] raised = null;
            // The answer selects the second cab option and closes with OK. The page must then hold
            // BRF-2220 and BRK-0230 but not BRF-1210.
            Ui.AnsweringInBackground(() => raised = host.Request(c => c.RequestDetails(f150, "EstimatedWorkTimes", "E100", "3", "31", 1, false)),
                f => f.BeginInvoke(new Action(() => { Ui.Field<ListBox>(f, "lbOptions").SelectedIndex = 1; f.DialogResult = DialogResult.OK; })));
            string page = Page(raised);
            Assert.Contains("Brake Pads, Front - Replace", page);
            Assert.Contains("BRF-2220", page);
            Assert.Contains("BRK-0230", page);
            Assert.DoesNotContain("BRF-1210", page);

            // the choice stays with the vehicle
            Assert.Contains("BRF-2220", Page(host.Request(c => c.RequestDetails(f150, "EstimatedWorkTimes", "E100", "3", "31", 2, false))));
        }

        [Fact]
        public void DocumentsOfADetailAreDownloadedAndWrapped()
        {
            host.Request(c => c.RequestVehicleImage(host.Vehicle(F150_VIN), 1));
            // The detail path names base vehicle 5001 and location C300. Its documents come back
            // as paths joined by '|', and the detail's title is at index 2.
            object[] raised = host.Request(c => c.RequestDocumentsViaDetail("/Information/Vehicles/Attributes/BaseVehicleID/5001/Content/Details/Of/ComponentLocations/C300", host.DocsHandler, 2));
            Assert.Equal("Brake Fluid Level Sensor", raised[2]);
            // Two paths come back, and the second holds the master cylinder text.
            string[] pages = ((string)raised[1]).Split('|');
            Assert.Equal(2, pages.Length);
            Assert.Contains("Master cylinder", File.ReadAllText(pages[1]));
        }

        [Fact]
        public void AFailingRequestRaisesExceptionThrown()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            // The service answers R9 with Not found. The event is ExceptionThrown, with the
            // message at index 1 and the request number at index 2.
            object[] raised = host.Request(c => c.RequestDetails(f150, "Recalls", "R9", "", "", 3, false));
            Assert.Equal("ExceptionThrown", raised[0]);
            Assert.StartsWith("Not found.", (string)raised[1]);
            Assert.Equal(3, raised[2]);
        }

        [Fact]
        public void CachedAnswersServeWithoutTheService()
        {
            // A second service on its own port, so that stopping it leaves the fixture's service
            // to the other tests.
            var service = new Service(8644);
            service.Start();
            var settings = standIn.Settings();
            settings.WSRootUrl = service.RootUrl;
            settings.UseCache = true;
            var cached = new MellarelHost(settings);
            // With UseCache set, this first request reaches the live service.
            cached.Request(c => c.RequestYears(1));
            service.Stop();
            // After the stop, the same request still returns YearsReturned with the same years.
            Assert.Equal("YearsReturned", cached.Request(c => c.RequestYears(2))[0]);
            Assert.Equal(new[] { "2015", "2012" }, cached.Client.Years);
        }

        /// <summary>
        /// This is the path prefix for base vehicle 5001's content, used by the link tests.
        /// </summary>
        private const string CONTENT = "/Information/Vehicles/Attributes/BaseVehicleID/5001/Content/";

        private static string Text(string page)
        {
            // Every tag becomes a space, then each run of whitespace becomes one space. For
            // example, "<td>Oil</td>\n<td>6.0</td>" gives " Oil 6.0 ", so assertions can match
            // text across table cells.
            return System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(page, "<[^>]*>", " "), "\\s+", " ");
        }

        [Fact]
        public void SpecificationsAreGroupedWithTheirDocumentsAndProcedures()
        {
            string page = Text(Page(host.Request(c => c.RequestSummaries(host.Vehicle(F150_VIN), "5", "51", "Specifications", 1, "Specifications"))));
            // This is a regular expression, so each dot matches any character.
            Assert.Matches("Capacity Engine Oil .* 6.0 Quart", page);
            Assert.Contains("Fill to the full mark.", page);
            // The capacity group comes before the torque group on the page.
            Assert.True(page.IndexOf("Capacity") < page.IndexOf("Turning Torque"));
            // the plug's first application has no value: the table's columns come from the next
            Assert.Contains("Oil Drain Plug Qualifiers Base Value Notes Steel pan 20 lb-ft", page);
        }

        [Fact]
        public void FluidsOfTheSystemAndOfAnEstimate()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            // System 3's fluids tab holds brake fluid but not engine oil. The related-to request
            // for estimate E100 finds brake fluid as well.
            string tab = Text(Page(host.Request(c => c.RequestSummaries(f150, "3", "", "Fluids", 1, "Fluids"))));
            Assert.Contains("Brake Fluid", tab);
            Assert.DoesNotContain("Engine Oil", tab);
            Assert.Contains("Brake Fluid", Text(Page(host.Request(c => c.RequestSummariesRelatedTo(f150, "E100", "Fluids", "EstimatedWorkTimes", 3, "Fluids")))));

            object[] raised = null;
            // Here the dialog is closed with OK without changing the selection.
            Ui.AnsweringInBackground(() => raised = host.Request(c => c.RequestDetails(f150, "EstimatedWorkTimes", "E100", "3", "31", 2, false)),
                f => f.BeginInvoke(new Action(() => f.DialogResult = DialogResult.OK)));
            string estimate = Page(raised);
            // the fluid's row: its capacity and unit from the specification, its price
            Assert.Matches("ewtFluidApp ewtItem' partId='77'.*partNumber='PM-20' price='[^']*8.95'", estimate);
            // The default quantity of 12 is checked apart from the row, and the page links to
            // application E100's vector images.
            Assert.Contains("defaultQuantity='12'", estimate);
            Assert.Contains("vectorImages?applicationId=E100", estimate);
        }

        [Fact]
        public void MaintenanceSchedulesByIntervalIndicatorAndSearch()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            // After Text, the intervals are followed by the indicators section in this order.
            string navigation = Text(Page(host.Request(c => c.RequestMaintenanceSchedulesNavigation(f150, "Normal", 1))));
            Assert.Contains("7500 miles 30000 miles Indicators Oil life monitor low", navigation);

            // The 30000-mile interval keeps its own services only, so tire rotation is absent.
            string interval = Text(Page(host.Request(c => c.RequestMaintenanceSchedulesLookup(f150, "Miles", "30000", "Normal", 2))));
            Assert.Contains("Every 30,000 miles / 48,000 km / 36 mos", interval);
            Assert.Contains("Engine Oil and Filter - Change", interval);
            Assert.DoesNotContain("Tires - Rotate", interval);
            // each schedule of an application with its own notes
            Assert.Contains("At 30,000 miles / 48,000 km / 0 mos Replace the drain plug gasket.", interval);

            // the indicator's schedules differ by wheelbase: the user picks the long one
            object[] raised = null;
            // The second list entry is selected and OK is set, so the page shows the
            // long-wheelbase schedule.
            Ui.AnsweringInBackground(() => raised = host.Request(c => c.RequestMaintenanceSchedulesLookup(f150, "Indicator", "Oil life monitor low", "Normal", 3)),
                f => f.BeginInvoke(new Action(() => { Ui.Field<ListBox>(f, "lbOptions").SelectedIndex = 1; f.DialogResult = DialogResult.OK; })));
            Assert.Contains("Oil life monitor low Long wheelbase: every 5,000 miles.", Text(Page(raised)));

            // The term "filter" keeps both filter services and leaves out the tire service.
            string found = Text(Page(host.Request(c => c.RequestSummariesBySearchTerm(f150, "MaintenanceSchedules", "filter", 4, ""))));
            Assert.Contains("Engine Oil and Filter - Change", found);
            Assert.Contains("Engine Air Filter - Replace", found);
            Assert.DoesNotContain("Tires", found);
        }

        [Fact]
        public void ASearchTermKeepsOnlyTheCodesThatHoldIt()
        {
            // Lower-case p0300 still finds P0300, while P0700 is dropped.
            string found = Text(Page(host.Request(c => c.RequestSummariesBySearchTerm(host.Vehicle(F150_VIN), "DiagnosticTroubleCodes", "p0300", 1, ""))));
            Assert.Contains("P0300 - Random Misfire", found);
            Assert.DoesNotContain("P0700", found);
        }

        [Fact]
        public void DiagnosticCodesReferenceSetsAndSupportingTests()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            // D300's reference set comes back as two PDF paths joined by '|'. The titles at index
            // 2 are joined the same way, and the first ends in ": Flowchart".
            object[] raised = host.Request(c => c.RequestDTCReferenceSet(f150, "D300", host.DocsHandler, 1));
            string[] files = ((string)raised[1]).Split('|');
            Assert.Equal(2, files.Length);
            Assert.All(files, f => Assert.StartsWith("%PDF", File.ReadAllText(f)));
            Assert.EndsWith(": Flowchart", ((string)raised[2]).Split('|')[0]);

            // Two system prefixes are joined by ','. The linked tests are read from their
            // applicationId values, which must be T31, T32 and T71 in that order.
            string tests = Page(host.Request(c => c.RequestDTCSAESystemTests(f150, "P|P03,P|P07", host.DocsHandler, 2)));
            Assert.Equal(new[] { "T31", "T32", "T71" }, System.Text.RegularExpressions.Regex.Matches(tests, "applicationId=(\\w+)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void VectorImagesBecomePngsWithTheirPartLists()
        {
            // The last argument, 9, comes back at index 4. Index 1 holds html paths and index 2
            // the image titles, both joined by '|'.
            object[] raised = host.Request(c => c.RequestVectorImages(host.Vehicle(F150_VIN), "E100", "EstimatedWorkTimes", host.DocsHandler, 1, 9));
            Assert.Equal("Front brake assembly|Brake Lines", raised[2]);
            Assert.Equal(9, raised[4]);
            string first = ((string)raised[1]).Split('|')[0];
            Assert.Contains("1. (BRF-1210) Brake Pad Set", File.ReadAllText(first));
            Assert.Contains("2. (BRK-0230) Brake Hardware Kit <em>Front</em>", File.ReadAllText(first));
            // Each html page has a png of the same name beside it, 3500 pixels wide.
            using (var png = System.Drawing.Image.FromFile(first.Replace(".html", ".png")))
                Assert.Equal(3500, png.Width);
        }

        [Fact]
        public void WiringDiagramDocumentsAndFollowedLinks()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            host.Request(c => c.RequestVehicleImage(f150, 0));
            object[] raised = host.Request(c => c.RequestDocumentsViaDetail(CONTENT + "Details/Of/WiringDiagrams/W1", host.DocsHandler, 1));
            Assert.Equal("Brake Lamps", raised[2]);
            // The diagram's second document holds the stop lamp switch text.
            Assert.Contains("Stop lamp switch", File.ReadAllText(((string)raised[1]).Split('|')[1]));

            // With no target path, index 2 is true. The file is saved under a name built from the
            // base vehicle, the section and the document.
            raised = host.Request(c => c.FollowLink(f150, CONTENT + "Documents/Of/Specifications/SD1.png", "", true, 2));
            Assert.Equal(true, raised[2]);
            Assert.EndsWith("5001.Specifications.SD1.png", (string)raised[1]);
            Assert.True(File.Exists((string)raised[1]));

            string requested = Path.GetTempFileName();
            // With a target file given, the detail is written into it, the path comes back at
            // index 1, and index 2 is false.
            raised = host.Request(c => c.FollowLink(f150, CONTENT + "Details/Of/TechnicalServiceBulletins/B1", requested, true, 3));
            Assert.Equal(new object[] { "FollowLinkReturned", requested, false, 3 }, raised);
            Assert.Contains("Replace the pads with revised pads.", File.ReadAllText(requested));

            // A document link with a title returns that title at index 1. It also returns a page
            // at index 2 whose heading is the title.
            raised = host.Request(c => c.FollowDocumentLink(f150, CONTENT + "Documents/Of/Specifications/SD1.png", "Oil level", 4));
            Assert.Equal("Oil level", raised[1]);
            Assert.Contains("<h3>Oil level</h3>", File.ReadAllText((string)raised[2]));
        }

        [Fact]
        public void AutoNavigationLetsTheUserPickAmongVehiclesOfOneMake()
        {
            object[] raised = null;
            string secondEntry = null;
            // The answer picks the second vehicle, commits the choice through the change handler,
            // then runs the Done handler.
            Ui.AnsweringInBackground(() => raised = host.Request(c => c.RequestAutoNavigation(F150_VIN, "Ford F-150", false, 1)),
                f => f.BeginInvoke(new Action(() =>
                {
                    var vehicles = Ui.Field<ComboBox>(f, "cmboMotorVehicle");
                    secondEntry = vehicles.GetItemText(vehicles.Items[1]);
                    vehicles.SelectedIndex = 1;
                    Ui.Call(f, "cmboMotorVehicle_SelectionChangeCommitted", null, EventArgs.Empty);
                    Ui.Call(f, "btnDone_Click");
                })));
            // The result is success with the description echoed, and Vehicles is narrowed to the
            // chosen Canadian vehicle.
            Assert.Equal(new object[] { "AutoNavRequestReturned", true, "Ford F-150", 1 }, raised);
            // each entry names what the vehicles do not share
            Assert.Equal(" XLT  3.5L V6 GAS FI    Canada", secondEntry);
            Assert.Equal("Canada", host.Client.Vehicles.Single().Country.Description);

            // a single vehicle needs no choice; none found is no success
            Assert.Equal(new object[] { "AutoNavRequestReturned", true, "fusion turbo", 2 }, host.Request(c => c.RequestAutoNavigation("", "fusion turbo", false, 2)));
            // With no VIN, the description alone finds one vehicle, so no dialog opens.
            Assert.Equal("1.5L L4 GAS TURBO", host.Client.Vehicles.Single().Engine.Description);
            // Neither the VIN nor the description matches, so false and an empty string come back.
            Assert.Equal(new object[] { "AutoNavRequestReturned", false, "", 3 }, host.Request(c => c.RequestAutoNavigation("ZZZZZZZZ", "no such car", false, 3)));

            // the VIN's vehicles, where the description finds none
            Ui.AnsweringInBackground(() => raised = host.Request(c => c.RequestAutoNavigation(F150_VIN, "no such car", false, 4)),
                f => f.BeginInvoke(new Action(() => Ui.Call(f, "btnDone_Click"))));
            // Done is run without a new choice, and the VIN comes back in place of the
            // description.
            Assert.Equal(new object[] { "AutoNavRequestReturned", true, F150_VIN, 4 }, raised);
        }
    }
}
