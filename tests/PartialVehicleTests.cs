using System;
using System.Linq;
using System.Windows.Forms;
using Example;
using mellarel.WS;
using Xunit;

namespace Tests
{
    /// <summary>
    /// RequestVehiclesByPartialVehicle: YMMSESelectionForm's lookups run in background workers, whose results Mono's
    /// WinForms posts to the first thread that used WinForms, so test.sh runs this class in a process of its own
    /// </summary>
    public class PartialVehicleTests : IClassFixture<StandIn>
    {
        private readonly MellarelHost Host;

        public PartialVehicleTests(StandIn standIn)
        {
            Host = new MellarelHost(standIn.Settings());
        }

        [Fact]
        public void ThePartialVehicleIsCompletedByTheUser()
        {
            var partial = new MotorVehicle { Year = "2015" };
            partial.Make = new Make("Ford");
            partial.Model = new Model("F-150");
            partial.Engine = new Engine("5.0l v8 gas fi");
            Ui.AnsweringInBackground(() => Host.Request(c => c.RequestVehiclesByPartialVehicle(partial, false, 1)),
                f => f.BeginInvoke(new Action(() =>
                {
                    // year, make, model and engine follow from the texts; the user picks the submodel, the country follows
                    var subModels = Ui.Field<ComboBox>(f, "cmboSubModel");
                    var timer = new Timer { Interval = 50 };
                    timer.Tick += (s, e) =>
                    {
                        if (subModels.SelectedIndex != 1 && subModels.Items.Count == 2)
                        {
                            subModels.SelectedIndex = 1;
                            Ui.Call(f, "cmboSubModel_SelectionChangeCommitted", null, EventArgs.Empty);
                        }
                        else if (Ui.Field<MotorVehicle>(f, "_selectedVehicle").IsValid())
                        {
                            timer.Dispose();
                            f.DialogResult = DialogResult.OK;
                        }
                    };
                    timer.Start();
                })));
            Assert.Equal("2015 Ford F-150 Lariat  5.0L V8 GAS FI    United States", Host.Client.Vehicles.Single().Description);
        }
    }
}
