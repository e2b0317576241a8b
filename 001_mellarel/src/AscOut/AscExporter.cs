/*
 * Converts an estimate file into an output file by running an XSLT transform on a background task,
 * while a modeless progress dialog is shown on the calling thread. The COM attributes expose the
 * class and its FinishedEstimateExport event to COM clients through IAscExporter and
 * IAscExporterEvents. The event is raised both after a successful transform and after the error
 * has been reported. ExportEstimate never closes the dialog; that is left to CloseExportingDialog.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace mellarel.AscOut
{
    [Guid("74D0D053-ECDC-4783-AAB2-BD3169883327")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IAscExporterEvents))]
    public class AscExporter : IAscExporter
    {
        private static readonly log4net.ILog log = Logger.GetLog(typeof(AscExporter));
        
        public delegate void FinishedEstimateExportDel();

        public event FinishedEstimateExportDel FinishedEstimateExport;

        public void ExportEstimate(string estimateFullFilename, string ascFullFilename, string xsltFullFilename)
        {
            DisplayExportingDialog();
            Task.Factory.StartNew(() =>
            {
                XsltUtils.RunTransformOnFile(estimateFullFilename, ascFullFilename, xsltFullFilename);

                try
                {
                    // Any exception from the handlers is swallowed, including the one thrown when
                    // no handler is attached. This keeps a handler failure from faulting the task
                    // and running the error path after a successful export.
                    FinishedEstimateExport();
                }
                catch { }
            }).ContinueWith(t =>
            {
                string errMsg = "Estimate export failed with error:";
                // t.Exception is the task's AggregateException. The first message is the
                // aggregate's own, and the rest come from each nested InnerException down the
                // chain.
                for (Exception ex = t.Exception; ex != null; ex = ex.InnerException)
                {
                    log.Error(ex.Message + ex.StackTrace);
                    errMsg += " " + ex.Message;
                }

                MessageBox.Show(errMsg);

                try
                {
                    FinishedEstimateExport();
                }
                catch { }
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private ExportingDialog _progressDialog;

        public void DisplayExportingDialog()
        {
            // A closed modeless form is disposed and cannot be shown again, so a new one is
            // created.
            if (_progressDialog == null || _progressDialog.IsDisposed)
            {
                _progressDialog = new ExportingDialog();
            }

            if (!_progressDialog.Visible)
            {
                Application.EnableVisualStyles();
                _progressDialog.Show();
            }
        }

        public void CloseExportingDialog()
        {
            if (_progressDialog != null)
            {
                _progressDialog.Close();
            }
        }
    }
}
