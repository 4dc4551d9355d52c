using System;

namespace SerialTestDevices
{
    public enum DMMType { Dmm187, Dmm189, Dmm289 };
    public enum MeasurementType { VAC, mVAC, VDC, mVDC, Other };

    // Encapsulate a Fluke meter connected via RS-232 cable for use in the tester.
    public class FlukeMeter : SerialDevice
    {
        public String MeterID { get; set; }

        public DMMType DMMType { get; set; }

        public double VoltageAttenuation { get; set; }

        /* This constructor establishes the port for the meter.  The 289
         * talks at 115200 baud; the other models use 9600.
         */

        public FlukeMeter(String portName, DMMType dmmType) : base(portName)
        {
            VoltageAttenuation = 1.0;

            Port.BaudRate = 9600;
            DMMType = dmmType;

            if (dmmType == DMMType.Dmm289)
            {
                // The 289 replaces the default 9600 baud; this must be set before the port is
                // opened.
                Port.BaudRate = 115200;
            }
        }

        public static FlukeMeter CreateMeter(String portName, DMMType dmmType)
        {
            // Any failure to open or identify, including a read timeout, closes the port and
            // returns null instead of throwing.
            FlukeMeter meter = null;
            try
            {
                meter = new FlukeMeter(portName, dmmType);
                meter.Open();
                meter.GetId();
                
                // A meter that answers but does not identify as FLUKE also yields null, so callers
                // must check the result before use.
                if (meter.MeterID == "")
                {
                    meter.ClosePort();
                    return null;
                }

                if (meter.MeterID.StartsWith("FLUKE"))
                {
                    // We've got the right port.
                    return meter;
                }
                else
                {
                    meter.ClosePort();
                    return null;
                }
            }
            catch (Exception)
            {
                if (meter != null)
                {
                    meter.ClosePort();
                }
                return null;
            }
        }

        /* This simple function extracts just the digits from the response
         * returned from the Fluke meter.  All the 183-189 models work the
         * same way, returning lots of spaces between the value and rest of
         * the text, and the 289 is similar but returns a comma between the
         * value and text.
         */
        private double DecodeValue(String resp)
        {
            // Trim off the rest of the response.
            if (DMMType == DMMType.Dmm289)  // This is the 289
            {
                int commaIndex = resp.IndexOf(",");

                // IndexOf returns -1 when there is no comma, and Substring then throws instead of
                // returning text.
                String valStr = resp.Substring(0, commaIndex);

                return Double.Parse(valStr);
            }

            // Must be one of the 80 series.
            int firstCommaIndex = resp.IndexOf(",");
            // The value runs from just after the first comma up to the first space, so a reply
            // shaped as "BLOL: 0885,Out" would yield the text between them.
            int firstSpaceIndex = resp.IndexOf(" ");

            String valueStr = resp.Substring(firstCommaIndex + 1, firstSpaceIndex - firstCommaIndex - 1);

            return Double.Parse(valueStr);
        }

        // Get and strip the response to the ID request.
        public void GetId()
        {
            String meterId = ReadDmm("ID", false);

            // Replies of ten characters or fewer are treated as no identification, leaving an
            // empty ID that CreateMeter rejects.
            if (meterId.Length > 10)
            {
                String[] tokens = meterId.Split(',');

                MeterID = tokens[0];
            }
            else
            {
                MeterID = "";
            }

            return;
        }

        /* Issue request and return the response.  You need to have set the
         * meter to remote mode prior to calling this.
         * 
         * The cmdAckOnly field is here for requests which do not actually
         * return a value - only a COMMAND DONE response.  If that field is
         * true, we simply return the response instead of trying to read again
         * for another line.  If it is false, we read again looking for a
         * measurement value, but if that fails we return just the response.
         */
        public String ReadDmm(String request, bool cmdAckOnly)
        {
            Port.WriteLine(request);

            String resp = Port.ReadLine();

            // If the response looks like the COMMAND DONE response, we try to read again
            if ((resp.Length < 5) && (!cmdAckOnly))
            {
                resp = Port.ReadLine();    // Should be the actual answer
            }

            return resp;
        }

        // Send back whatever the meter says it is measuring now.
        public MeasurementType QueryMeasurement()
        {
            String resp = ReadDmm("QM", false);

            // The millivolt tests come first because any reply containing "mV DC" also contains "V
            // DC".
            if ((resp.IndexOf("mV DC") > 0) || (resp.IndexOf("mVDC") > 0))
            {
                return MeasurementType.mVDC;
            }

            if ((resp.IndexOf("V DC") > 0) || (resp.IndexOf("VDC") > 0))
            {
                return MeasurementType.VDC;
            }

            if ((resp.IndexOf("mV AC") > 0) || (resp.IndexOf("mVAC") > 0))
            {
                return MeasurementType.mVAC;
            }

            if ((resp.IndexOf("V AC") > 0) || (resp.IndexOf("VAC") > 0))
            {
                return MeasurementType.VAC;
            }

            return MeasurementType.Other;
        }

        // Make a measurement and return the value.
        public double Measure()
        {
            String resp = "";

            // The query is repeated ten times and only the last reply is decoded, unless an
            // earlier reply reports out of range.
            for (int i = 0; i < 10; ++i)
            {
                resp = ReadDmm("QM", false);

                // Out of range is "BLOL: 0885,Out"
                if (resp.IndexOf("Out") != -1)
                {
                    // Out of range is reported as zero volts, which callers cannot tell apart from
                    // a real zero reading.
                    return 0.0;
                }
            }

            // The reading is multiplied by the attenuation, so with a factor of 10.0 a meter
            // reading of 1.25 is returned as 12.5.
            return DecodeValue(resp) * VoltageAttenuation;
        }

        public void SetFunction(int keyCode)
        {
            ReadDmm("SF " + keyCode.ToString(), true);
        }

        public void PressRange()
        {
            SetFunction(17);
        }

        // Meter test function
        public static void TestMeter()
        {
            FlukeMeter meter = FlukeMeter.CreateMeter("COM14", DMMType.Dmm289);
            if (meter == null)
            {
                return;
            }

            meter.QueryMeasurement();

            meter.Measure();

            meter.ClosePort();
        }
    }
}
