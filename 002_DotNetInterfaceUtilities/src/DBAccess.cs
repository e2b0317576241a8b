/*
 * Reads and writes part-order rows in a MySQL database over short-lived connections. The
 * constructor builds one connection string from the settings, and each query or update opens its
 * own connection, runs one command and disposes it. ReadOrders maps rows by column position into
 * PartOrderDetail objects. The update and delete methods pass anonymous objects to Execute, which
 * turns each property into a same-named parameter. Nothing but the connection string is shared
 * between calls, and no transaction spans several rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySqlConnector;

namespace DotNetInterfaceUtilities
{
    /// <summary>
    /// The part orders and work-order parts in the shop's database (sql/schema.sql)
    /// </summary>
    public class DBAccess
    {
        /// <summary>
        /// Built once in the constructor and reused by Open for every command.
        /// </summary>
        private readonly string connectionString;

        public DBAccess(IDataBaseSettings settings)
        {
            connectionString = new MySqlConnectionStringBuilder
            {
                Server = settings.DBServer,
                Database = settings.DBName,
                UserID = settings.DBUser,
                Password = settings.DBPassword
            }.ConnectionString;
        }

        /// <summary>
        /// Reads the orders of a status; ordered ones by order date, received ones by received date
        /// </summary>
        public List<PartOrderDetail> ReadOrders(DateTime? start, DateTime? end, char status)
        {
            // Status 'R' filters on ReceivedDate; any other status, such as 'O' or 'P', filters on
            // OrderDate.
            string dateColumn = status == 'R' ? "ReceivedDate" : "OrderDate";
            string sql = "SELECT Id, WOInfo, PartNumber, Description, Cost, Qty, Status, PONumber, OrderRef, OrderDate, ReceivedQty, ReceivedDate FROM PartOrders WHERE Status = @status";
            // Each bound is optional and inclusive; with both null the query returns every row of
            // the status. Only the fixed column name is concatenated, while the values stay
            // parameters.
            if (start.HasValue) sql += " AND " + dateColumn + " >= @start";
            if (end.HasValue) sql += " AND " + dateColumn + " <= @end";

            var orders = new List<PartOrderDetail>();
            using (var conn = Open())
            using (var cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@status", status.ToString());
                // Both date parameters are added even when null and not referenced by the SQL, so
                // every call builds the same parameter list.
                cmd.Parameters.AddWithValue("@start", start);
                cmd.Parameters.AddWithValue("@end", end);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are read by position, so their order must match the SELECT list.
                        // Columns 1–3 and 6 are read without a NULL check, while 7, 8, 9 and 11
                        // map NULL to null. Status keeps only the first character of its text.
                        orders.Add(new PartOrderDetail
                        {
                            Id = reader.GetInt32(0),
                            WOInfo = reader.GetString(1),
                            PartNumber = reader.GetString(2),
                            Description = reader.GetString(3),
                            Cost = reader.GetDecimal(4),
                            Qty = reader.GetDecimal(5),
                            Status = reader.GetString(6)[0],
                            PONumber = reader.IsDBNull(7) ? null : reader.GetString(7),
                            OrderRef = reader.IsDBNull(8) ? null : reader.GetString(8),
                            OrderDate = reader.IsDBNull(9) ? (DateTime?)null : reader.GetDateTime(9),
                            ReceivedQty = reader.GetDecimal(10),
                            ReceivedDate = reader.IsDBNull(11) ? (DateTime?)null : reader.GetDateTime(11)
                        });
                    }
                }
            }
            return orders;
        }

        /// <summary>
        /// Marks the part on its work order as ordered; success turns false where no such part is found
        /// </summary>
        public void RecordOrderedPartToShopData(PartOrderDetail part, ref bool success)
        {
            // Matches the work-order part by WOInfo and part number; a missing OrderDate falls
            // back to the current time.
            int updated = Execute("UPDATE WorkOrderParts SET PONumber = @po, OrderedDate = @date WHERE WONumber = @wo AND PartNumber = @pn",
                new { po = part.PONumber, date = part.OrderDate ?? DateTime.Now, wo = part.WOInfo, pn = part.PartNumber });
            // Zero affected rows means no matching part. The flag is only cleared here and never
            // set to true, so a caller can run several parts through one flag and see whether any
            // failed.
            if (updated == 0)
                success = false;
        }

        /// <summary>
        /// Records the parts of an order as ordered
        /// </summary>
        public void RecordOrderedPartsToPremium(List<PartOrderDetail> parts)
        {
            // Each part is updated by Id in its own command and connection, so rows changed before
            // a failing one stay changed.
            foreach (var part in parts)
            {
                Execute("UPDATE PartOrders SET Status = 'O', PONumber = @po, OrderRef = @ref, OrderDate = @date, Qty = @qty WHERE Id = @id",
                    new { po = part.PONumber, @ref = part.OrderRef, date = part.OrderDate ?? DateTime.Now, qty = part.Qty, id = part.Id });
            }
        }

        public void DeletePartOrders(List<PartOrderDetail> orders)
        {
            // Passing 0 as the kept id keeps nothing, as long as no order has Id 0.
            DeletePartsFromPremium(orders.Select(i => i.Id).ToList(), 0);
        }

        public void UpdateQuantityInPremium(PartOrderDetail part)
        {
            Execute("UPDATE PartOrders SET Qty = @qty WHERE Id = @id", new { qty = part.Qty, id = part.Id });
        }

        /// <summary>
        /// Deletes the orders of the ids, all but the one that is kept
        /// </summary>
        public void DeletePartsFromPremium(List<int> ids, int keptId)
        {
            // Example: ids [4, 7, 9] with keptId 7 deletes 4 and 9; a duplicate id repeats the
            // delete, which then affects no row.
            foreach (int id in ids.Where(i => i != keptId))
                Execute("DELETE FROM PartOrders WHERE Id = @id", new { id });
        }

        public void ReceivePart(PartOrderDetail part)
        {
            // Status, quantity and date are taken from the part as given, with no fallback for a
            // null ReceivedDate.
            Execute("UPDATE PartOrders SET Status = @status, ReceivedQty = @qty, ReceivedDate = @date WHERE Id = @id",
                new { status = part.Status.ToString(), qty = part.ReceivedQty, date = part.ReceivedDate, id = part.Id });
        }

        public void DeletePartOrder(PartOrderDetail part)
        {
            Execute("DELETE FROM PartOrders WHERE Id = @id", new { id = part.Id });
        }

        /// <summary>
        /// Returns an already opened connection; callers own it and dispose it with using.
        /// </summary>
        private MySqlConnection Open()
        {
            var conn = new MySqlConnection(connectionString);
            conn.Open();
            return conn;
        }

        private int Execute(string sql, object values)
        {
            using (var conn = Open())
            using (var cmd = new MySqlCommand(sql, conn))
            {
                // Each property becomes a parameter named '@' plus the property name, so property
                // names must match the placeholders; the C# name @ref has the name 'ref' and so
                // fills '@ref'.
                foreach (var prop in values.GetType().GetProperties())
                    cmd.Parameters.AddWithValue("@" + prop.Name, prop.GetValue(values, null));
                // Returns the affected row count, which RecordOrderedPartToShopData checks for
                // zero.
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
