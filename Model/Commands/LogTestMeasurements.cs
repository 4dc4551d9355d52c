using System;

namespace Model.Commands
{
    /// <summary>
    /// Asks the unit to write test records of one measurement into its database.
    /// </summary>
    public class LogTestMeasurements
    {
        public LogTestMeasurements()
        {
        }

        public LogTestMeasurements(int configurationId, int recordCount, int intervalSeconds, bool delayBetweenWrites, int delay,
                                   bool writeForward, DateTime recordingDate, bool useMeasurementLoggingInterval)
        {
            ConfigurationId = configurationId;
            RecordCount = recordCount;
            IntervalSeconds = intervalSeconds;
            DelayBetweenWrites = delayBetweenWrites;
            Delay = delay;
            WriteForward = writeForward;
            RecordingDate = recordingDate;
            UseMeasurementLoggingInterval = useMeasurementLoggingInterval;
        }

        public int ConfigurationId { get; set; }
        public int RecordCount { get; set; }
        public int IntervalSeconds { get; set; }
        public bool DelayBetweenWrites { get; set; }
        public int Delay { get; set; }
        /// <summary>
        /// True: records start at RecordingDate and go forward; false: they end there.
        /// </summary>
        public bool WriteForward { get; set; }
        public DateTime RecordingDate { get; set; }
        public bool UseMeasurementLoggingInterval { get; set; }
    }
}
