// Stand-in for the unit's firmware. This file: the histograms of the unit's own timings and counts
// that the program's Performance Histogram tab reads (GetPerformanceMeasurement) and clears.
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Configurations;
using Model.Measurements;

namespace SentryUnit
{
    public static class Performance
    {
        private const int BinCount = 50;
        private static readonly Dictionary<string, Histogram> Histograms = new Dictionary<string, Histogram>
        {
            { ConfigurationDefinition.ElectrometerUpdateInterval.Name, new Histogram("ms", 0, 2000) },
            { ConfigurationDefinition.NotifyThreadExecutionTime.Name, new Histogram("ms", 0, 20) },
            { ConfigurationDefinition.IntegrationTime.Name, new Histogram("ms", 0, 5000) },
            { ConfigurationDefinition.AcquisitionThreadTickInterval.Name, new Histogram("ms", 0, 200) },
            { ConfigurationDefinition.AcquisitionThreadExecutionTime.Name, new Histogram("ms", 0, 5) },
            { ConfigurationDefinition.DataLogInsertQueueCount.Name, new Histogram("records", 0, 10) },
            { ConfigurationDefinition.LEDThreadExecutionTime.Name, new Histogram("ms", 0, 1) },
            { ConfigurationDefinition.PingReturnTime.Name, new Histogram("ms", 0, 50) },
            { ConfigurationDefinition.DeleteRecordsTime.Name, new Histogram("ms", 0, 1000) }
        };

        public static IEnumerable<string> Names
        {
            get { return Histograms.Keys; }
        }

        public static void Record(string name, double value)
        {
            Histogram histogram = Histograms[name];
            lock (histogram)
            {
                histogram.Add(value);
            }
        }

        /// <summary>
        /// A copy of the named histogram; null for a name the unit does not keep.
        /// </summary>
        public static PerformanceMeasurement Get(string name)
        {
            Histogram histogram;
            if (name == null || !Histograms.TryGetValue(name, out histogram))
            {
                return null;
            }
            lock (histogram)
            {
                return new PerformanceMeasurement { Name = name, Histogram = histogram.Copy() };
            }
        }

        /// <summary>
        /// Clears one histogram, or every one for "All"; false for an unknown name.
        /// </summary>
        public static bool Clear(string name)
        {
            List<Histogram> chosen = name == "All" ? Histograms.Values.ToList()
                : Histograms.ContainsKey(name ?? "") ? new List<Histogram> { Histograms[name] } : new List<Histogram>();
            foreach (Histogram histogram in chosen)
            {
                lock (histogram)
                {
                    histogram.Reset();
                }
            }
            return chosen.Count > 0;
        }

        private class Histogram
        {
            private readonly PerformanceHistogram _data;

            public Histogram(string units, double minBin, double maxBin)
            {
                _data = new PerformanceHistogram { Units = units, MinBin = minBin, MaxBin = maxBin, XArray = new double[BinCount], Bins = new double[BinCount] };
                double width = (maxBin - minBin) / BinCount;
                for (int i = 0; i < BinCount; i++)
                {
                    _data.XArray[i] = minBin + (i + 0.5) * width;
                }
                Reset();
            }

            public void Add(double value)
            {
                _data.TotalCounts++;
                if (value < _data.MinBin)
                {
                    _data.UnderRangeCount++;
                    _data.MinUnderrange = Math.Min(_data.MinUnderrange, value);
                }
                else if (value >= _data.MaxBin)
                {
                    _data.OverRangeCount++;
                    _data.MaxOverrange = Math.Max(_data.MaxOverrange, value);
                }
                else
                {
                    _data.Bins[(int)((value - _data.MinBin) / (_data.MaxBin - _data.MinBin) * BinCount)]++;
                }
            }

            public void Reset()
            {
                Array.Clear(_data.Bins, 0, BinCount);
                _data.UnderRangeCount = 0;
                _data.OverRangeCount = 0;
                _data.TotalCounts = 0;
                _data.MinUnderrange = double.MaxValue;
                _data.MaxOverrange = double.MinValue;
            }

            public PerformanceHistogram Copy()
            {
                return new PerformanceHistogram
                {
                    Units = _data.Units,
                    MinBin = _data.MinBin,
                    MaxBin = _data.MaxBin,
                    XArray = (double[])_data.XArray.Clone(),
                    Bins = (double[])_data.Bins.Clone(),
                    UnderRangeCount = _data.UnderRangeCount,
                    OverRangeCount = _data.OverRangeCount,
                    TotalCounts = _data.TotalCounts,
                    MinUnderrange = _data.MinUnderrange,
                    MaxOverrange = _data.MaxOverrange
                };
            }
        }
    }
}
