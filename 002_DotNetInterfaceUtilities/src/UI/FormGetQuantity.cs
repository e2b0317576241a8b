using System.Windows.Forms;

namespace DotNetInterfaceUtilities.UI {
    /// <summary>
    /// Asks for the quantity of a part to order
    /// </summary>
    public partial class FormGetQuantity : Form {

        /// <summary>
        /// The quantity chosen
        /// </summary>
        public decimal Qty { get { return nudQty.Value; } }

        /// <summary>
        /// Shows the quantity, up to max
        /// </summary>
        /// <param name="qty"></param>
        /// <param name="max"></param>
        public FormGetQuantity(decimal qty, decimal max) {
            InitializeComponent();
            nudQty.Maximum = max;
            nudQty.Value = qty < nudQty.Minimum ? nudQty.Minimum : (qty > max ? max : qty);
        }
    }
}
