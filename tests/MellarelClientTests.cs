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
        public readonly Service Service = new Service(8643);

        public StandIn()
        {
            Service.Start();
        }

        public void Dispose()
        {
            Service.Stop();
        }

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
        private const string F150_VIN = "1FTEW1E80FFA00001";
        private readonly StandIn standIn;
        private readonly MellarelHost host;

        public MellarelClientTests(StandIn standIn)
        {
            this.standIn = standIn;
            host = new MellarelHost(standIn.Settings());
        }

        private string Page(object[] raised, int index = 1)
        {
            Assert.NotEqual("ExceptionThrown", raised[0]);
            return File.ReadAllText((string)raised[index]);
        }

        [Fact]
        public void TestAndCanConnectCheckTheSignature()
        {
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
            Ui.AnsweringInBackground(() => vehicle = host.Ymme(new[] { "2015", "Ford", "F-150", "XLT", "3.5L V6 GAS FI" }),
                f => f.BeginInvoke(new Action(() => { Ui.Field<ComboBox>(f, "cmboCountries").SelectedIndex = 1; f.Controls.OfType<Button>().Single().PerformClick(); })));
            Assert.Equal(new[] { "2015", "2012" }, host.Client.Years);
            Assert.Equal(new[] { "Ford" }, host.Client.Makes.Select(m => m.Description));
            Assert.Equal(new[] { "F-150", "Fusion" }, host.Client.Models.Select(m => m.Description));
            Assert.Equal(new[] { "XLT", "Lariat" }, host.Client.Models[0].SubModels.Select(s => s.Description));
            Assert.Equal(new[] { "United States", "Canada" }, host.Client.Countries.Select(c => c.Description));
            Assert.Equal("2015 Ford F-150 XLT  3.5L V6 GAS FI    Canada", vehicle.Description);
            Assert.True(vehicle.IsValid());
        }

        [Fact]
        public void VehiclesByVinAndByTermAcrossPages()
        {
            host.Request(c => c.RequestVehiclesByVin(F150_VIN, false, 1));
            Assert.Equal(new[] { "Lariat", "XLT", "XLT" }, host.Client.Vehicles.Select(v => v.SubModel.Description));
            Assert.All(host.Client.Vehicles, v => Assert.Equal("5001", v.BaseVehicleId));

            // five vehicles come in three pages
            host.Request(c => c.RequestVehiclesByTerm("ford", false, 2));
            Assert.Equal(5, host.Client.Vehicles.Length);
            host.Request(c => c.RequestVehiclesByTerm("fusion turbo", false, 3));
            Assert.Equal("2015 Ford Fusion SE  1.5L L4 GAS TURBO    United States", host.Client.Vehicles.Single().Description);

            host.Request(c => c.RequestVehiclesByVin("ZZZZZZZZZZZZZZZZZ", false, 4));
            Assert.Empty(host.Client.Vehicles);
            host.Request(c => c.RequestVehiclesByTerm(" ", false, 5));
            Assert.Empty(host.Client.Vehicles);
        }

        [Fact]
        public void ImageTaxonomiesAndSummariesOfTheVehicle()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            Assert.True(File.Exists((string)host.Request(c => c.RequestVehicleImage(f150, 1))[1]));

            string taxonomies = Page(host.Request(c => c.RequestTaxonomies(f150, "EstimatedWorkTimes", 2)));
            Assert.Contains("Disc Brakes", taxonomies);
            Assert.Contains("Lubrication", taxonomies);

            string locations = Page(host.Request(c => c.RequestSummaries(f150, "3", "", "ComponentLocations", 3, "Locations")));
            Assert.True(locations.IndexOf("ABS Module") < locations.IndexOf("Brake Fluid Level Sensor"));
            Assert.DoesNotContain("Oil Pressure Sensor", locations);
        }

        [Fact]
        public void RecallsAreCountedOverPagesAndFilteredBySubModel()
        {
            MotorVehicle lariat = host.Vehicle(F150_VIN);
            object[] raised = host.Request(c => c.RequestRecalls(lariat, 1));
            Assert.Equal(2, raised[2]);
            Assert.Contains("Seat belt pretensioner", Page(raised));

            MotorVehicle xlt = host.Client.Vehicles[1];
            Assert.Equal(1, host.Request(c => c.RequestRecalls(xlt, 2))[2]);
        }

        [Fact]
        public void AnAmbiguousCabTypeIsClarifiedAndTheRequestRunsAgain()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            object[] raised = null;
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
            object[] raised = host.Request(c => c.RequestDocumentsViaDetail("/Information/Vehicles/Attributes/BaseVehicleID/5001/Content/Details/Of/ComponentLocations/C300", host.DocsHandler, 2));
            Assert.Equal("Brake Fluid Level Sensor", raised[2]);
            string[] pages = ((string)raised[1]).Split('|');
            Assert.Equal(2, pages.Length);
            Assert.Contains("Master cylinder", File.ReadAllText(pages[1]));
        }

        [Fact]
        public void AFailingRequestRaisesExceptionThrown()
        {
            MotorVehicle f150 = host.Vehicle(F150_VIN);
            object[] raised = host.Request(c => c.RequestDetails(f150, "Recalls", "R9", "", "", 3, false));
            Assert.Equal("ExceptionThrown", raised[0]);
            Assert.StartsWith("Not found.", (string)raised[1]);
            Assert.Equal(3, raised[2]);
        }

        [Fact]
        public void CachedAnswersServeWithoutTheService()
        {
            var service = new Service(8644);
            service.Start();
            var settings = standIn.Settings();
            settings.WSRootUrl = service.RootUrl;
            settings.UseCache = true;
            var cached = new MellarelHost(settings);
            cached.Request(c => c.RequestYears(1));
            service.Stop();
            Assert.Equal("YearsReturned", cached.Request(c => c.RequestYears(2))[0]);
            Assert.Equal(new[] { "2015", "2012" }, cached.Client.Years);
        }
    }
}
