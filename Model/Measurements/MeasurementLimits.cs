/*
 * Loads measurement limits from an XML file in the program's base directory and trims them to the
 * measurements in use; any failure is logged and yields null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonLibrary;

namespace Model.Measurements
{
    public class MeasurementLimit
    {
        public string Name { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The limits of MeasurementLimits.xml, beside the program.
    /// </summary>
    public class MeasurementLimits
    {
        public MeasurementLimits()
        {
            LimitsList = new List<MeasurementLimit>();
        }

        public List<MeasurementLimit> LimitsList { get; set; }

        /// <summary>
        /// The limits of the listed measurements; null when the file is missing or unreadable.
        /// </summary>
        public static MeasurementLimits Read(List<ScalarMeasurement> measurements)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeasurementLimits.xml");
            try
            {
                MeasurementLimits limits = Serializers.Deserialize<MeasurementLimits>(File.ReadAllText(path));
                // A limit is kept only if some measurement has exactly the same name. For example,
                // limits A, B, C with measurements A, C leave A, C. If the file has two limits
                // with the same name, both are kept.
                limits.LimitsList = limits.LimitsList.FindAll(limit => measurements.Exists(m => m.Name == limit.Name));
                return limits;
            }
            catch (Exception e)
            {
                SentryDebug.WriteLine("MeasurementLimits.Read " + path + ": " + e.Message);
                return null;
            }
        }
    }
}
