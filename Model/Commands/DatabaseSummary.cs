using System;
using System.Collections.Generic;

namespace Model.Commands
{
    /// <summary>
    /// The unit's database: its file size and, per table, the row count and the oldest and newest
    /// record times.
    /// </summary>
    public class DatabaseSummary
    {
        public DatabaseSummary()
        {
            Tables = new List<TableSummary>();
        }

        public long FileSize { get; set; }
        public List<TableSummary> Tables { get; set; }
    }

    public class TableSummary
    {
        public string Table { get; set; }
        public long Rows { get; set; }
        public DateTime? OldestRecord { get; set; }
        public DateTime? NewestRecord { get; set; }
    }
}
