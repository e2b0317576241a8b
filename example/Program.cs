/*
 * The example host: it does the part of the host program, which is not in this repository.
 * One command per call; see README.md.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DotNetInterfaceUtilities;
using DotNetInterfaceUtilities.UI;
using MySqlConnector;

namespace Example
{
    /// <summary>
    /// Reads the first argument as a command and returns the process exit code: 0 for success, 1
    /// for a failed check or export, 2 for a usage error.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // With no arguments the command is "", which falls through to the usage message.
            string command = args.Length > 0 ? args[0] : "";
            switch (command)
            {
                case "asc":
                    return WriteAsc(args.Skip(1).ToArray());
                case "order-form":
                    return ShowOrderForm();
                case "check-version":
                    // Positional arguments are read without a count check, so a missing one throws
                    // IndexOutOfRangeException.
                    return CheckVersion(args[1], args[2]);
                case "waiting-form":
                    return ShowWaitingForm();
                case "export-estimate":
                    return ExportEstimate(args[1], args[2], args[3]);
                default:
                    // Run receives the whole argument array, because it reads the command from
                    // args[0] itself.
                    if (MellarelHost.Commands.Contains(command))
                        return new MellarelHost().Run(args);
                    Console.Error.WriteLine("usage: Example order-form | check-version VERSION FOLDER | waiting-form | export-estimate ESTIMATE ASCFILE XSLT | asc FILEROOT [task:NAME] [part:DESC,NUMBER,COST,QTY,LIST] [labor:NAME,HOURS] ... | "
                        + string.Join(" | ", MellarelHost.Commands) + " ARGS (see README.md)");
                    return 2;
            }
        }

        /// <summary>
        /// The host's settings: the shop's database from BACKEND_DB_* (defaults: the local test database), data in the current folder
        /// </summary>
        public static Settings MakeSettings()
        {
            // Each BACKEND_DB_* variable overrides only its own field. Unset ones keep their
            // defaults.
            return new Settings
            {
                DataPath = Environment.CurrentDirectory,
                Title = "Example Shop",
                DBServer = Environment.GetEnvironmentVariable("BACKEND_DB_SERVER") ?? "127.0.0.1",
                DBName = Environment.GetEnvironmentVariable("BACKEND_DB_NAME") ?? "backend",
                DBUser = Environment.GetEnvironmentVariable("BACKEND_DB_USER") ?? "backend",
                DBPassword = Environment.GetEnvironmentVariable("BACKEND_DB_PASSWORD") ?? "backend"
            };
        }

        /// <summary>
        /// The host's version check as it starts; the update server is reached through the http_proxy setting
        /// </summary>
        public static int CheckVersion(string installedVersion, string insightDir)
        {
            var checker = new mellarel.VersionControl.UpdateChecker();
            checker.CheckVersion(installedVersion, insightDir, false);
            Console.WriteLine("ShouldAllowContinue: " + checker.ShouldAllowContinue());
            Console.WriteLine("ShouldLaunchUpdater: " + checker.ShouldLaunchUpdater());
            Console.WriteLine("GetUpdaterFilename: " + checker.GetUpdaterFilename());
            Console.WriteLine("GetUpdaterPath: " + checker.GetUpdaterPath());
            // The exit code follows ShouldAllowContinue: 0 when it is true, 1 when it is false.
            return checker.ShouldAllowContinue() ? 0 : 1;
        }

        /// <summary>
        /// Shows the waiting form for two seconds, as the host does while it works
        /// </summary>
        private static int ShowWaitingForm()
        {
            var checker = new mellarel.VersionControl.UpdateChecker();
            checker.DisplayWaitingForm();
            // The form is closed after a fixed 2000 ms pause on the calling thread.
            System.Threading.Thread.Sleep(2000);
            checker.CloseWaitingForm();
            Console.WriteLine("waiting form closed");
            return 0;
        }

        /// <summary>
        /// Exports the estimate file to an ASC file through the XSLT, as the host does, and waits for the export to finish
        /// </summary>
        public static int ExportEstimate(string estimateFilename, string ascFilename, string xsltFilename)
        {
            var exporter = new mellarel.AscOut.AscExporter();
            bool finished = false;
            // The handler sets only a flag. The loop below waits on that flag.
            exporter.FinishedEstimateExport += () => finished = true;
            // The paths are made absolute before they are handed over, so they do not depend on
            // the exporter's working folder.
            exporter.ExportEstimate(Path.GetFullPath(estimateFilename), Path.GetFullPath(ascFilename), Path.GetFullPath(xsltFilename));
            // DoEvents pumps this thread's Windows messages every 10 ms, so a
            // FinishedEstimateExport raised through the message loop can run. The loop has no
            // timeout and waits until the event is raised.
            while (!finished)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            exporter.CloseExportingDialog();
            Console.WriteLine("FinishedEstimateExport: " + Path.GetFullPath(ascFilename));
            // The exit code depends only on whether the ASC file now exists. A relative name is
            // resolved against the current folder.
            return File.Exists(ascFilename) ? 0 : 1;
        }

        private static int ShowOrderForm()
        {
            Settings settings = MakeSettings();
            // The rows are inserted first, so the form has pending parts to show. Application.Run
            // then blocks until the form is closed.
            AddPendingParts(settings);
            Application.Run(new ExampleOrderForm(settings));
            return 0;
        }

        /// <summary>
        /// Adds a work order with its parts to order, as the shop program does
        /// </summary>
        private static void AddPendingParts(Settings settings)
        {
            // The label comes from the time of day. For example, 14:05:09 gives "WO 140509", so
            // runs within the same second share a label.
            string wo = "WO " + DateTime.Now.ToString("HHmmss");
            // OF-1001 appears twice, with quantities 1 and 2. Each row is inserted on its own.
            var parts = new[] { new { Number = "OF-1001", Description = "Oil Filter", Cost = 6.25m, Qty = 1m },
                                new { Number = "BP-2040", Description = "Front Brake Pads", Cost = 42.10m, Qty = 1m },
                                new { Number = "OF-1001", Description = "Oil Filter", Cost = 6.25m, Qty = 2m },
                                new { Number = "WB-0330", Description = "Wiper Blade", Cost = 9.80m, Qty = 2m } };
            var builder = new MySqlConnectionStringBuilder { Server = settings.DBServer, Database = settings.DBName, UserID = settings.DBUser, Password = settings.DBPassword };
            using (var conn = new MySqlConnection(builder.ConnectionString))
            {
                conn.Open();
                foreach (var part in parts)
                {
                    // Each part is inserted into both tables with the same bound values, and the
                    // order row's status is 'P'. Four parts make eight INSERTs on one open
                    // connection, with no transaction, so rows inserted before a failure stay.
                    foreach (string sql in new[] { "INSERT INTO PartOrders (WOInfo, PartNumber, Description, Cost, Qty, Status) VALUES (@wo, @pn, @desc, @cost, @qty, 'P')",
                                                   "INSERT INTO WorkOrderParts (WONumber, PartNumber, Description, Qty) VALUES (@wo, @pn, @desc, @qty)" })
                    {
                        using (var cmd = new MySqlCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@wo", wo);
                            cmd.Parameters.AddWithValue("@pn", part.Number);
                            cmd.Parameters.AddWithValue("@desc", part.Description);
                            cmd.Parameters.AddWithValue("@cost", part.Cost);
                            cmd.Parameters.AddWithValue("@qty", part.Qty);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an ASC file: tasks where any task: is given, else parts and labor, else an empty file
        /// </summary>
        private static int WriteAsc(string[] args)
        {
            // The first argument is the file root. Everything after it is task:, part: or labor:
            // items, read in order.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("asc needs a file root");
                return 2;
            }
            var manager = new ASCFileManager(args[0]);
            var tasks = new List<IWinworksTask>();
            var parts = new List<IWinworksPart>();
            var labor = new List<IWinworksLaborItem>();
            foreach (string arg in args.Skip(1))
            {
                // The text after the first colon is split on commas, so no value can contain a
                // comma. An argument without a colon makes IndexOf return -1, so values is the
                // whole argument, and the argument is then skipped because no prefix matches.
                string[] values = arg.Substring(arg.IndexOf(':') + 1).Split(',');
                if (arg.StartsWith("task:"))
                {
                    // A task: item starts fresh lists that the new task shares, so the part: and
                    // labor: items after it go into that task until the next task:. Items given
                    // before the first task: are dropped when any task exists.
                    parts = new List<IWinworksPart>();
                    labor = new List<IWinworksLaborItem>();
                    tasks.Add(new Task { Name = values[0], Parts = parts, Labor = labor });
                }
                else if (arg.StartsWith("part:"))
                {
                    // The part takes five values in the order description, number, cost, quantity,
                    // list. Fewer than five throw IndexOutOfRangeException. For example, part:Oil
                    // Filter,OF-1001,6.25,1,9.99 gives cost 6.25, quantity 1 and list 9.99.
                    parts.Add(new Part { Description = values[0], PartNumber = values[1], Cost = Dec(values[2]), Qty = Dec(values[3]), List = Dec(values[4]), SuppID = "", PremiumID = "", Manufacturer = "" });
                }
                else if (arg.StartsWith("labor:"))
                {
                    labor.Add(new LaborItem { Name = values[0], Hours = Dec(values[1]) });
                }
            }

            // Tasks come first, then labor together with the parts (which may be empty), then
            // parts alone, then an empty file. For example, only labor: items call WriteFile with
            // an empty parts list.
            if (tasks.Count > 0)
                manager.WriteFile(tasks);
            else if (labor.Count > 0)
                manager.WriteFile(parts, labor);
            else if (parts.Count > 0)
                manager.WriteFile(parts);
            else
                manager.WriteEmptyFile();
            // The printed name is the root with ".ASC" added.
            Console.WriteLine("wrote " + Path.GetFullPath(args[0] + ".ASC"));
            return 0;
        }

        private static decimal Dec(string value)
        {
            // InvariantCulture makes "6.25" parse with a dot whatever the machine's locale. Text
            // that is not a number throws FormatException.
            return decimal.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Task, Part and LaborItem are plain property holders that carry the parsed values to
        /// ASCFileManager.
        /// </summary>
        private class Task : IWinworksTask
        {
            public string Name { get; set; }
            public IList<IWinworksPart> Parts { get; set; }
            public IList<IWinworksLaborItem> Labor { get; set; }
        }

        private class Part : IWinworksPart
        {
            public string Description { get; set; }
            public string PartNumber { get; set; }
            public decimal Cost { get; set; }
            public decimal Qty { get; set; }
            public decimal List { get; set; }
            public string SuppID { get; set; }
            public string PremiumID { get; set; }
            public string Manufacturer { get; set; }
        }

        private class LaborItem : IWinworksLaborItem
        {
            public string Name { get; set; }
            public decimal Hours { get; set; }
        }
    }

    /// <summary>
    /// A supplier's parts ordering: every part it is handed is ordered on one PO
    /// </summary>
    public class ExampleOrderForm : OrderForm
    {
        public ExampleOrderForm(Settings settings) : base(settings) { }

        protected override void Init(Settings settings)
        {
            // Init assigns the base class's db field, here a DBAccess over the given settings.
            db = new DBAccess(settings);
        }

        /// <summary>
        /// Lets every order go ahead without a check.
        /// </summary>
        protected override bool CanContinue()
        {
            return true;
        }

        protected override OrderResult OrderParts(List<PartOrderDetail> rows)
        {
            // All the rows handed in share one PO number made from the current time, for example
            // "PO" followed by yyMMddHHmmss.
            string po = "PO" + DateTime.Now.ToString("yyMMddHHmmss");
            foreach (var row in rows)
            {
                row.PONumber = po;
                // The rows are changed in place, and the same list is returned in the result.
                row.OrderRef = "EX-" + row.Id;
                row.OrderDate = DateTime.Now;
            }
            return new OrderResult { PartOrderDetails = rows };
        }
    }
}
