namespace DotNetInterfaceUtilities.UI {
    using System;
    
    
    /// <summary>
    ///Represents the design of the form to order parts
    ///</summary>
    public partial class OrderForm : System.Windows.Forms.Form {

        /// <summary>
        /// DataGrid for displaying Parts that are ready to order
        /// </summary>
        private System.Windows.Forms.DataGridView dgvPartsToOrder;
        
        /// <summary>
        /// Tab Control for displaying ordering options
        /// </summary>
        private System.Windows.Forms.TabControl tcOrder;
        
        /// <summary>
        /// The tab for viewing parts to be ordered.
        /// </summary>
        private System.Windows.Forms.TabPage tpPartsToOrder;
        
        /// <summary>
        /// Closes the order form.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        
        /// <summary>
        /// Deletes the selected items from the parts order table.
        /// </summary>
        private System.Windows.Forms.Button btnDelete;
        
        /// <summary>
        /// Selects / Deselects all of the nodes.
        /// </summary>
        private System.Windows.Forms.Button btnSelectAll;
        
        /// <summary>
        /// Orders the selected parts
        /// </summary>
        private System.Windows.Forms.Button btnOrderSelected;
        
        /// <summary>
        /// Receives the ordered parts that are ticked in the 'RSelected' column. 
        /// </summary>
        private System.Windows.Forms.Button btnRClosePurchaseOrder;
                        
        /// <summary>
        /// The TabPage for receiving parts that have been ordered.
        /// </summary>
        private System.Windows.Forms.TabPage tpReceiveOrderedParts;
        
        /// <summary>
        /// DataGrid for Selecting Parts to be Received.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvReceiveParts;
        
        /// <summary>
        /// Button to close the form from the receive tab.
        /// </summary>
        private System.Windows.Forms.Button btnRClose;
        
        /// <summary>
        /// Button used to print a list of the parts to be received.
        /// </summary>
        private System.Windows.Forms.Button btnRPrintList;
        
        /// <summary>
        /// Date Range selector for parts to be received
        /// </summary>
        private System.Windows.Forms.Button btnRDateRange;
                
        /// <summary>
        /// The TabPage that displays already received parts.
        /// </summary>
        private System.Windows.Forms.TabPage tpPartsOrderHistory;
        
        /// <summary>
        /// DataGrid for showing the order history.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvHistory;
        
        /// <summary>
        /// Button used to close the form from the history tab.
        /// </summary>
        private System.Windows.Forms.Button btnHClose;
        
        /// <summary>
        /// Button used to print the Order History.
        /// </summary>
        private System.Windows.Forms.Button btnHPrintList;
        
        /// <summary>
        /// A Button that is used to allow the user to Choose a Date Period
        /// </summary>
        private System.Windows.Forms.Button btnHDateRange;
        
        /// <summary>
        /// Label used for showing an "Updating.... Please Wait" Label
        /// </summary>
        private System.Windows.Forms.Label lblUpdating;
        
        /// <summary>
        /// Button used to edit highlighted items to be received.
        /// </summary>
        private System.Windows.Forms.Button btnEditHighlighted;

        /// <summary>
        /// Column to be used at the far left of the data grid to display check boxes. 
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelected;

        /// <summary>
        /// Represents the work order info column
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colWOInfo;
        
        /// <summary>
        /// Represents the Part Number column
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colPartNumber;
        
        /// <summary>
        /// Represents the display Name column of the part number
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colDisplayName;
        
        /// <summary>
        /// Represents the Quantity Column of the Part Number
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colQty;
        
        /// <summary>
        /// Represents the cost column of the part number
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colCost;
        
        /// <summary>
        /// Represents the extended cost of the Part Number
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colExtCost;

        /// <summary>
        /// The column to be used at the far left of the data grid to display check boxes.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colRSelected;

        /// <summary>
        /// Represents the part number column
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colRPartNumber;
        
        /// <summary>
        /// Represents the description of the part
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colRDisplayName;
        
        /// <summary>
        /// Represents the Purchase Order Number of the part to be received
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colRPurchaseOrder;
        
