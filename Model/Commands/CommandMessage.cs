using System;
using System.Collections.Generic;
using System.Data;
using Model.Configurations;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;

namespace Model.Commands
{
    /// <summary>
    /// One message on the link to the unit, in either direction. A request carries its Command
    /// and arguments; the reply carries the same Command with its result, and notifications carry
    /// their own Command. Members left null are not written.
    /// </summary>
    public class CommandMessage
    {
        public CommandMessage()
        {
        }

        public CommandMessage(string command, params string[] arguments)
        {
            Command = command;
            Arguments = new List<string>(arguments);
        }

        public string Command { get; set; }
        public List<string> Arguments { get; set; }

        public bool Status { get; set; }
        public string Message { get; set; }
        public long Elapsed { get; set; }
        public DateTime Time { get; set; }

        public List<QueryParameter> Parameters { get; set; }
        public DataSet Dataset { get; set; }

        public List<Configuration> Configurations { get; set; }
        public List<SentinelState> Events { get; set; }
        public List<ScalarMeasurement> Measurements { get; set; }
        public CompositeMeasurement Composite { get; set; }
        public ElectrometerConfiguration ElectrometerConfiguration { get; set; }
        public HpicConfiguration HpicConfiguration { get; set; }
        public UnitInfo UnitInfo { get; set; }
        public LogTestMeasurements LogTest { get; set; }
        public TestResponse TestResponse { get; set; }
        public DiscoveryResponse Discovery { get; set; }
        public DatabaseSummary DatabaseSummary { get; set; }
        public PerformanceMeasurement Performance { get; set; }
    }

    /// <summary>
    /// A named SQL parameter ("@start") and its value.
    /// </summary>
    public class QueryParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
