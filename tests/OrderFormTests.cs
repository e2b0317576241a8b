/*
 * Tests the parts-ordering window against a live MariaDB database. Each test seeds rows in
 * WorkOrderParts and PartOrders and shows the form. It then calls the form's private click
 * handlers by reflection through Ui and answers the dialogs they open in order. Finally it checks
 * the grids and reads the database back through Sql and Status. The constructor must clear both
 * tables and set a fresh DataPath before the form is built, because the form is given these
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DotNetInterfaceUtilities;
using DotNetInterfaceUtilities.UI;
using Example;
using MySqlConnector;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The parts-ordering window of the example host on the shop's database (MariaDB)
    /// </summary>
    public class OrderFormTests : IDisposable
    {
        /// <summary>
        /// One Settings object is shared by Sql, Status and the form, so changes made in the
        /// constructor reach all three.
        /// </summary>
        private readonly Settings settings = Program.MakeSettings();
        private readonly ExampleOrderForm form;

        public OrderFormTests()
        {
            // xUnit builds a new instance for each test, so each test gets its own folder, and the
            // .tmp check in the history test sees only its own files.
            settings.DataPath = Path.Combine(Path.GetTempPath(), "orderform-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(settings.DataPath);
            // Both tables are emptied because the tests assert absolute counts, such as three grid
            // rows or SUM(Qty) of 3, which leftover rows would change.
            Sql("DELETE FROM PartOrders");
            Sql("DELETE FROM WorkOrderParts");
            // The form is built last, after the tables are cleared and DataPath is set, so it
            // starts from this test's data.
            form = new ExampleOrderForm(settings);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private int Sql(string sql, params object[] values)
        {
            var builder = new MySqlConnectionStringBuilder { Server = settings.DBServer, Database = settings.DBName, UserID = settings.DBUser, Password = settings.DBPassword };
            using (var conn = new MySqlConnection(builder.ConnectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@" + i, values[i]);
                // A null scalar, as from a plain DELETE or INSERT, becomes 0. For AddOrder's
                // batch, the scalar comes from the SELECT LAST_INSERT_ID().
                return Convert.ToInt32(cmd.ExecuteScalar() ?? 0);
            }
        }

        /// <summary>
        /// Seeds one work-order line and a matching part order whose description is the part number
        /// and whose cost is 2.50. A pending 'P' order gets no PONumber and any other status gets
        /// "PO1". Returns the new PartOrders Id.
        /// </summary>
        private int AddOrder(string wo, string partNumber, decimal qty, char status = 'P', DateTime? orderDate = null, DateTime? receivedDate = null)
        {
            // The work-order line starts without a PONumber, which lets the ordering test see it
            // filled in later.
            Sql("INSERT INTO WorkOrderParts (WONumber, PartNumber, Qty) VALUES (@0, @1, @2)", wo, partNumber, qty);
            return Sql("INSERT INTO PartOrders (WOInfo, PartNumber, Description, Cost, Qty, Status, PONumber, OrderDate, ReceivedDate) VALUES (@0, @1, @1, 2.50, @2, @3, @4, @5, @6); SELECT LAST_INSERT_ID()",
                wo, partNumber, qty, status.ToString(), status == 'P' ? null : "PO1", orderDate, receivedDate);
        }

        /// <summary>
        /// Returns "deleted" when no row has this Id. Otherwise it searches the P, O and R lists
        /// from DBAccess for the order and returns its status letter, such as "O". Single throws
        /// unless exactly one listed order has the Id.
        /// </summary>
        private string Status(int id)
        {
            return Convert.ToString(Sql("SELECT COUNT(*) FROM PartOrders WHERE Id = @0", id)) == "0" ? "deleted"
                : new DBAccess(settings).ReadOrders(null, null, 'P').Concat(new DBAccess(settings).ReadOrders(null, null, 'O'))
                    .Concat(new DBAccess(settings).ReadOrders(null, null, 'R')).Single(o => o.Id == id).Status.ToString();
        }

        private void ShowForm()
        {
            form.Show();
            // Pumps messages until the window is visible, so its load work has filled the grids
            // before the test reads them.
            Ui.Pump(() => form.Visible);
        }

        private DataGridView Grid(string name)
        {
            return Ui.Field<DataGridView>(form, name);
        }

        /// <summary>
        /// Ticks the checkbox in column 0 of each given grid row. The numbers are grid positions,
        /// not order Ids.
        /// </summary>
        private void Tick(DataGridView grid, params int[] rows)
        {
            foreach (int row in rows)
                grid.Rows[row].Cells[0].Value = true;
        }

        /// <summary>
        /// The same part OF-1 is on two orders, with quantities 1 and 2. With Yes, the first order
        /// becomes ordered with quantity 1 + 2 = 3 and the duplicate is deleted. With No, both stay
        /// pending and only BP-2 is ordered. With Cancel, nothing is ordered.
        /// </summary>
        [Theory]
        [InlineData(DialogResult.Yes, "O", "deleted", 3.0)]
        [InlineData(DialogResult.No, "P", "P", 1.0)]
        [InlineData(DialogResult.Cancel, "P", "P", 1.0)]
        public void OrderSelectedAsksAboutDuplicatesThenRecordsTheOrderedParts(DialogResult answer, string firstStatus, string duplicateStatus, double firstQty)
        {
            int first = AddOrder("WO 1", "OF-1", 1);
            int other = AddOrder("WO 1", "BP-2", 1);
            int duplicate = AddOrder("WO 2", "OF-1", 2);
            ShowForm();
            var grid = Grid("dgvPartsToOrder");
            Assert.Equal(3, grid.Rows.Count);

            Ui.Call(form, "btnSelectAll_Click");
            var answers = new List<Action<Form>> { Ui.Answer(answer) };
            // A second dialog follows unless the order is cancelled. Answering fails on a
            // left-over answer, so the Cancel case must queue only one.
            if (answer != DialogResult.Cancel) answers.Add(Ui.Answer(DialogResult.OK));
            Ui.Answering(() =>
            {
                Ui.Call(form, "btnOrderSelected_Click");
                // Ordering runs on the bwOrder background worker. Pumping until it is idle keeps
                // its completion, and any dialog it opens, inside Answering.
                Ui.Pump(() => Ui.Field<System.ComponentModel.BackgroundWorker>(form, "bwOrder").IsBusy == false);
            }, answers.ToArray());

            Assert.Contains(Ui.Messages, m => m.Contains("Part [OF-1] is included more than once"));
            Assert.Equal(firstStatus, Status(first));
            Assert.Equal(duplicateStatus, Status(duplicate));
            Assert.Equal(answer == DialogResult.Cancel ? "P" : "O", Status(other));
            // The quantity is read from the list matching firstStatus, which gives 3 for Yes and 1
            // otherwise. If the row is gone, the value is 0.
            Assert.Equal((decimal)firstQty, Sql("SELECT COUNT(*) FROM PartOrders WHERE Id = @0", first) == 1 ? new DBAccess(settings).ReadOrders(null, null, firstStatus[0]).Single(o => o.Id == first).Qty : 0);
            // the ordered parts are recorded on their work orders, and leave the list
            Assert.Equal(answer == DialogResult.Cancel ? 0 : 1, Sql("SELECT COUNT(*) FROM WorkOrderParts WHERE WONumber = 'WO 1' AND PartNumber = 'BP-2' AND PONumber LIKE 'PO%'"));
            // The OF-1 work-order lines hold 1 + 2 = 3 in every case.
            Assert.Equal(3, Sql("SELECT SUM(Qty) FROM WorkOrderParts WHERE PartNumber = 'OF-1'")); // the work orders keep their quantities
            // Rows left: 3 after Cancel, 2 after No (both OF-1 orders), and 0 after Yes.
            Assert.Equal(answer == DialogResult.Cancel ? 3 : answer == DialogResult.No ? 2 : 0, grid.Rows.Count);
        }

        [Fact]
        public void SelectAllTogglesAndDeleteAsksFirst()
        {
            int first = AddOrder("WO 1", "OF-1", 1);
            int second = AddOrder("WO 1", "BP-2", 1);
            ShowForm();
            var grid = Grid("dgvPartsToOrder");
            // Called twice, select-all first ticks every row and then clears them all.
            Ui.Call(form, "btnSelectAll_Click");
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.True((bool)r.Cells[0].Value));
            Ui.Call(form, "btnSelectAll_Click");
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.False((bool)r.Cells[0].Value));

            // The test expects grid row 1 to hold the BP-2 order.
            Tick(grid, 1);
            // Answering No to the confirmation leaves the order pending. The later Yes deletes it
            // and leaves only the first order in the grid.
            Ui.Answering(() => Ui.Call(form, "btnDelete_Click"), Ui.Answer(DialogResult.No));
            Assert.Equal("P", Status(second));
            Ui.Answering(() => Ui.Call(form, "btnDelete_Click"), Ui.Answer(DialogResult.Yes));
            Assert.Equal("deleted", Status(second));
            Assert.Equal("P", Status(first));
            Assert.Equal(1, grid.Rows.Count);
        }

        [Fact]
        public void DoubleClickEditsTheQuantity()
        {
            int id = AddOrder("WO 1", "OF-1", 1);
            ShowForm();
            // Double-clicks cell (column 1, row 0). The answer sets the dialog's quantity to 4 and
            // closes it with OK, and the new quantity must reach the database.
            Ui.Answering(() => Ui.Call(form, "dgvPartsToOrder_CellMouseDoubleClick", null, new DataGridViewCellMouseEventArgs(1, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0))),
                f => { Ui.Field<NumericUpDown>(f, "nudQty").Value = 4; f.DialogResult = DialogResult.OK; });
            Assert.Equal(4m, new DBAccess(settings).ReadOrders(null, null, 'P').Single(o => o.Id == id).Qty);
        }

        [Fact]
        public void ReceiveOrderedPartsInTheDateRange()
        {
            // The last second of today checks that an order dated at the end of today still falls
            // in the range.
            DateTime lastTickToday = DateTime.Today.AddDays(1).AddSeconds(-1);
            int ticked = AddOrder("WO 1", "OF-1", 2, 'O', DateTime.Today);
            int edited = AddOrder("WO 1", "BP-2", 1, 'O', lastTickToday);
            int deleted = AddOrder("WO 1", "WB-3", 1, 'O', DateTime.Today);
            // Two months old, this order stays out of the receive list, so the grid shows three of
            // the four orders.
            int tooOld = AddOrder("WO 1", "SP-4", 1, 'O', DateTime.Today.AddMonths(-2));
            ShowForm();
            var tabs = Ui.Field<TabControl>(form, "tcOrder");
            // Switching to the receive tab opens one dialog, answered with OK.
            Ui.Answering(() => tabs.SelectedIndex = 1, Ui.Answer(DialogResult.OK));
            var grid = Grid("dgvReceiveParts");
            Assert.Equal(3, grid.Rows.Count);

            // Rows are found by part number because the test does not rely on the grid's order.
            Tick(grid, grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["colRPartNumber"].Value == "OF-1").Index);
            Ui.Call(form, "btnRReceivePartOrders_Click");
            Assert.Equal("R", Status(ticked));
            Assert.Equal(2, grid.Rows.Count);

            grid.Rows[grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["colRPartNumber"].Value == "BP-2").Index].Selected = true;
            // Opens the edit dialog for the highlighted BP-2 row and clicks its "&Receive" button.
            Ui.Answering(() => Ui.Call(form, "btnEditHighlighted_Click"), Ui.Click("&Receive"));
            Assert.Equal("R", Status(edited));
            int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["colRPartNumber"].Value == "WB-3").Index;
            // Double-clicking the WB-3 row opens a dialog whose "&Delete" button removes the
            // order.
            Ui.Answering(() => Ui.Call(form, "dgvReceiveParts_CellMouseDoubleClick", null, new DataGridViewCellMouseEventArgs(1, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0))),
                Ui.Click("&Delete"));
            Assert.Equal("deleted", Status(deleted));
            Assert.Equal("O", Status(tooOld));
            Assert.Equal(0, grid.Rows.Count);
        }

        [Fact]
        public void HistoryListsReceivedPartsAndPrintsThem()
        {
            // Two orders are received and one is only ordered, so the history lists just BP-2 and
            // OF-1.
            AddOrder("WO 1", "OF-1", 2, 'R', DateTime.Today.AddDays(-3), DateTime.Today);
            AddOrder("WO 1", "BP-2", 1, 'R', DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-1));
            AddOrder("WO 1", "WB-3", 1, 'O', DateTime.Today);
            ShowForm();
            Ui.Answering(() => Ui.Field<TabControl>(form, "tcOrder").SelectedIndex = 2, Ui.Answer(DialogResult.OK));
            var grid = Grid("dgvHistory");
            // The part numbers are sorted because the grid's row order is not fixed.
            Assert.Equal(new[] { "BP-2", "OF-1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colHPartNumber"].Value).OrderBy(p => p));

            // the report viewer stand-in shows the list and exits; then the list's temp file is removed
            Ui.Call(form, "btnHPrintList_Click");
            Ui.Pump(() => Directory.GetFiles(settings.DataPath, "*.tmp").Length == 0);
        }

        [Fact]
        public void AnOrderedPartThatNoWorkOrderHoldsIsNotRecordedToTheShopData()
        {
            // Starting from true shows that the call itself cleared the flag. WO 9 has no
            // WorkOrderParts row, since the constructor emptied the table.
            bool success = true;
            new DBAccess(settings).RecordOrderedPartToShopData(new PartOrderDetail { WOInfo = "WO 9", PartNumber = "XX-1", Qty = 1, PONumber = "PO9" }, ref success);
            Assert.False(success);
        }
    }
}