        /// <summary>
        /// Represents the quantity ordered of the Part.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colRQtyOrdered;
        
        /// <summary>
        /// Represents the cost of the part ordered
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colRCost;
        
        /// <summary>
        /// Represents the date that the part was ordered.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colROrderDate;
        
        /// <summary>
        /// Represents the reference that the user wrote when ordering a part.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colROrderRef;
                      
        /// <summary>
        /// Represents the Part Number of a previously received part.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHPartNumber;
        
        /// <summary>
        /// Represents the display name of a part.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHDisplayName;
        
        /// <summary>
        /// Represents the Purchase Order number of a previous order.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHPONumber;
        
        /// <summary>
        /// Represents the Quantity of a Previously received Part.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHOrderedQty;
        
        /// <summary>
        /// Represents the cost of a previously received Part.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHCost;
        
        /// <summary>
        /// Represents the date that a part was ordered.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHOrderedOn;
        
        /// <summary>
        /// Represents the date that a part was received on.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHReceivedOn;
        
        /// <summary>
        /// Represents the order reference that was given by the user when the part was ordered.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colHOrderRef;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderForm));
            this.tcOrder = new System.Windows.Forms.TabControl();
            this.tpPartsToOrder = new System.Windows.Forms.TabPage();
            this.lblUpdating = new System.Windows.Forms.Label();
            this.btnOrderSelected = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.dgvPartsToOrder = new System.Windows.Forms.DataGridView();
            this.tpReceiveOrderedParts = new System.Windows.Forms.TabPage();
            this.btnEditHighlighted = new System.Windows.Forms.Button();
            this.btnRClose = new System.Windows.Forms.Button();
            this.btnRPrintList = new System.Windows.Forms.Button();
            this.btnRClosePurchaseOrder = new System.Windows.Forms.Button();
            this.btnRDateRange = new System.Windows.Forms.Button();
            this.dgvReceiveParts = new System.Windows.Forms.DataGridView();
            this.tpPartsOrderHistory = new System.Windows.Forms.TabPage();
            this.btnHClose = new System.Windows.Forms.Button();
            this.btnHPrintList = new System.Windows.Forms.Button();
            this.btnHDateRange = new System.Windows.Forms.Button();
            this.dgvHistory = new System.Windows.Forms.DataGridView();
            this.colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colWOInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPartNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExtCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHPartNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHPONumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHOrderedQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHOrderedOn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHReceivedOn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHOrderRef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colRPartNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRPurchaseOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRQtyOrdered = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colROrderDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colROrderRef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tcOrder.SuspendLayout();
            this.tpPartsToOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartsToOrder)).BeginInit();
            this.tpReceiveOrderedParts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReceiveParts)).BeginInit();
            this.tpPartsOrderHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // tcOrder
            // 
            this.tcOrder.Controls.Add(this.tpPartsToOrder);
            this.tcOrder.Controls.Add(this.tpReceiveOrderedParts);
            this.tcOrder.Controls.Add(this.tpPartsOrderHistory);
            this.tcOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tcOrder.ItemSize = new System.Drawing.Size(263, 24);
            this.tcOrder.Location = new System.Drawing.Point(0, 0);
            this.tcOrder.Name = "tcOrder";
            this.tcOrder.SelectedIndex = 0;
            this.tcOrder.Size = new System.Drawing.Size(792, 486);
            this.tcOrder.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tcOrder.TabIndex = 0;
            this.tcOrder.SelectedIndexChanged += new System.EventHandler(this.tcOrder_SelectedIndexChanged);
            // 
            // tpPartsToOrder
            // 
            this.tpPartsToOrder.BackColor = System.Drawing.SystemColors.Control;
            this.tpPartsToOrder.Controls.Add(this.lblUpdating);
            this.tpPartsToOrder.Controls.Add(this.btnOrderSelected);
            this.tpPartsToOrder.Controls.Add(this.btnCancel);
            this.tpPartsToOrder.Controls.Add(this.btnDelete);
            this.tpPartsToOrder.Controls.Add(this.btnSelectAll);
            this.tpPartsToOrder.Controls.Add(this.dgvPartsToOrder);
            this.tpPartsToOrder.Location = new System.Drawing.Point(4, 28);
            this.tpPartsToOrder.Name = "tpPartsToOrder";
            this.tpPartsToOrder.Padding = new System.Windows.Forms.Padding(3);
            this.tpPartsToOrder.Size = new System.Drawing.Size(784, 454);
            this.tpPartsToOrder.TabIndex = 0;
            this.tpPartsToOrder.Text = "Parts To Order";
            // 
            // lblUpdating
            // 
            this.lblUpdating.AutoSize = true;
            this.lblUpdating.BackColor = System.Drawing.Color.Yellow;
            this.lblUpdating.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdating.Location = new System.Drawing.Point(270, 160);
            this.lblUpdating.Name = "lblUpdating";
            this.lblUpdating.Size = new System.Drawing.Size(183, 16);
            this.lblUpdating.TabIndex = 6;
            this.lblUpdating.Text = "Updating...... Please Wait";
            this.lblUpdating.Visible = false;
            // 
            // btnOrderSelected
            // 
            this.btnOrderSelected.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOrderSelected.Location = new System.Drawing.Point(602, 423);
            this.btnOrderSelected.Name = "btnOrderSelected";
            this.btnOrderSelected.Size = new System.Drawing.Size(174, 23);
            this.btnOrderSelected.TabIndex = 5;
            this.btnOrderSelected.Text = "&Order Selected Part(s)";
            this.btnOrderSelected.UseVisualStyleBackColor = true;
            this.btnOrderSelected.Click += new System.EventHandler(this.btnOrderSelected_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Location = new System.Drawing.Point(422, 423);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(174, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel Parts Ordering";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnDelete.Location = new System.Drawing.Point(242, 423);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(174, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "&Delete Selected Part(s)";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSelectAll.Location = new System.Drawing.Point(62, 423);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(174, 23);
            this.btnSelectAll.TabIndex = 2;
            this.btnSelectAll.Text = "Select/Deselect &All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // dgvPartsToOrder
            // 
            this.dgvPartsToOrder.AllowUserToAddRows = false;
            this.dgvPartsToOrder.AllowUserToDeleteRows = false;
            this.dgvPartsToOrder.AllowUserToResizeRows = false;
            this.dgvPartsToOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPartsToOrder.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvPartsToOrder.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPartsToOrder.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPartsToOrder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPartsToOrder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelected,
            this.colWOInfo,
            this.colPartNumber,
            this.colDisplayName,
            this.colQty,
            this.colCost,
            this.colExtCost});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPartsToOrder.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPartsToOrder.Location = new System.Drawing.Point(0, 6);
            this.dgvPartsToOrder.MultiSelect = false;
            this.dgvPartsToOrder.Name = "dgvPartsToOrder";
            this.dgvPartsToOrder.RowHeadersVisible = false;
            this.dgvPartsToOrder.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPartsToOrder.ShowCellErrors = false;
            this.dgvPartsToOrder.ShowCellToolTips = false;
            this.dgvPartsToOrder.ShowRowErrors = false;
            this.dgvPartsToOrder.Size = new System.Drawing.Size(784, 411);
            this.dgvPartsToOrder.TabIndex = 1;
            this.dgvPartsToOrder.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvPartsToOrder_CellMouseDoubleClick);
            // 
            // tpReceiveOrderedParts
            // 
            this.tpReceiveOrderedParts.BackColor = System.Drawing.SystemColors.Control;
            this.tpReceiveOrderedParts.Controls.Add(this.btnEditHighlighted);
            this.tpReceiveOrderedParts.Controls.Add(this.btnRClose);
            this.tpReceiveOrderedParts.Controls.Add(this.btnRPrintList);
            this.tpReceiveOrderedParts.Controls.Add(this.btnRClosePurchaseOrder);
            this.tpReceiveOrderedParts.Controls.Add(this.btnRDateRange);
            this.tpReceiveOrderedParts.Controls.Add(this.dgvReceiveParts);
            this.tpReceiveOrderedParts.Location = new System.Drawing.Point(4, 28);
            this.tpReceiveOrderedParts.Name = "tpReceiveOrderedParts";
            this.tpReceiveOrderedParts.Padding = new System.Windows.Forms.Padding(3);
            this.tpReceiveOrderedParts.Size = new System.Drawing.Size(784, 454);
            this.tpReceiveOrderedParts.TabIndex = 1;
            this.tpReceiveOrderedParts.Text = "Receive Ordered Parts";
            // 
            // btnEditHighlighted
            // 
            this.btnEditHighlighted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditHighlighted.Location = new System.Drawing.Point(451, 424);
            this.btnEditHighlighted.Name = "btnEditHighlighted";
            this.btnEditHighlighted.Size = new System.Drawing.Size(105, 23);
            this.btnEditHighlighted.TabIndex = 8;
            this.btnEditHighlighted.Text = "&Edit Highlighted";
            this.btnEditHighlighted.UseVisualStyleBackColor = true;
            this.btnEditHighlighted.Click += new System.EventHandler(this.btnEditHighlighted_Click);
            // 
            // btnRClose
            // 
            this.btnRClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRClose.Location = new System.Drawing.Point(673, 424);
            this.btnRClose.Name = "btnRClose";
            this.btnRClose.Size = new System.Drawing.Size(105, 23);
            this.btnRClose.TabIndex = 6;
            this.btnRClose.Text = "&Close";
            this.btnRClose.UseVisualStyleBackColor = true;
            this.btnRClose.Click += new System.EventHandler(this.btnRClose_Click);
            // 
            // btnRPrintList
            // 
            this.btnRPrintList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRPrintList.Location = new System.Drawing.Point(562, 424);
            this.btnRPrintList.Name = "btnRPrintList";
            this.btnRPrintList.Size = new System.Drawing.Size(105, 23);
            this.btnRPrintList.TabIndex = 5;
            this.btnRPrintList.Text = "&Print List";
            this.btnRPrintList.UseVisualStyleBackColor = true;
            this.btnRPrintList.Click += new System.EventHandler(this.btnRPrintList_Click);
            // 
            // btnRClosePurchaseOrder
            // 
            this.btnRClosePurchaseOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRClosePurchaseOrder.Location = new System.Drawing.Point(340, 424);
            this.btnRClosePurchaseOrder.Name = "btnRClosePurchaseOrder";
            this.btnRClosePurchaseOrder.Size = new System.Drawing.Size(105, 23);
            this.btnRClosePurchaseOrder.TabIndex = 4;
            this.btnRClosePurchaseOrder.Text = "&Receive Selected";
            this.btnRClosePurchaseOrder.UseVisualStyleBackColor = true;
            this.btnRClosePurchaseOrder.Click += new System.EventHandler(this.btnRReceivePartOrders_Click);
            // 
            // btnRDateRange
            // 
            this.btnRDateRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRDateRange.Location = new System.Drawing.Point(12, 423);
            this.btnRDateRange.Name = "btnRDateRange";
            this.btnRDateRange.Size = new System.Drawing.Size(228, 23);
            this.btnRDateRange.TabIndex = 3;
            this.btnRDateRange.Text = "---";
            this.btnRDateRange.UseVisualStyleBackColor = true;
            this.btnRDateRange.Click += new System.EventHandler(this.btnRDateRange_Click);
            // 
            // dgvReceiveParts
            // 
            this.dgvReceiveParts.AllowUserToAddRows = false;
            this.dgvReceiveParts.AllowUserToDeleteRows = false;
            this.dgvReceiveParts.AllowUserToResizeRows = false;
            this.dgvReceiveParts.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvReceiveParts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvReceiveParts.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvReceiveParts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvReceiveParts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReceiveParts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRSelected,
            this.colRPartNumber,
            this.colRDisplayName,
            this.colRPurchaseOrder,
            this.colRQtyOrdered,
            this.colRCost,
            this.colROrderDate,
            this.colROrderRef});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvReceiveParts.DefaultCellStyle = dataGridViewCellStyle4;
            this.dgvReceiveParts.Location = new System.Drawing.Point(4, 3);
            this.dgvReceiveParts.MultiSelect = false;
            this.dgvReceiveParts.Name = "dgvReceiveParts";
            this.dgvReceiveParts.RowHeadersVisible = false;
            this.dgvReceiveParts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReceiveParts.Size = new System.Drawing.Size(777, 414);
            this.dgvReceiveParts.TabIndex = 0;
            this.dgvReceiveParts.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvReceiveParts_CellMouseDoubleClick);
            this.dgvReceiveParts.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvReceiveParts_Scroll);
            // 
            // tpPartsOrderHistory
            // 
            this.tpPartsOrderHistory.Controls.Add(this.btnHClose);
            this.tpPartsOrderHistory.Controls.Add(this.btnHPrintList);
            this.tpPartsOrderHistory.Controls.Add(this.btnHDateRange);
            this.tpPartsOrderHistory.Controls.Add(this.dgvHistory);
            this.tpPartsOrderHistory.Location = new System.Drawing.Point(4, 28);
            this.tpPartsOrderHistory.Name = "tpPartsOrderHistory";
            this.tpPartsOrderHistory.Size = new System.Drawing.Size(784, 454);
            this.tpPartsOrderHistory.TabIndex = 2;
            this.tpPartsOrderHistory.Text = "Parts Order History";
            this.tpPartsOrderHistory.UseVisualStyleBackColor = true;
            // 
            // btnHClose
            // 
            this.btnHClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHClose.Location = new System.Drawing.Point(628, 423);
            this.btnHClose.Name = "btnHClose";
            this.btnHClose.Size = new System.Drawing.Size(148, 23);
            this.btnHClose.TabIndex = 9;
            this.btnHClose.Text = "&Close";
            this.btnHClose.UseVisualStyleBackColor = true;
            this.btnHClose.Click += new System.EventHandler(this.btnHClose_Click);
            // 
            // btnHPrintList
            // 
            this.btnHPrintList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHPrintList.Location = new System.Drawing.Point(474, 423);
            this.btnHPrintList.Name = "btnHPrintList";
            this.btnHPrintList.Size = new System.Drawing.Size(148, 23);
            this.btnHPrintList.TabIndex = 8;
            this.btnHPrintList.Text = "&Print List";
            this.btnHPrintList.UseVisualStyleBackColor = true;
            this.btnHPrintList.Click += new System.EventHandler(this.btnHPrintList_Click);
            // 
            // btnHDateRange
            // 
            this.btnHDateRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHDateRange.Location = new System.Drawing.Point(12, 423);
            this.btnHDateRange.Name = "btnHDateRange";
            this.btnHDateRange.Size = new System.Drawing.Size(228, 23);
            this.btnHDateRange.TabIndex = 7;
            this.btnHDateRange.Text = "---";
            this.btnHDateRange.UseVisualStyleBackColor = true;
            this.btnHDateRange.Click += new System.EventHandler(this.btnHDateRange_Click);
            // 
            // dgvHistory
            // 
            this.dgvHistory.AllowUserToAddRows = false;
            this.dgvHistory.AllowUserToDeleteRows = false;
            this.dgvHistory.AllowUserToResizeRows = false;
            this.dgvHistory.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvHistory.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvHistory.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHistory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colHPartNumber,
            this.colHDisplayName,
            this.colHPONumber,
            this.colHOrderedQty,
            this.colHCost,
            this.colHOrderedOn,
            this.colHReceivedOn,
            this.colHOrderRef});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvHistory.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgvHistory.Location = new System.Drawing.Point(3, 3);
            this.dgvHistory.MultiSelect = false;
            this.dgvHistory.Name = "dgvHistory";
            this.dgvHistory.ReadOnly = true;
            this.dgvHistory.RowHeadersVisible = false;
            this.dgvHistory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvHistory.Size = new System.Drawing.Size(777, 414);
            this.dgvHistory.TabIndex = 1;
            this.dgvHistory.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvHistory_Scroll);
            // 
            // colSelected
            // 
            this.colSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSelected.HeaderText = "";
            this.colSelected.Name = "colSelected";
            this.colSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colSelected.Width = 19;
            // 
            // colWOInfo
            // 
            this.colWOInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colWOInfo.HeaderText = "WO Info";
            this.colWOInfo.Name = "colWOInfo";
            this.colWOInfo.ReadOnly = true;
            this.colWOInfo.Width = 72;
            // 
            // colPartNumber
            // 
            this.colPartNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colPartNumber.HeaderText = "Part Number";
            this.colPartNumber.Name = "colPartNumber";
            this.colPartNumber.ReadOnly = true;
            this.colPartNumber.Width = 91;
            // 
            // colDisplayName
            // 
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colDisplayName.DefaultCellStyle = dataGridViewCellStyle7;
            this.colDisplayName.HeaderText = "Description";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.ReadOnly = true;
            this.colDisplayName.Width = 270;
            // 
            // colQty
            // 
            this.colQty.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle8.Format = "N1";
            dataGridViewCellStyle8.NullValue = null;
            this.colQty.DefaultCellStyle = dataGridViewCellStyle8;
            this.colQty.HeaderText = "Qty";
            this.colQty.Name = "colQty";
            this.colQty.ReadOnly = true;
            this.colQty.Width = 48;
            // 
            // colCost
            // 
            this.colCost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle9.Format = "C2";
            this.colCost.DefaultCellStyle = dataGridViewCellStyle9;
            this.colCost.HeaderText = "Cost Ea";
            this.colCost.Name = "colCost";
            this.colCost.ReadOnly = true;
            this.colCost.Width = 69;
            // 
            // colExtCost
            // 
            this.colExtCost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle10.Format = "C2";
            this.colExtCost.DefaultCellStyle = dataGridViewCellStyle10;
            this.colExtCost.HeaderText = "Ext Cost";
            this.colExtCost.Name = "colExtCost";
            this.colExtCost.ReadOnly = true;
            this.colExtCost.Width = 71;
            // 
            // colHPartNumber
            // 
            this.colHPartNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colHPartNumber.HeaderText = "Part Number";
            this.colHPartNumber.Name = "colHPartNumber";
            this.colHPartNumber.ReadOnly = true;
            this.colHPartNumber.Width = 91;
            // 
            // colHDisplayName
            // 
            this.colHDisplayName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colHDisplayName.DefaultCellStyle = dataGridViewCellStyle11;
            this.colHDisplayName.HeaderText = "Description";
            this.colHDisplayName.Name = "colHDisplayName";
            this.colHDisplayName.ReadOnly = true;
            this.colHDisplayName.Width = 85;
            // 
            // colHPONumber
            // 
            this.colHPONumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.colHPONumber.DefaultCellStyle = dataGridViewCellStyle12;
            this.colHPONumber.HeaderText = "PO #";
            this.colHPONumber.Name = "colHPONumber";
            this.colHPONumber.ReadOnly = true;
            this.colHPONumber.Width = 57;
            // 
            // colHOrderedQty
            // 
            this.colHOrderedQty.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle13.Format = "N1";
            this.colHOrderedQty.DefaultCellStyle = dataGridViewCellStyle13;
            this.colHOrderedQty.HeaderText = "Qty";
            this.colHOrderedQty.Name = "colHOrderedQty";
            this.colHOrderedQty.ReadOnly = true;
            this.colHOrderedQty.Width = 48;
            // 
            // colHCost
            // 
            this.colHCost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle14.Format = "C2";
            dataGridViewCellStyle14.NullValue = null;
            this.colHCost.DefaultCellStyle = dataGridViewCellStyle14;
            this.colHCost.HeaderText = "Cost Ea";
            this.colHCost.Name = "colHCost";
            this.colHCost.ReadOnly = true;
            this.colHCost.Width = 69;
            // 
            // colHOrderedOn
            // 
            this.colHOrderedOn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colHOrderedOn.HeaderText = "Ordered On";
            this.colHOrderedOn.Name = "colHOrderedOn";
            this.colHOrderedOn.ReadOnly = true;
            this.colHOrderedOn.Width = 87;
            // 
            // colHReceivedOn
            // 
            this.colHReceivedOn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colHReceivedOn.HeaderText = "Date Of Receipt";
            this.colHReceivedOn.Name = "colHReceivedOn";
            this.colHReceivedOn.ReadOnly = true;
            this.colHReceivedOn.Width = 109;
            // 
            // colHOrderRef
            // 
            this.colHOrderRef.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colHOrderRef.HeaderText = "Reference";
            this.colHOrderRef.Name = "colHOrderRef";
            this.colHOrderRef.ReadOnly = true;
            this.colHOrderRef.Width = 82;
            // 
            // colRSelected
            // 
            this.colRSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colRSelected.HeaderText = "";
            this.colRSelected.Name = "colRSelected";
            this.colRSelected.Width = 5;
            // 
            // colRPartNumber
            // 
            this.colRPartNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colRPartNumber.HeaderText = "Part Number";
            this.colRPartNumber.Name = "colRPartNumber";
            this.colRPartNumber.ReadOnly = true;
            this.colRPartNumber.Width = 91;
            // 
            // colRDisplayName
            // 
            this.colRDisplayName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colRDisplayName.DefaultCellStyle = dataGridViewCellStyle15;
            this.colRDisplayName.HeaderText = "Description";
            this.colRDisplayName.MinimumWidth = 150;
            this.colRDisplayName.Name = "colRDisplayName";
            this.colRDisplayName.ReadOnly = true;
            this.colRDisplayName.Width = 150;
            // 
            // colRPurchaseOrder
            // 
            this.colRPurchaseOrder.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            this.colRPurchaseOrder.DefaultCellStyle = dataGridViewCellStyle16;
            this.colRPurchaseOrder.HeaderText = "PO #";
            this.colRPurchaseOrder.Name = "colRPurchaseOrder";
            this.colRPurchaseOrder.ReadOnly = true;
            this.colRPurchaseOrder.Width = 57;
            // 
            // colRQtyOrdered
            // 
            this.colRQtyOrdered.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle17.Format = "N1";
            this.colRQtyOrdered.DefaultCellStyle = dataGridViewCellStyle17;
            this.colRQtyOrdered.HeaderText = "Qty";
            this.colRQtyOrdered.Name = "colRQtyOrdered";
            this.colRQtyOrdered.ReadOnly = true;
            this.colRQtyOrdered.Width = 48;
            // 
            // colRCost
            // 
            this.colRCost.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle18.Format = "C2";
            dataGridViewCellStyle18.NullValue = null;
            this.colRCost.DefaultCellStyle = dataGridViewCellStyle18;
            this.colRCost.HeaderText = "Cost Ea";
            this.colRCost.Name = "colRCost";
            this.colRCost.ReadOnly = true;
            this.colRCost.Width = 69;
            // 
            // colROrderDate
            // 
            this.colROrderDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colROrderDate.HeaderText = "Ordered On";
            this.colROrderDate.Name = "colROrderDate";
            this.colROrderDate.ReadOnly = true;
            this.colROrderDate.Width = 87;
            // 
            // colROrderRef
            // 
            this.colROrderRef.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colROrderRef.HeaderText = "Reference";
            this.colROrderRef.Name = "colROrderRef";
            this.colROrderRef.ReadOnly = true;
            this.colROrderRef.Width = 82;
            // 
            // OrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 486);
            this.Controls.Add(this.tcOrder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.OrderForm_Load);
            this.tcOrder.ResumeLayout(false);
            this.tpPartsToOrder.ResumeLayout(false);
            this.tpPartsToOrder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPartsToOrder)).EndInit();
            this.tpReceiveOrderedParts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvReceiveParts)).EndInit();
            this.tpPartsOrderHistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHistory)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
