/*
 * Drives a Keithley 263 current source over GPIB and corrects requested currents against
 * calibration data for two known serial numbers. OpenDevice creates one shared device, picks the
 * calibration table by serial number, stores it in a SplineFit and sends an initial setup string.
 * The stored table is used by AdjustedValueSpline, and the stored serial number selects the
 * formula in AdjustedValueEquation. OutputCurrent formats a value into a source command and
 * records it in LastCurrent.
 */
using System;
using NationalInstruments.NI4882;

namespace GPIB
{
	public class Keithley263 : NationalInstruments.NI4882.Device
	{
		public static double LastCurrent = 0;
		public static string SerialNumber = "";
		public static bool ApplyCorrection = true;

		/// <summary>
		/// Each measured array pairs index by index with the output array of the same length, and
		/// runs from least to most negative, the order SplineFit.DetermineIndex relies on.
		/// </summary>
		static readonly double[] MeasuredCurrentArray261 = new double[] { -7.00e-14, -8.00e-14, -1.20e-13, -2.10e-13, -2.90e-13, -5.10e-13, -7.70e-13, -1.20e-12, -1.81e-12, -2.73e-12, -4.11e-12, -6.14e-12, -9.19e-12 };
		static readonly double[] OutputCurrentArray261 = new double[] { -1.20e-13, -1.30e-13, -1.70e-13, -2.50e-13, -3.70e-13, -5.50e-13, -8.20e-13, -1.23e-12, -1.85e-12, -2.77e-12, -4.15e-12, -6.23e-12, -9.34e-12 };
		static readonly double[] MeasuredCurrentArray0901395 = new double[] { -1.342e-13, -1.560e-13, -1.864e-13, -2.308e-13, -2.765e-13, -3.257e-13, -3.828e-13, -4.540e-13, -5.418e-13, -6.491e-13, -7.789e-13, -9.350e-13, -1.123e-12, -1.353e-12, -1.621e-12, -1.937e-12, -2.317e-12, -2.777e-12, -3.330e-12, -3.993e-12, -4.790e-12, -5.747e-12, -6.894e-12, -8.272e-12, -9.924e-12, -1.191e-11, -1.428e-11, -1.714e-11, -2.056e-11, -2.467e-11, -2.960e-11, -3.552e-11, -4.262e-11, -5.114e-11, -6.136e-11, -7.364e-11, -8.835e-11 };
		static readonly double[] OutputCurrentArray0901395 = new double[] { -1.250e-13, -1.500e-13, -1.800e-13, -2.160e-13, -2.592e-13, -3.110e-13, -3.732e-13, -4.479e-13, -5.375e-13, -6.450e-13, -7.740e-13, -9.288e-13, -1.115e-12, -1.337e-12, -1.605e-12, -1.926e-12, -2.311e-12, -2.773e-12, -3.328e-12, -3.993e-12, -4.792e-12, -5.751e-12, -6.901e-12, -8.281e-12, -9.937e-12, -1.192e-11, -1.431e-11, -1.717e-11, -2.061e-11, -2.473e-11, -2.967e-11, -3.561e-11, -4.273e-11, -5.127e-11, -6.153e-11, -7.383e-11, -8.860e-11 };

		/// <summary>
		/// Shared single instance: once set, every OpenDevice call returns it.
		/// </summary>
		static Keithley263 _device;
		static SplineFit _keithleyCorrection;

		public Keithley263(int boardID, int primaryAddress)
		:base(boardID, (byte) primaryAddress)
		{
		}

