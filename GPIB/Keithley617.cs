/*
 * Drives a Keithley 617 electrometer over GPIB: OpenDevice sends a setup string, and
 * MeasureCurrent sends a trigger command, reads the reply text and parses it as a number. Errors
 * are shown in a message box.
 */
using System;
using NationalInstruments.NI4882;
using System.Windows.Forms;

namespace GPIB
{
	public class Keithley617 : NationalInstruments.NI4882.Device
	{
		public Keithley617(int boardID, int primaryAddress)
		:base(boardID, (byte) primaryAddress)
		{
		}

		public static Keithley617 OpenDevice(int boardID, int primaryAddress)
		{
			Keithley617 dev = new Keithley617(boardID, primaryAddress);
			
			// The result is ignored, so a device is returned even if setup failed.
			dev.OutputString("F1R0O1G1X");

			return dev;
		}

		public bool OutputString(string outputStr)
		{
			try
			{
				this.Write(outputStr);
				return true;
			}
			catch(Exception E)
			{
				MessageBox.Show(E.Message);
				return false;
			}
		}

		public double MeasureCurrent()
		{
			try
			{
				OutputString("T3X");
				string Reading = this.ReadString();
				// Parse uses the current culture.
				return double.Parse(Reading);
			}
			catch (Exception E)
			{
				MessageBox.Show(E.Message);
				// A failed read returns NaN, so it cannot be taken for a genuine zero reading.
				return double.NaN;
			}

		}
	}
}
