/*
 * Serializes tasks, parts and labor items into an ASCII text file of KEY=value lines, one value
 * per line. Each write builds the whole text in a StringBuilder, deletes any old target and temp
 * files, writes the bytes to the temp file and then moves it onto the target name. AddParts and
 * AddLabor append the records, and GetTaskName supplies a title when a task has none. When there
 * is nothing to write, WriteEmptyFile leaves a zero-byte target file instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DotNetInterfaceUtilities
{
    public class ASCFileManager
    {
        /// <summary>
        /// Line prefixes for the output; each value is written right after its prefix and ended by
        /// a line break.
        /// </summary>
        private const string NumTasks = "NUM_TASKS=";
        private const string TaskName = "TASK_NAME=";
        private const string PartName = "PART_NAME=";
        private const string PartLine = "PART_LINE=";
        private const string PartNumber = "PART_NUMBER=";
        private const string PartCost = "PART_COST=";
        private const string PartQty = "PART_QUANT=";
        private const string PartPrice = "PART_PRICE=";
        private const string PartMfr = "PART_MANUFACTURER=";
        private const string PartSuppID = "PART_SUPP_ID=";
        private const string PartPremiumID = "PART_PREM_ID=";
        private const string LaborName = "LABOR_DESCRIPTION=";
        private const string LaborHours = "LABOR_REGULAR_TIME=";

        /// <summary>
        /// Both paths come from the caller's root, e.g. root "jobs\est1" gives "jobs\est1.ASC" and
        /// "jobs\est1.TMP", so the final move stays within one directory.
        /// </summary>
        string filename;
        string tempFilename;

        public ASCFileManager(string filenameRoot)
        {
            filename = filenameRoot + ".ASC";
            tempFilename = filenameRoot + ".TMP";
        }

        /// <summary>
        /// Writes a NUM_TASKS count line, then for each task a TASK_NAME line, its part records,
        /// its labor records and a blank separator line; a null or empty list yields an empty file.
        /// </summary>
        public void WriteFile(IList<IWinworksTask> tasks)
        {
            if (tasks != null && tasks.Count > 0)
            {
                StringBuilder fileContents = new StringBuilder();
                fileContents.AppendLine(NumTasks + tasks.Count.ToString());
                foreach (IWinworksTask task in tasks)
                {
                    // Only a null name falls back to GetTaskName; an empty string is written as
                    // given.
                    string taskDescription = task.Name != null ? task.Name : GetTaskName(task.Parts, task.Labor);
                    fileContents.AppendLine(TaskName + taskDescription);
                    AddParts(task.Parts, fileContents);
                    AddLabor(task.Labor, fileContents);
                    fileContents.Append(Environment.NewLine);
                }
                // File.Move throws if the destination exists, so the old target has to be removed
                // before the move.
                if (File.Exists(tempFilename))
                    File.Delete(tempFilename);
                if (File.Exists(filename))
                    File.Delete(filename);

                // ASCII encoding replaces every character outside 7-bit ASCII with '?'.
                ASCIIEncoding encoder = new ASCIIEncoding();
                byte[] encodedFileContents = encoder.GetBytes(fileContents.ToString());
                using (FileStream fs = new FileStream(tempFilename, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(encodedFileContents, 0, encodedFileContents.Length);
                }
                //Move temp file here
                File.Move(tempFilename, filename);
            }
            else
            {
                WriteEmptyFile();
            }
        }

        /// <summary>
        /// Parts-only form; labor is null, so the task name comes from the first part's
        /// description.
        /// </summary>
        public void WriteFile(IList<IWinworksPart> parts)
        {
            WriteFile(parts, null);
        }

        /// <summary>
        /// Writes one task with no NUM_TASKS header and no trailing blank line; either list may be
        /// null or empty as long as the other has items.
        /// </summary>
        public void WriteFile(IList<IWinworksPart> parts, IList<IWinworksLaborItem> labor)
        {
            if ((parts != null && parts.Count > 0) || (labor != null && labor.Count > 0))
            {
                string taskDescription = GetTaskName(parts, labor);
                StringBuilder fileContents = new StringBuilder(TaskName + taskDescription + Environment.NewLine);
                AddParts(parts, fileContents);
                AddLabor(labor, fileContents);

                ASCIIEncoding encoder = new ASCIIEncoding();
                byte[] encodedFileContents = encoder.GetBytes(fileContents.ToString());
                if (File.Exists(tempFilename))
                    File.Delete(tempFilename);
                if (File.Exists(filename))
                    File.Delete(filename);
                using (FileStream fs = new FileStream(tempFilename, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(encodedFileContents, 0, encodedFileContents.Length);
                }
                //Move temp file here
                File.Move(tempFilename, filename);
            }
            else
            {
                WriteEmptyFile();
            }
        }

        /// <summary>
        /// Used when there is nothing to write, so readers find a zero-byte file rather than the
        /// previous contents; Dispose closes the handle File.Create returns.
        /// </summary>
        public void WriteEmptyFile()
        {
            if (File.Exists(filename)) File.Delete(filename);
            File.Create(filename).Dispose();
        }

        /// <summary>
        /// Appends eight lines per part in a fixed order: name, number, cost, quantity, price,
        /// supplier id, premium id, manufacturer. Only the part number is upper-cased.
        /// </summary>
        private static void AddParts(IList<IWinworksPart> parts, StringBuilder fileContents)
        {
            if (parts != null && parts.Count > 0)
            {
                foreach (IWinworksPart part in parts)
                {
                    fileContents.Append(PartName);
                    fileContents.AppendLine(part.Description);
                    fileContents.Append(PartNumber);
                    fileContents.AppendLine(part.PartNumber.ToUpper());
                    fileContents.Append(PartCost);
                    fileContents.AppendLine(part.Cost.ToString());
                    fileContents.Append(PartQty);
                    fileContents.AppendLine(part.Qty.ToString());
                    fileContents.Append(PartPrice);
                    // The PART_PRICE line carries the part's List value.
                    fileContents.AppendLine(part.List.ToString());
                    fileContents.Append(PartSuppID);
                    fileContents.AppendLine(part.SuppID);
                    fileContents.Append(PartPremiumID);
                    fileContents.AppendLine(part.PremiumID);
                    fileContents.Append(PartMfr);
                    fileContents.AppendLine(part.Manufacturer);
                }
            }
        }

        /// <summary>
        /// Appends two lines per labor item: its name, then its hours under LABOR_REGULAR_TIME.
        /// </summary>
        private static void AddLabor(IList<IWinworksLaborItem> labor, StringBuilder fileContents)
        {
            if (labor != null && labor.Count > 0)
            {
                foreach (IWinworksLaborItem laborItem in labor)
                {
                    fileContents.Append(LaborName);
                    fileContents.AppendLine(laborItem.Name);
                    fileContents.Append(LaborHours);
                    fileContents.AppendLine(laborItem.Hours.ToString());
                }
            }
        }

        /// <summary>
        /// Labor wins over parts: with labor ["Brake job"] and parts ["Pad set"] the result is
        /// "Brake job", with no labor it is "Pad set", and with neither it is the empty string.
        /// </summary>
        private string GetTaskName(IList<IWinworksPart> parts, IList<IWinworksLaborItem> labor)
        {
            string taskName = string.Empty;
            if (labor != null && labor.Count > 0)
            {
                taskName = labor[0].Name;
            }
            else if (parts != null && parts.Count > 0)
            {
                taskName = parts[0].Description;
            }
            return taskName;
        }
    }
}
