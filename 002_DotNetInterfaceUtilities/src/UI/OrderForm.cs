using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DotNetInterfaceUtilities.UI {
    /// <summary>
    /// Three tab control main interface for parts ordering.
    /// </summary>
    public partial class OrderForm : System.Windows.Forms.Form {

        /// <summary>
        /// Logger for the order form
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(OrderForm));

        /// <summary>
        /// Indicates if the date range has been loaded for completed orders
        /// </summary>
        private bool rDateRangeLoaded = false;

        /// <summary>
        /// Indicates if the date range has been loaded for history orders
        /// </summary>
        private bool hDateRangeLoaded = false;

        /// <summary>
        /// Indicates whether or not the system is presently deleting orders
        /// </summary>
        private bool isDeleting = false;

        /// <summary>
        /// Represents the Starting date for the Received Date Range (Employs memory)
        /// </summary>
        private DateTime rDateStart;
        
        /// <summary>
        /// Represents the Ending Date for the Received Date Range (Employs memory)
        /// </summary>
        private DateTime rDateEnd;
        
        /// <summary>
        /// Represents the Starting Date for the History Date Range ( Provides Memory for previous selections)
        /// </summary>
        private DateTime hDateStart;
        
        /// <summary>
        /// Represents the Ending Date for the History Date Range (Provides Memory for previous selections)
        /// </summary>
        private DateTime hDateEnd;

        /// <summary>
        /// A collection of all of the pending Parts to be ordered.
        /// </summary>
        private List<PartOrderDetail> pendingPartOrders;
        
        /// <summary>
        /// A Collection of the ordered parts in the selected date range that can be received.
        /// </summary>
        private List<PartOrderDetail> filteredOrderedPartOrders;
        
        /// <summary>
        /// A Collection of the parts that had been received previously. 
        /// </summary>
        private List<PartOrderDetail> orderedPartOrders;
        
        /// <summary>
        /// The BackGround worker that is used to Place the Orders.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwOrder;

        /// <summary>
        /// Instance of a Database Connection.
        /// </summary>
        protected DBAccess db;

        /// <summary>
        /// path to the current directory
        /// </summary>
        private string dataPath;

        /// <summary>
        /// The order form
        /// </summary>
        /// <param name="settings"></param>
        public OrderForm(Settings settings) {
            InitializeComponent();
            
            dataPath = settings.DataPath;

            Init(settings);
            Text = "Ixdera/" + settings.Title + " Parts Ordering";
            WindowSizeManager.SetStartingPosition(settings.CenterX, settings.CenterY, this);
        }

        /// <summary>
        /// initializes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderForm_Load(object sender, EventArgs e) {
            
            if (!CanContinue()) {
                Close();
                return;
            }

            bwOrder = new System.ComponentModel.BackgroundWorker();
            bwOrder.DoWork += bwOrder_DoWork;
            bwOrder.RunWorkerCompleted += bwOrder_RunWorkerCompleted;

            LoadPendingOrders();
            dgvPartsToOrder.Select();
        }

        /// <summary>
        /// Overrideable method to initialze the form
        /// </summary>
        /// <param name="settings"></param>
        protected virtual void Init(Settings settings) { }

        /// <summary>
        /// overrideable method to determine if ordering may continue
        /// </summary>
        /// <returns></returns>
        protected virtual bool CanContinue() { return false; }

        /// <summary>
        /// Overrideable method to attempt to order the parts
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        protected virtual OrderResult OrderParts(List<PartOrderDetail> rows) { return null; }

        /// <summary>
        /// Loads the parts from the ordering database.
        /// </summary>
        private void ResetPendingOrders() {
            LoadPendingOrders();
            dgvPartsToOrder.Invalidate();
        }

        /// <summary>
        /// Used for the Background Worker Thread to complete the order.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwOrder_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            e.Result = OrderParts((List<PartOrderDetail>)e.Argument);
        }

        /// <summary>
        /// Event Triggered after the background has completed the ordering prosses.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void bwOrder_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            if (e.Error != null) {
                if (e.Error.Message.Contains("Data update needed")) {
                    System.Media.SystemSounds.Beep.Play();
                    string productName = IniFileReader.GetProductName(dataPath);
                    CenteredMessageBox.Show(this, "The data structure needs to be updated before using the Purchase Order system.  Exit the ordering interface and " + productName + " and have any network users also exit.  The database will be updated when you restart " + productName + ".", "Error");
                    EnableUI();
                } else {
                    CenteredMessageBox.Show(this, "There was an error processing your order. " + e.Error.Message, "Error");
                    EnableUI();
                }
            } else if (e.Result == null) {
                CenteredMessageBox.Show(this, "There was an error processing your order.", "Generic Error");
                EnableUI();
            } else {
                // handle the implementing class responses
                var orderResult = (OrderResult)e.Result;
                orderResult.ProcessOrderResult(this);

                bool success = true;
                if (orderResult.PartOrderDetails.Count > 0) {
                    foreach (var part in orderResult.PartOrderDetails) {
                        try {
                            db.RecordOrderedPartToShopData(part, ref success);
                        } catch (Exception ex) {
                            CenteredMessageBox.Show(this, "Your parts were ordered, but there was an error updating your local database for part number " + part.PartNumber, "Error");
                            log.Error("Error updating ordered partNumber: " + part.PartNumber + " with WOinf " + part.WOInfo + ". Error: " + ex.Message);
                        }
                    }

                    db.RecordOrderedPartsToPremium(orderResult.PartOrderDetails);
                    CenteredMessageBox.Show(this, "Order Completed", "Completion");
                    ResetPendingOrders();
                }

                EnableUI();
            }
        }

        /// <summary>
        /// Loads the parts to be ordered from the ordering database
        /// </summary>
        private void LoadPendingOrders() {
            // load the pending orders from the ordering database
            pendingPartOrders = db.ReadOrders(null, null, 'P').OrderBy(i => i.WOInfo).ToList();

            var source = new BindingSource();
            source.DataSource = pendingPartOrders;

            // attach the source to the data grid
            dgvPartsToOrder.AutoGenerateColumns = false;
            
            colPartNumber.DataPropertyName = "PartNumber";
            colDisplayName.DataPropertyName = "Description";
            colCost.DataPropertyName = "Cost";
            colExtCost.DataPropertyName = "TotalCost";
            colWOInfo.DataPropertyName = "WOInfo";
            colQty.DataPropertyName = "Qty";
            dgvPartsToOrder.DataSource = source;

            ResizeColumns();
        }

        /// <summary>
        /// Handles the click event of the Select All button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, EventArgs e) {
            bool select = false;

            if (dgvPartsToOrder.Rows != null && dgvPartsToOrder.Rows.Count > 0) { 
                var selectableRows = dgvPartsToOrder.Rows.Cast<DataGridViewRow>()
                    .Count(i => i.Cells[colSelected.Index].Value == null || ! (bool)i.Cells[colSelected.Index].Value);

                select = selectableRows > 0;
            }

            SelectAllPending(select);
        }
                
        /// <summary>
        /// Handles the cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Handles the click event of the delete button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e) {
            if (isDeleting) return;

            isDeleting = true;

            // get the selected rows
            var selectedRows = dgvPartsToOrder.Rows.Cast<DataGridViewRow>()
                .Where(i => i.Cells[colSelected.Index].Value != null && (bool) i.Cells[colSelected.Index].Value)
                .ToList();

            if (selectedRows != null && selectedRows.Count > 0) {
                // get only record id from the pending order
                var orders = selectedRows.Select(i => pendingPartOrders[i.Index]).ToList();

                if (orders.Count > 0) {
                    if (CenteredMessageBox.Show(this, "Are you sure you would like to delete the selected orders?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                        isDeleting = false;
                        return;
                    }

                    try {
                        // delete the pending orders
                        db.DeletePartOrders(orders);
                        ResetPendingOrders();
                    } catch (Exception ex) {
                        log.Error("There was an error deleting the orders. " + ex.Message);
                        CenteredMessageBox.Show(this, "There was a problem deleting the selected orders. " + ex.Message, "Error");
                    }
                }
            }

            isDeleting = false;
        }

        /// <summary>
        /// Handles the click event of the Order Selected button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOrderSelected_Click(object sender, EventArgs e) {
            try {
                // get the selected rows
                var selectedRows = dgvPartsToOrder.Rows.Cast<DataGridViewRow>()
                    .Where(i => i.Cells[colSelected.Index].Value != null && (bool) i.Cells[colSelected.Index].Value)
                    .ToList();

                if (selectedRows != null && selectedRows.Count > 0) {
                    // get only record id from the pending order
                    var orders = selectedRows.Select(i => pendingPartOrders[i.Index]).ToList();

                    if (ValidateOrders(orders)) {
                        // disable the UI and send the async order
                        DisableUI();
                        bwOrder.RunWorkerAsync(orders);
                    }
                }
            } catch (Exception ex) {
                string message = "There was an error processing your order. " + ex.Message;
                log.Error(message);
                CenteredMessageBox.Show(this, message, "Error");
            } 
            
            SelectAllPending(false);
        }

        /// <summary>
        /// Checks for duplicate parts in the list and decides based on user input
        /// what to do with the orders.
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        private bool ValidateOrders(List<PartOrderDetail> rows) {
            if (rows == null || rows.Count == 0) return false;

            var partGroups = rows.GroupBy(i => i.PartNumber).ToList();
            foreach (var group in partGroups) {
                if (group.Count() > 1) {
                    var result = CenteredMessageBox.Show(this, "Part [" + group.Key + "] is included more than once.  If you choose Yes they will be permanently combined into one line item. If you choose No they will all be dropped from this PO and can be ordered individually.  If you choose Cancel, the PO will not be created. Would you like to combine them?", "Duplicate Part Number", MessageBoxButtons.YesNoCancel);

                    // combine the duplicate in a master list
                    if (result == DialogResult.Yes) {
                        var ids = new List<int>();
                        for(int i=1; i<group.Count(); i++) {
                            group.First().Qty += group.ElementAt(i).Qty;
                            rows.Remove(group.ElementAt(i));
                            ids.Add(group.ElementAt(i).Id);
                        }

                        db.DeletePartsFromPremium(ids, group.First().Id);
                        db.UpdateQuantityInPremium(group.First());
                    } else if (result == DialogResult.No) {
                        rows.RemoveAll(i => i.PartNumber == group.Key);
                    } else {
                        return false;
                    }
                }
            }

            return rows.Count > 0;
        }

        /// <summary>
        /// Selects / Deselects all of the pending parts
        /// </summary>
        /// <param name="select"></param>
        private void SelectAllPending(bool select) {
            if (dgvPartsToOrder.Rows != null && dgvPartsToOrder.Rows.Count > 0) {
                foreach(DataGridViewRow row in dgvPartsToOrder.Rows) {
                    row.Cells[colSelected.Index].Value = select;
                }
            }
        }

        /// <summary>
        /// Resizes the columns after loading the load pending orders.
        /// </summary>
        private void ResizeColumns() {
            dgvPartsToOrder.AutoResizeColumns();
            dgvPartsToOrder.AutoResizeRows();

            colDisplayName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            int width = colDisplayName.Width;
            colDisplayName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            colDisplayName.Width = width;
        }

        /// <summary>
        /// Handles the mouse double click event on the pending orders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPartsToOrder_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.RowIndex > -1) {
                var record = pendingPartOrders[e.RowIndex];

                FormGetQuantity form = new FormGetQuantity(record.Qty, 10000m);
                if (form.ShowDialog() == DialogResult.OK) {
                    record.Qty = form.Qty;
                    db.UpdateQuantityInPremium(record);
                    ResetPendingOrders();
                }
            }
        }

        /// <summary>
        /// Loads the orders from the current database for the date range given.
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        private void LoadCurrentOrders(DateTime startDate, DateTime endDate) {
            filteredOrderedPartOrders = db.ReadOrders(startDate, endDate, 'O').OrderBy(i => i.PONumber).ToList();
            UpdateFilteredOrdersUI();
        }

        /// <summary>
        /// Binds the filtered orders to the receive grid.
        /// </summary>
        private void UpdateFilteredOrdersUI() {
            var source = new BindingSource();
            source.DataSource = filteredOrderedPartOrders;

            dgvReceiveParts.AutoGenerateColumns = false;

            colRPartNumber.DataPropertyName = "PartNumber";
            colRCost.DataPropertyName = "Cost";
            colROrderDate.DataPropertyName = "OrderDate";
            colRDisplayName.DataPropertyName = "Description";
            colRPurchaseOrder.DataPropertyName = "PONumber";
            colRQtyOrdered.DataPropertyName = "Qty";
            colROrderRef.DataPropertyName = "OrderRef";
            dgvReceiveParts.DataSource = source;

            dgvReceiveParts.AutoResizeColumns();
            dgvReceiveParts.AutoResizeRows();
        }
                
        /// <summary>
        /// Receives the order at the specific index.
        /// </summary>
        /// <param name="index"></param>
        private void ReceiveOrder(int index) {
            FormUpdatePO formReceive = new FormUpdatePO(filteredOrderedPartOrders[index]);
            var result = formReceive.ShowDialog();
            if (result == DialogResult.OK) {
                filteredOrderedPartOrders[index].ReceivedQty = formReceive.UpdatedPO.ReceivedQty;
                filteredOrderedPartOrders[index].ReceivedDate = formReceive.UpdatedPO.ReceivedDate;
                filteredOrderedPartOrders[index].Status = formReceive.UpdatedPO.Status;
                
                db.ReceivePart(filteredOrderedPartOrders[index]);
                LoadCurrentOrders(rDateStart, rDateEnd);
            } else if (result == DialogResult.No) {
                db.DeletePartOrder(filteredOrderedPartOrders[index]);
                filteredOrderedPartOrders.RemoveAt(index);
                UpdateFilteredOrdersUI();
            }
        }

        /// <summary>
        /// Receives all of the selected orders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRReceivePartOrders_Click(object sender, EventArgs e) {
            // gets all of the selected orders by user input
            var selected = dgvReceiveParts.Rows.Cast<DataGridViewRow>()
                .Where(i => i.Cells[colRSelected.Index].Value != null && (bool)i.Cells[colRSelected.Index].Value)
                .ToList();

            if (selected != null && selected.Count > 0) {
                var orders = selected.Select(i => filteredOrderedPartOrders[i.Index]).Where(p => p.Status == 'O').ToList();
                foreach (var order in orders) {
                    order.ReceivedDate = DateTime.Now;
                    order.ReceivedQty = order.Qty;
                    order.Status = 'R';
                    db.ReceivePart(order);
                    filteredOrderedPartOrders.Remove(order);
                }
            }

            UpdateFilteredOrdersUI();
        }

        /// <summary>
        /// Handles the click event of the Edit Highlighted button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEditHighlighted_Click(object sender, EventArgs e) {
            if (dgvReceiveParts.SelectedRows.Count == 0) return;
            int index = dgvReceiveParts.SelectedRows[0].Index;
            ReceiveOrder(index);
        }
        
        /// <summary>
        /// Handles the click event of the Close button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Handles the click event of the date range button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRDateRange_Click(object sender, EventArgs e) {
            GetRDateRange();
        }

        /// <summary>
        /// Retrieves the date range and loads the current orders.
        /// </summary>
        private void GetRDateRange() {
            List<DateTime> dates = GetDateRange();
            if (dates.Count > 1) {
                btnRDateRange.Text = dates[0].ToShortDateString() + "  to  " + dates[1].ToShortDateString();
                rDateStart = dates[0];
                rDateEnd = dates[1];

                LoadCurrentOrders(dates[0], dates[1]);
            }
        }

        /// <summary>
        /// Handles the mouse double click event of the current orders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvReceiveParts_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.RowIndex >= 0) {
                ReceiveOrder(e.RowIndex);
            }
        }

        /// <summary>
        /// Handles the click event of the print List button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRPrintList_Click(object sender, EventArgs e) {
            PrintList(dgvReceiveParts);
        }

        /// <summary>
        /// Handles the scroll event of the current orders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvReceiveParts_Scroll(object sender, ScrollEventArgs e) {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                dgvReceiveParts.Invalidate();
        }

        /// <summary>
        /// Loads the history of the orders
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        private void LoadHistoryOrders(DateTime startDate, DateTime endDate) {
            orderedPartOrders = db.ReadOrders(startDate, endDate, 'R').OrderBy(i => i.OrderDate).ToList();

            var source = new BindingSource();
            source.DataSource = orderedPartOrders;

            dgvHistory.AutoGenerateColumns = false;

            colHCost.DataPropertyName = "Cost";
            colHDisplayName.DataPropertyName = "Description";
            colHPartNumber.DataPropertyName = "PartNumber";
            colHPONumber.DataPropertyName = "PONumber";
            colHOrderedQty.DataPropertyName = "Qty";
            colHOrderedOn.DataPropertyName = "OrderDate";
            colHReceivedOn.DataPropertyName = "ReceivedDate";
            colHOrderRef.DataPropertyName = "OrderRef";
            dgvHistory.DataSource = source;
            
            ResizeHistoryColumns();
        }

        /// <summary>
        /// Resizes the columns for the history list
        /// </summary>
        private void ResizeHistoryColumns() {
            dgvHistory.AutoResizeColumns();
            dgvHistory.AutoResizeRows();
        }

        /// <summary>
        /// Handles the date range button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHDateRange_Click(object sender, EventArgs e) {
            GetHDateRange();
        }

        /// <summary>
        /// Retrieves the history date range
        /// </summary>
        private void GetHDateRange() {
            List<DateTime> dates = GetDateRange();
            if (dates.Count > 1) {
                btnHDateRange.Text = dates[0].ToShortDateString() + "  to  " + dates[1].ToShortDateString();
                hDateStart = dates[0];
                hDateEnd = dates[1];

                LoadHistoryOrders(dates[0], dates[1]);
            }
        }

        /// <summary>
        /// Handles the close button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Handles the print button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHPrintList_Click(object sender, EventArgs e) {
            PrintList(dgvHistory);
        }

        /// <summary>
        /// Handles the scroll event of the data grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvHistory_Scroll(object sender, ScrollEventArgs e) {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                dgvHistory.Invalidate();
        }

        /// <summary>
        /// when the selected tab changes, load the appropriate time period
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tcOrder_SelectedIndexChanged(object sender, EventArgs e) {
            if (tcOrder.SelectedTab == tpPartsToOrder) {  
                dgvPartsToOrder.Select();              
            } else if(tcOrder.SelectedTab == tpReceiveOrderedParts) {
                if (!rDateRangeLoaded) {
                    GetRDateRange();
                    rDateRangeLoaded = true;
                } else {
                    LoadCurrentOrders(rDateStart, rDateEnd);                    
                }
            } else if (tcOrder.SelectedTab == tpPartsOrderHistory) {
                if (!hDateRangeLoaded) {
                    GetHDateRange();
                    hDateRangeLoaded = true;
                } else {
                    LoadHistoryOrders(hDateStart, hDateEnd);                    
                }
            }
        }

        /// <summary>
        /// Lets the user select a date range and returns it
        /// </summary>
        /// <returns></returns>
        private List<DateTime> GetDateRange() {
            List<DateTime> dates = new List<DateTime>();
            FormTimePeriod form = new FormTimePeriod();

            if (form.ShowDialog() == DialogResult.OK) {
                dates.Add(form.StartDate.Date);
                dates.Add(form.EndDate.Date.AddHours(24).AddTicks(-1)); // set the end date to the very last tick of the day
            }

            return dates;
        }

        /// <summary>
        /// Prints a list given a datagrid
        /// </summary>
        /// <param name="dgv"></param>
        private void PrintList(DataGridView dgv) {
            string tempFile = System.IO.Path.Combine(dataPath, DateTime.Now.ToString("HHmmssfff") + ".tmp");
            var writer = new System.IO.StreamWriter(tempFile);
            int[] columnLengths = new int[dgv.Columns.Count];

            foreach (DataGridViewColumn col in dgv.Columns) {
                columnLengths[col.Index] = col.HeaderText.Length;

                foreach (DataGridViewRow row in dgv.Rows) {
                    string item = row.Cells[col.Index].Value == null ? null : row.Cells[col.Index].Value.ToString();
                    if (item != null && item.Length > columnLengths[col.Index]) {
                        columnLengths[col.Index] = item.Length;
                    }
                }

                columnLengths[col.Index] += 2;
                writer.Write(col.HeaderText.PadRight(columnLengths[col.Index], '_'));
            }

            writer.Write(Environment.NewLine);

            // write out the row values
            foreach (DataGridViewRow row in dgv.Rows) {
                for (int i = 0; i < row.Cells.Count; i++) {
                    string val = string.Empty;
                    if (row.Cells[i].Value != null) {
                        val += row.Cells[i].Value.ToString();
                    }

                    writer.Write(val.PadRight(columnLengths[i], ' '));
                }

                writer.Write(Environment.NewLine);
            }

            writer.Close();

            // set window postion for displaying the temp file
            int horizontalCenter = this.Left + this.Width / 2;
            int verticalCenter = this.Top + this.Height / 2;
            string x = "L=" + WindowSizeManager.ConvertPixelsToTwips(horizontalCenter, MeasureDirection.Horizontal).ToString();
            string y = "T=" + WindowSizeManager.ConvertPixelsToTwips(verticalCenter, MeasureDirection.Vertical).ToString();

            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
            psi.WorkingDirectory = dataPath;
            psi.FileName = "wsViewer.exe";
            psi.Arguments = "\"" + tempFile + "\" Parts Ordered Report| Parts |||10" + x + " " + y;

            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.EnableRaisingEvents = true;
            process.StartInfo = psi;
            process.Exited += new EventHandler(proc_Exited);
            process.Start();
        }

        /// <summary>
        /// Event called after the viewer process has exited; removes the temp file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void proc_Exited(object sender, EventArgs e) {
            System.Diagnostics.Process proc = sender as System.Diagnostics.Process;
            string tempFile = proc.StartInfo.Arguments.Split('"')[1];
            if (System.IO.File.Exists(tempFile))
                System.IO.File.Delete(tempFile);
        }

        /// <summary>
        /// Disables the UI
        /// </summary>
        private void DisableUI() {
            tcOrder.Enabled = false;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            lblUpdating.Visible = true;
        }

        /// <summary>
        /// Enables the UI
        /// </summary>
        private void EnableUI() {
            lblUpdating.Visible = false;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            tcOrder.Enabled = true;
        }
    }
}
