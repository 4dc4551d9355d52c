// Stand-in for the graph library's data converter, which is not available here; written from its callers.
using System;
using System.Globalization;

namespace NationalInstruments
{
    public static class DataConverter
    {
        // A TimeSpan becomes its total seconds; anything else goes through Convert.ChangeType.
        public static object Convert(object value, Type conversionType)
        {
            if (value is TimeSpan && conversionType == typeof(double))
            {
                return ((TimeSpan)value).TotalSeconds;
            }
            return System.Convert.ChangeType(value, conversionType, CultureInfo.InvariantCulture);
        }
    }
}
