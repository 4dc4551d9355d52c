namespace Model.Measurements
{
    /// <summary>
    /// A histogram of one of the unit's timings or counts: Bins[i] values fell in the bin
    /// centred on XArray[i]; values outside MinBin..MaxBin are counted apart, with the smallest
    /// and largest of them (Double.MaxValue / Double.MinValue while there are none).
    /// </summary>
    public class PerformanceHistogram
    {
        public string Units { get; set; }
        public double MinBin { get; set; }
        public double MaxBin { get; set; }
        public double[] XArray { get; set; }
        public double[] Bins { get; set; }
        public int UnderRangeCount { get; set; }
        public int OverRangeCount { get; set; }
        public int TotalCounts { get; set; }
        public double MinUnderrange { get; set; }
        public double MaxOverrange { get; set; }
    }

    public class PerformanceMeasurement
    {
        public string Name { get; set; }
        public PerformanceHistogram Histogram { get; set; }
    }
}