		public static Keithley263 OpenDevice(int boardID, int primaryAddress, string serialNumber, bool applyCorrection)
		{
			// Later calls ignore their arguments, including a different serial number or
			// correction flag.
			if(_device == null)
			{
				ApplyCorrection = applyCorrection;
				SerialNumber = serialNumber;

				// Only the serial numbers with a correction table create and configure a device. Any
				// other serial leaves _device null, so null is returned. A failed setup leaves it null
				// too, so a later call tries again.
				if (serialNumber == "0901395")
				{
					_keithleyCorrection = new SplineFit(MeasuredCurrentArray0901395, OutputCurrentArray0901395);
					_device = new Keithley263(boardID, primaryAddress);
					// put device in correct operational setting so it always sits there ready
					if(!_device.OutputString("F1R0V0O1X")) return _device = null;
				}
				else if (serialNumber == "261")
				{
					_keithleyCorrection = new SplineFit(MeasuredCurrentArray261, OutputCurrentArray261);
					_device = new Keithley263(boardID, primaryAddress);
					if(!_device.OutputString("F1R0V0O1X")) return _device = null;
				}

				return _device;
			}
			else
			{
				return _device;
			}
		}

		/// <summary>
		/// Relies on OpenDevice having built _keithleyCorrection for a known serial number.
		/// </summary>
		public static double AdjustedValueSpline(double amps)
		{
			return _keithleyCorrection.AdjustedValue(amps);
		}

		static double AdjustedValueEquation_0901395(double amps)
		{
			// The correction applies only to negative currents smaller in magnitude than 2.6e-12 A.
			// Larger currents, zero and positive currents pass through unchanged.
			if (amps > -2.6e-12 && amps < 0)
			{
				// Worked example: amps = -1e-12 gives about 1.711e-8 * 1.159e8 ≈ 1.98 percent, so
				// the result is about -9.80e-13.
				double percentLower = 1.711e-08*Math.Pow(-amps, -0.672);
				return amps*(1-(percentLower/100));
			}
			else
				return amps;
		}

		public static double AdjustedValueEquation(double amps)
		{
			if (SerialNumber == "0901395")
				return AdjustedValueEquation_0901395(amps);
			else
				return amps;
		}

		public bool OutputString(string outputStr)
		{
			try
			{
				this.Write(outputStr);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		public bool OutputCurrent(double value)
		{
			// Records the requested value even if the write fails; the result tells whether it was
			// written.
			LastCurrent = value;

			if(value == 0.0)
			{
				// Gives five decimals in scientific form, for example 1.5e-12 becomes
				// "V1.50000e-12X".
				string currentStr = string.Format("{0:0.00000e+00}", value);
				return OutputString("V"+currentStr+"X");
			}
			else
			{
				string currentStr = string.Format("{0:0.00000e+00}", value);
				return OutputString("V"+currentStr+"X");
			}
		}
	}

	/// <summary>
	/// Maps a value through a table by straight-line interpolation between neighbouring points,
	/// extrapolating from the end segments.
	/// </summary>
	public class SplineFit
	{
		protected double[] DesiredValue;
		protected double[] OutputValue;

		public SplineFit()
		{}

		public SplineFit(double[] desiredValue, double[] outputValue)
		{
			DesiredValue = desiredValue;
			OutputValue = outputValue;
		}

		public double AdjustedValue(double desiredValue)
		{
			int first = DetermineIndex(desiredValue);
			// Worked example with the 261 table: -1.0e-13 selects index 2, so m = 4e-14/4e-14 = 1
			// and c = -5e-14, giving -1.5e-13.
			double m = (OutputValue[first-1] - OutputValue[first])/(DesiredValue[first-1] - DesiredValue[first]);
			double c = OutputValue[first-1] - m*DesiredValue[first-1];
			return (m*desiredValue)+c;
		}

		private int DetermineIndex(double desired)
		{
			// A value above the first entry uses the first segment, and one at or below the last
			// entry uses the last segment, so the index is always at least 1.
			if(desired>DesiredValue[0]) return 1;
			
			if(desired <= DesiredValue[DesiredValue.Length-1]) return DesiredValue.Length-1;

			else
			{
				for(int index = 1; index < DesiredValue.Length; index++)
				{
					// Returns the first point at or below the value, so the value lies between
					// index-1 and index.
					if(desired >= DesiredValue[index]) return index;
				}
			}

			return -1;
		}
	}
}
