// Stand-in for the unit's firmware. This file: the answers to the program's database requests
// (summary, deletion, test records, copy, clean, compact, debug log, SQL queries).
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Model.Commands;
using Model.Configurations;

namespace SentryUnit
{
    public partial class RequestHandler
    {
        /// <summary>
        /// The answer to a database request (null when it comes later); known is false when the
        /// command is none of them.
        /// </summary>
        private CommandMessage AnswerDatabase(Link link, CommandMessage request, Stopwatch watch, out bool known)
        {
            known = true;
            switch (request.Command)
            {
                case "GetDatabaseSummary":
                    return new CommandMessage { Status = true, DatabaseSummary = _database.Summary() };
                case "DeleteDatabaseRecords":
                    return DeleteRecords(request);
                case "LogTestMeasurements":
                    return Later(link, request, watch, () => LogTestMeasurements(request.LogTest));
                case "ClearDebugLog":
                    UnitLog.Clear();
                    UnitLog.WriteLine("Debug log cleared at the program's request");
                    return Reply(true, "Debug log cleared");
                case "CopyDatabaseFile":
                    string copy = _database.Copy(Path.Combine(_state.DataFolder, "FTP"), _state.Now);
                    return Reply(true, "Database copied to FTP/" + copy);
                case "SqlDatabaseCompact":
                    long before = new FileInfo(_database.FilePath).Length;
                    _database.Compact();
                    return Reply(true, "Database compacted from " + before + " to " + new FileInfo(_database.FilePath).Length + " bytes");
                case "SqlDatabaseClean":
                    return Reply(true, "Database cleaned: " + _database.Clean());
                case "SqlQuery":
                    return SqlQuery(request);
                default:
                    known = false;
                    return null;
            }
        }

        /// <summary>
        /// The reply's Message is the table's name, which the program matches against the table
        /// it asked to clear.
        /// </summary>
        private CommandMessage DeleteRecords(CommandMessage request)
        {
            string table = Argument(request, 0);
            bool compact;
            bool.TryParse(Argument(request, 1), out compact);
            var watch = Stopwatch.StartNew();
            try
            {
                int deleted = _database.Delete(table, request.Time, compact);
                Performance.Record(ConfigurationDefinition.DeleteRecordsTime.Name, watch.Elapsed.TotalMilliseconds);
                UnitLog.WriteLine("Deleted " + deleted + " records of " + table
                                  + (request.Time == DateTime.MinValue ? "" : " older than " + UnitDatabase.Text(request.Time)) + (compact ? ", compacted" : ""));
                return Reply(true, table);
            }
            catch (ArgumentException e)
            {
                UnitLog.WriteLine(e.Message);
                return Reply(false, table);
            }
        }

        /// <summary>
        /// Writes test records of one scalar measurement, spaced by the asked interval (or the
        /// measurement's logging interval), starting or ending at the asked date. The values swing
        /// 5 % around the measurement's present value over a day.
        /// </summary>
        private CommandMessage LogTestMeasurements(LogTestMeasurements command)
        {
            if (command == null)
            {
                return Reply(false, "No test records were described");
            }
            ScalarMeasurementConfiguration configuration;
            double value;
            lock (_state.Lock)
            {
                configuration = _state.FindConfiguration(command.ConfigurationId) as ScalarMeasurementConfiguration;
                value = configuration == null ? 0.0 : _state.Measurements[configuration.Name].Reported;
            }
            if (configuration == null)
            {
                return Reply(false, "Configuration " + command.ConfigurationId + " is no scalar measurement");
            }
            int interval = command.UseMeasurementLoggingInterval ? configuration.LoggingIntervalSeconds : command.IntervalSeconds;
            if (command.RecordCount < 0 || (command.RecordCount > 0 && interval <= 0))
            {
                return Reply(false, "Test records need a count of 0 or more and an interval of at least 1 s (count " + command.RecordCount + ", interval " + interval + " s)");
            }
            DateTime first = command.WriteForward ? command.RecordingDate : command.RecordingDate.AddSeconds(-(double)interval * Math.Max(0, command.RecordCount - 1));
            var rows = new List<Tuple<DateTime, int, double>>();
            for (int i = 0; i < command.RecordCount; i++)
            {
                DateTime time = first.AddSeconds((double)interval * i);
                double swing = 1.0 + 0.05 * Math.Sin(2 * Math.PI * time.TimeOfDay.TotalSeconds / 86400.0);
                rows.Add(Tuple.Create(time, configuration.ConfigurationId, value * swing));
            }
            if (command.DelayBetweenWrites && command.Delay > 0)
            {
                foreach (Tuple<DateTime, int, double> row in rows)
                {
                    _database.InsertScalars(new List<Tuple<DateTime, int, double>> { row });
                    Thread.Sleep(command.Delay);
                }
            }
            else
            {
                _database.InsertScalars(rows);
            }
            UnitLog.WriteLine("Wrote " + rows.Count + " test records of " + configuration.Name);
            return Reply(true, rows.Count + " test records of " + configuration.Name + " written");
        }

        /// <summary>
        /// Runs the query with its parameters. A bad query answers an empty data set named "Error"
        /// with Status false and the reason in Message.
        /// </summary>
        private CommandMessage SqlQuery(CommandMessage request)
        {
            string sql = Argument(request, 0);
            try
            {
                if (string.IsNullOrWhiteSpace(sql))
                {
                    throw new ArgumentException("The query is empty");
                }
                DataSet result = _database.Query(sql, request.Parameters);
                int rows = result.Tables.Count > 0 ? result.Tables[0].Rows.Count : 0;
                return new CommandMessage { Status = true, Message = rows.ToString(CultureInfo.InvariantCulture) + " rows", Dataset = result };
            }
            catch (Exception e)
            {
                UnitLog.WriteLine("SQL failed: " + e.Message + " in: " + sql);
                return new CommandMessage { Status = false, Message = e.Message, Dataset = new DataSet("Error") };
            }
        }
    }
}
