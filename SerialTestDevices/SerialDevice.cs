using System;
using System.IO.Ports;

namespace SerialTestDevices
{
    public class SerialDevice
    {
        protected SerialPort Port;

        protected SerialDevice(String portName)
        {
            Port = new SerialPort();
            Port.PortName = portName;

            // All of the devices we will deal with here use this setup
            Port.DataBits = 8;
            Port.Parity = Parity.None;
            Port.Handshake = Handshake.None;
            Port.StopBits = StopBits.One;
            // ReadLine stops at a carriage return alone, so every request written and every reply
            // read is split on "\r".
            Port.NewLine = "\r";
            // Mono does not implement DiscardNull and throws, so there nulls are kept.
            try { Port.DiscardNull = true; } catch (NotImplementedException) { }

            // Twenty seconds; a silent device makes ReadLine throw TimeoutException rather than
            // hang.
            Port.ReadTimeout = 20000;
        }

        protected SerialDevice(String portName, int baudRate) : this(portName)
        {
            // Set the baud rate for this device.
            Port.BaudRate = baudRate;
        }

        public void ClosePort()
        {
            if (Port != null)
            {
                Port.Close();
                // Nulling the port makes IsOpen report false afterwards and lets ClosePort be
                // called again without effect.
                Port = null;
            }
        }

        protected void Open()
        {
            Port.Open();
        }

        public bool IsOpen
        {
            get { return Port != null && Port.IsOpen; }
        }
    }
}
