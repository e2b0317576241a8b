/*
 * COM contracts: a dual interface that takes estimate, output and XSLT file paths and shows or
 * closes a dialog, and a dispatch-only event interface with one callback for COM clients.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

namespace mellarel.AscOut
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("B5016EB3-4AEE-4077-A23F-C855BE632F30")]
    public interface IAscExporterEvents
    {
        void FinishedEstimateExport();
    }

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("25ED9089-8F59-48B5-9189-2A5FAB0C40CC")]
    public interface IAscExporter
    {
        void ExportEstimate(string estimateFullFilename, string ascFullFilename, string xsltFullFilename);
        void DisplayExportingDialog();
        void CloseExportingDialog();
    }
}
