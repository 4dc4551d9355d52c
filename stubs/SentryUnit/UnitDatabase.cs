// Stand-in for the unit's firmware. This file: the unit's database, SQLite through Mono.Data.Sqlite.
// Times are stored as text "yyyy-MM-dd HH:mm:ss.fff" (unit clock) in columns declared DATETIME, so
// they compare as text with the program's "yyyy-MM-dd HH:mm:ss" literals and read back as DateTime.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Model.Commands;
using Model.Configurations;
using Model.Events;
using Mono.Data.Sqlite;

namespace SentryUnit
{
    public class UnitDatabase
    {
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
        public static readonly string[] Tables = { "Configuration", "ScalarMeasurement", "Event", "CompositeMeasurement" };
        public static readonly string[] TimedTables = { "ScalarMeasurement", "Event", "CompositeMeasurement" };

        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+)\s*\)|(\d+)\b)\s*",
                                                      RegexOptions.IgnoreCase);
        private static readonly string[] ReadFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF" };

        private readonly object _lock = new object();
        private readonly SqliteConnection _connection;

        public UnitDatabase(string path, List<Configuration> configurations)
        {
            FilePath = path;
            _connection = new SqliteConnection("Data Source=" + path);
            _connection.Open();
            Execute("CREATE TABLE IF NOT EXISTS Configuration (ConfigurationId INT PRIMARY KEY, Name TEXT NOT NULL, Type TEXT NOT NULL)");
            Execute("CREATE TABLE IF NOT EXISTS ScalarMeasurement (Time DATETIME NOT NULL, ConfigurationId INT NOT NULL, Value DOUBLE NOT NULL)");
            Execute("CREATE TABLE IF NOT EXISTS Event (Time DATETIME NOT NULL, ConfigurationId INT NOT NULL, State TEXT, PriorState TEXT, Comment TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS CompositeMeasurement (Time DATETIME NOT NULL, ConfigurationId INT NOT NULL, CompositeValue TEXT)");
            foreach (string table in TimedTables)
            {
                Execute("CREATE INDEX IF NOT EXISTS IX_" + table + " ON " + table + " (ConfigurationId, Time)");
            }
            foreach (Configuration configuration in configurations)
            {
                Execute("INSERT OR REPLACE INTO Configuration (ConfigurationId, Name, Type) VALUES (@id, @name, @type)",
                        "@id", configuration.ConfigurationId, "@name", configuration.Name, "@type", configuration.Type);
            }
        }

        public string FilePath { get; private set; }

        public static string Text(DateTime time)
        {
            return time.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        public void InsertScalars(List<Tuple<DateTime, int, double>> rows)
        {
            lock (_lock)
            {
                using (SqliteTransaction transaction = _connection.BeginTransaction())
                {
                    foreach (Tuple<DateTime, int, double> row in rows)
                    {
                        Execute("INSERT INTO ScalarMeasurement (Time, ConfigurationId, Value) VALUES (@time, @id, @value)",
                                "@time", Text(row.Item1), "@id", row.Item2, "@value", row.Item3);
                    }
                    transaction.Commit();
                }
            }
        }

        public void InsertEvent(int configurationId, SentinelState state)
        {
            Execute("INSERT INTO Event (Time, ConfigurationId, State, PriorState, Comment) VALUES (@time, @id, @state, @prior, @comment)",
                    "@time", Text(state.Time), "@id", configurationId, "@state", state.CurrentState, "@prior", state.PriorState, "@comment", state.Comment);
        }

        public void InsertComposite(DateTime time, int configurationId, string value)
        {
            Execute("INSERT INTO CompositeMeasurement (Time, ConfigurationId, CompositeValue) VALUES (@time, @id, @value)",
                    "@time", Text(time), "@id", configurationId, "@value", value);
        }

        /// <summary>
        /// The unit's SQL dialect on SQLite: "SELECT TOP(n) ..." / "SELECT TOP n ..." become
        /// "SELECT ... LIMIT n".
        /// </summary>
        public static string Rewrite(string sql)
        {
            Match match = Top.Match(sql);
            if (!match.Success)
            {
                return sql;
            }
            string count = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value;
            string rest = sql.Substring(match.Length).TrimEnd().TrimEnd(';').TrimEnd();
            return match.Groups[1].Value + rest + " LIMIT " + count;
        }

        /// <summary>
        /// Runs the program's SQL with its parameters bound by name; throws on a bad query.
        /// </summary>
        public DataSet Query(string sql, List<QueryParameter> parameters)
        {
            var dataSet = new DataSet("Result");
            lock (_lock)
            {
                using (SqliteCommand command = _connection.CreateCommand())
                {
                    command.CommandText = Rewrite(sql);
                    if (parameters != null)
                    {
                        foreach (QueryParameter parameter in parameters)
                        {
                            string name = parameter.Name ?? "";
                            if (!name.StartsWith("@") && !name.StartsWith(":") && !name.StartsWith("$"))
                            {
                                name = "@" + name;
                            }
                            command.Parameters.Add(new SqliteParameter(name, Bindable(parameter.Value)));
                        }
                    }
                    new SqliteDataAdapter(command).Fill(dataSet);
                }
            }
            foreach (DataTable table in dataSet.Tables)
            {
                TypeTimeColumns(table);
            }
            return dataSet;
        }

        private static object Bindable(object value)
        {
            if (value is DateTime)
            {
                DateTime time = (DateTime)value;
                return Text(time.Kind == DateTimeKind.Utc ? time.ToLocalTime() : time);
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            return value ?? DBNull.Value;
        }

        /// <summary>
        /// A computed column (MIN(Time), an alias) comes back as text; one whose name says it is a
        /// time and whose every value reads as one becomes a DateTime column.
        /// </summary>
        private static void TypeTimeColumns(DataTable table)
        {
            foreach (DataColumn column in table.Columns.Cast<DataColumn>().ToList())
            {
                if (column.DataType != typeof(string) || column.ColumnName.IndexOf("Time", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                var values = new List<object>();
                foreach (DataRow row in table.Rows)
                {
                    DateTime time;
                    if (row.IsNull(column))
                    {
                        values.Add(DBNull.Value);
                    }
                    else if (DateTime.TryParseExact((string)row[column], ReadFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                    {
                        values.Add(time);
                    }
                    else
                    {
                        values = null;
                        break;
                    }
                }
                if (values == null)
                {
                    continue;
                }
                int ordinal = column.Ordinal;
                string name = column.ColumnName;
                table.Columns.Remove(column);
                DataColumn typed = table.Columns.Add(name, typeof(DateTime));
                typed.SetOrdinal(ordinal);
                for (int i = 0; i < values.Count; i++)
                {
                    table.Rows[i][typed] = values[i];
                }
            }
            table.AcceptChanges();
        }

        public DatabaseSummary Summary()
        {
            var summary = new DatabaseSummary();
            lock (_lock)
            {
                foreach (string table in Tables)
                {
                    var row = new TableSummary { Table = table, Rows = Convert.ToInt64(Scalar("SELECT COUNT(*) FROM " + table)) };
                    if (Array.IndexOf(TimedTables, table) >= 0)
                    {
                        row.OldestRecord = ReadTime(Scalar("SELECT MIN(Time) FROM " + table));
                        row.NewestRecord = ReadTime(Scalar("SELECT MAX(Time) FROM " + table));
                    }
                    summary.Tables.Add(row);
                }
                summary.FileSize = new FileInfo(FilePath).Length;
            }
            return summary;
        }

        private static DateTime? ReadTime(object value)
        {
            DateTime time;
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            if (value is string && DateTime.TryParseExact((string)value, ReadFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return time;
            }
            return null;
        }

        /// <summary>
        /// Deletes a table's records older than the time (all of them for DateTime.MinValue);
        /// returns how many went.
        /// </summary>
        public int Delete(string table, DateTime olderThan, bool compact)
        {
            if (Array.IndexOf(TimedTables, table) < 0)
            {
                throw new ArgumentException("Records of table \"" + table + "\" cannot be deleted");
            }
            int deleted = olderThan == DateTime.MinValue
                ? Execute("DELETE FROM " + table)
                : Execute("DELETE FROM " + table + " WHERE Time < @time", "@time", Text(olderThan));
            if (compact)
            {
                Compact();
            }
            return deleted;
        }

        public void Compact()
        {
            Execute("VACUUM");
        }

        /// <summary>
        /// Removes records that name no configuration, rebuilds the indexes and checks the file.
        /// </summary>
        public string Clean()
        {
            int orphans = 0;
            foreach (string table in TimedTables)
            {
                orphans += Execute("DELETE FROM " + table + " WHERE ConfigurationId NOT IN (SELECT ConfigurationId FROM Configuration)");
            }
            Execute("REINDEX");
            object check;
            lock (_lock)
            {
                check = Scalar("PRAGMA integrity_check");
            }
            return orphans + " orphan records removed, integrity " + check;
        }

        /// <summary>
        /// A consistent copy of the database file in the folder; returns its file name.
        /// </summary>
        public string Copy(string folder, DateTime now)
        {
            string name = "Sentry_" + now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + ".sqlite";
            string path = Path.Combine(folder, name);
            File.Delete(path);
            Execute("VACUUM INTO @path", "@path", path);
            return name;
        }

        public int Execute(string sql, params object[] namesAndValues)
        {
            lock (_lock)
            {
                using (SqliteCommand command = _connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                    {
                        command.Parameters.Add(new SqliteParameter((string)namesAndValues[i], namesAndValues[i + 1] ?? DBNull.Value));
                    }
                    return command.ExecuteNonQuery();
                }
            }
        }

        private object Scalar(string sql)
        {
            using (SqliteCommand command = _connection.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }
    }
}
