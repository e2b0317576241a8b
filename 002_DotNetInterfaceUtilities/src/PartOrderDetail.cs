using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DotNetInterfaceUtilities.UI;

namespace DotNetInterfaceUtilities
{
    /// <summary>
    /// One line of the part orders: pending (P), ordered (O) or received (R)
    /// </summary>
    public class PartOrderDetail
    {
        public int Id { get; set; }
        public string WOInfo { get; set; }
        public string PartNumber { get; set; }
        public string Description { get; set; }
        public decimal Cost { get; set; }
        public decimal Qty { get; set; }
        public decimal TotalCost { get { return Cost * Qty; } }
        public char Status { get; set; }
        public string PONumber { get; set; }
        public string OrderRef { get; set; }
        public DateTime? OrderDate { get; set; }
        public decimal ReceivedQty { get; set; }
        public DateTime? ReceivedDate { get; set; }
    }

    /// <summary>
    /// What a supplier's order did: the parts that were ordered
    /// </summary>
    public class OrderResult
    {
        public List<PartOrderDetail> PartOrderDetails { get; set; }

        public OrderResult()
        {
            PartOrderDetails = new List<PartOrderDetail>();
        }

        /// <summary>
        /// Tells the user what the order did; a supplier's subclass may tell more
        /// </summary>
        /// <param name="form"></param>
        public virtual void ProcessOrderResult(Form form)
        {
            if (PartOrderDetails.Count == 0)
                CenteredMessageBox.Show(form, "No parts were ordered.", "Order");
        }
    }
}
