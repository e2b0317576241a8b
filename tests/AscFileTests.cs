/*
 * Drives the example host's asc command and its estimate export, then compares the ASC text they
 * write. Write builds the command line as asc, then the base path, then the item strings. It
 * requires exit code 0 and reads back root + ".ASC" with line endings normalised. The tests pin
 * the layout: NUM_TASKS appears where tasks are given, a blank line follows each task, a name is
 * chosen when parts come without a task, and no items give an empty file.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ASC files written by the example host's asc command through ASCFileManager
    /// </summary>
    public class AscFileTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own base path and its own
        /// files.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "asc-" + Guid.NewGuid().ToString("N"));

        private string Write(params string[] items)
        {
            // The first two slots hold the command name and the base path. Three items therefore
            // give a five-element array, with the items copied in from index 2.
            var args = new string[items.Length + 2];
            args[0] = "asc";
            args[1] = root;
            items.CopyTo(args, 2);
            Assert.Equal(0, Example.Program.Main(args));
            // The expected strings use \n, so the platform's line ending is replaced before
            // comparing.
            return File.ReadAllText(root + ".ASC").Replace(Environment.NewLine, "\n");
        }

        /// <summary>
        /// This is the block expected for part:Pads,bp-1,10.5,2,20. The number comes out
        /// upper-cased as BP-1, and the three fields the item does not give still appear with empty
        /// values.
        /// </summary>
        private const string Pads = "PART_NAME=Pads\nPART_NUMBER=BP-1\nPART_COST=10.5\nPART_QUANT=2\nPART_PRICE=20\nPART_SUPP_ID=\nPART_PREM_ID=\nPART_MANUFACTURER=\n";

        [Fact]
        public void TasksAreCountedAndEachEndsWithABlankLine()
        {
            // Two tasks give NUM_TASKS=2. Each TASK_NAME is followed by its parts, then its labor,
            // and a blank line closes each task.
            Assert.Equal("NUM_TASKS=2\nTASK_NAME=Brakes\n" + Pads + "LABOR_DESCRIPTION=Replace pads\nLABOR_REGULAR_TIME=1.5\n\nTASK_NAME=Rotors\nLABOR_DESCRIPTION=Turn rotors\nLABOR_REGULAR_TIME=0.8\n\n",
                Write("task:Brakes", "part:Pads,bp-1,10.5,2,20", "labor:Replace pads,1.5", "task:Rotors", "labor:Turn rotors,0.8"));
            // The export must not leave its .TMP file behind.
            Assert.False(File.Exists(root + ".TMP"));
        }

        [Fact]
        public void PartsAloneAreNamedByTheFirstPart()
        {
            // With no task and no labor, the task takes the first part's name, and neither
            // NUM_TASKS nor a closing blank line is written.
            Assert.Equal("TASK_NAME=Pads\n" + Pads, Write("part:Pads,bp-1,10.5,2,20"));
        }

        [Fact]
        public void PartsWithLaborAreNamedByTheFirstLaborItem()
        {
            // The labor item names the task even though the part comes first. The part block still
            // precedes the labor lines.
            Assert.Equal("TASK_NAME=Replace pads\n" + Pads + "LABOR_DESCRIPTION=Replace pads\nLABOR_REGULAR_TIME=1.5\n",
                Write("part:Pads,bp-1,10.5,2,20", "labor:Replace pads,1.5"));
        }

        [Fact]
        public void AnEstimateIsExportedThroughTheHostsXslt()
        {
            string estimate = Path.Combine(Path.GetDirectoryName(typeof(AscFileTests).Assembly.Location), "estimate");
            // The estimate XML and its XSLT are read from the estimate folder beside the test
            // assembly.
            Ui.Answering(() => Assert.Equal(0, Example.Program.ExportEstimate(Path.Combine(estimate, "estimate.xml"), root + ".ASC", Path.Combine(estimate, "estimate-to-asc.xslt"))));
            string asc = File.ReadAllText(root + ".ASC").Replace(Environment.NewLine, "\n");
            Assert.StartsWith("NUM_TASKS=2\nTASK_NAME=Brakes\nPART_NAME=Front Brake Pads\nPART_NUMBER=BP-2040\n", asc);
            Assert.Contains("TASK_NAME=Oil Change\nPART_NAME=Oil Filter\n", asc);
        }

        [Fact]
        public void TheExportingDialogShowsAgainAfterItWasClosed()
        {
            var exporter = new mellarel.AscOut.AscExporter();
            exporter.DisplayExportingDialog();
            exporter.CloseExportingDialog();
            exporter.DisplayExportingDialog();
            // The same exporter must show its dialog again after a close, so a visible
            // ExportingDialog is expected among the open forms.
            Assert.Contains(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>(), f => f is mellarel.AscOut.ExportingDialog && f.Visible);
            exporter.CloseExportingDialog();
        }

        [Fact]
        public void AFailingExportShowsItsMessageAndFinishes()
        {
            string badXslt = root + ".xslt";
            // The select expression is not valid XPath, so the stylesheet cannot be compiled. The
            // same file also serves as the estimate input.
            File.WriteAllText(badXslt, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/'><xsl:value-of select='(('/></xsl:template></xsl:stylesheet>");
            // A failed export returns 1, and its message must begin with the text checked next.
            Ui.Answering(() => Assert.Equal(1, Example.Program.ExportEstimate(badXslt, root + ".ASC", badXslt)), Ui.Answer(System.Windows.Forms.DialogResult.OK));
            Assert.Contains(Ui.Messages, m => m.StartsWith("Estimate export failed with error:"));
        }

        [Fact]
        public void NothingToWriteLeavesAnEmptyFile()
        {
            // A stale file is written first, so the empty result shows that it was replaced.
            File.WriteAllText(root + ".ASC", "old");
            Assert.Equal("", Write());
        }
    }
}
