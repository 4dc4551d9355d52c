// Stand-in for the GPIB library's device class, which is not available here; written from its callers.
// There is no bus: each write is logged to standard error, and the last source value written on a
// board ("V<number>X") is what a meter on that board reads back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace NationalInstruments.NI4882
{
    public class Device
    {
        private static readonly Dictionary<int, double> LastValues = new Dictionary<int, double>();
        private static readonly Regex SourceValue = new Regex(@"^V([-+0-9.eE]+)X$");

        private readonly int _boardNumber;
        private readonly byte _primaryAddress;

        public Device(int boardNumber, byte primaryAddress)
        {
            _boardNumber = boardNumber;
            _primaryAddress = primaryAddress;
        }

        public void Write(string data)
        {
            Console.Error.WriteLine("GPIB board {0} address {1} <- {2}", _boardNumber, _primaryAddress, data);

            Match match = SourceValue.Match(data ?? "");
            double value;
            if (match.Success && double.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                lock (LastValues)
                {
                    LastValues[_boardNumber] = value;
                }
            }
        }

        public string ReadString()
        {
            lock (LastValues)
            {
                double value;
                return LastValues.TryGetValue(_boardNumber, out value) ? value.ToString("R", CultureInfo.InvariantCulture) : "0";
            }
        }
    }
}
