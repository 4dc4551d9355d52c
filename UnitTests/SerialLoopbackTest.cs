using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.DataService;
using Model.MvvmMessages;

namespace UnitTests
{
    /// <summary>
    /// For "COM2:" this PC acts as the far end: a background thread reads one line from the open
    /// port and writes it back framed.
    /// </summary>
    public class SerialLoopbackTest : UnitTestBase
    {
        /// <summary>
        /// Static, so every instance shares the single port, the single reader thread and the
        /// single wait handle.
        /// </summary>
        private static readonly AutoResetEvent ThreadWaitHandle = new AutoResetEvent(false);

        private static string _bounceBackPort;
        private static SerialPort _serialPort;

        public SerialLoopbackTest(string portName, string testParameter, SentryDataService dataService, Action<UnitTestBase> resultCallback)
            : base(TestNames.SerialLoopbackTest + " (" + portName + ")", testParameter, TimeSpan.FromSeconds(3), dataService, resultCallback)
        { }

        private SerialLoopbackTest(UnitTestBase test)
            : base(test.Name, test.TestParameter, test.ExpectedRunTime, test.DataService, test.ResultCallback)
        { }

        public override UnitTestBase Clone() { return new SerialLoopbackTest(this); }

        public override void StartTest()
        {
            // Blocks the caller for about 1 second until the reader thread signals.
            // OpenSerialBounceBackPort must have succeeded first, or the read fails on a null
            // port.
            if (TestParameter == "COM2:")
                SetupSerialBounceBackThread();


            Messenger.Default.Register<mvvmTestResponse>(this, HandleTestResponse);
            // base.StartTime is set only after the wait for the reader thread, so that delay is
            // not counted in TestTime.
            base.StartTest();

            // Port bouncing back is already set up (if needed)
            DataService.SendTestRequest(Name, TestParameter);
        }
        public override void StopTest()
        {
            Messenger.Default.Unregister<mvvmTestResponse>(this, HandleTestResponse);
            base.StopTest();
        }





        // Loop back serial port for testing
        public static bool OpenSerialBounceBackPort(string bounceBackPort)
        {
            // Returns false instead of throwing when the port cannot be created or opened.
            try
            {
                // Open the bounce back serial port
                _serialPort = new SerialPort(bounceBackPort, 460800, Parity.None, 8)              // open the serial port
                {
                    ReadTimeout = 2000
                };
                // The port runs at 460800 baud, 8 data bits and no parity. Reads give up after
                // 2000 ms.
                _serialPort.Open();
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }
        /// <summary>
        /// Throws if the port was never opened, since _serialPort is null then.
        /// </summary>
        public static void CloseSerialPort()
        {
            _serialPort.Close();
            _serialPort.Dispose();
        }

        // Wait until the bounce back thread is set up
        public static void SetupSerialBounceBackThread()
        {
            var thread = new Thread(SerialBounceBackThread)
            {
                Priority = ThreadPriority.Normal,
                Name = "SerialLoopbackThread",
                IsBackground = true
            };
            thread.Start();
            // Auto-resets, so each Set releases exactly one waiting StartTest.
            ThreadWaitHandle.WaitOne();
        }
        // Wait for message from Sentry and send it back
        private static void SerialBounceBackThread()
        {
            string messageString = "";
            // Gives the thread time to start before it signals; the read only begins after the
            // signal.
            Thread.Sleep(1000);
            ThreadWaitHandle.Set();  // Tell the UI that everything is setup here
            try
            {
                // Reads a single line. The newline is removed, and a TimeoutException after 2 s
                // leaves the string empty, so nothing is sent back.
                messageString = _serialPort.ReadLine();              // Wait here for any message to bounce to COM1:/Dev/ttyS0
            }
            catch (TimeoutException)
            {
                // Just ignore this, nothing is sent back
            }
            if (messageString != "")
            {
                // Wrap the message in the proper format and send it back
                var outputMessage = new byte[messageString.Length + 5];
                // The frame is 0xF0, a 4-byte length in the machine's byte order (little-endian on
                // x86) and then the ASCII text. For example, "ABC" gives 8 bytes: F0 03 00 00 00
                // 41 42 43.
                int messageLen = messageString.Length;
                outputMessage[0] = MessageFraming.StartByte;
                Array.Copy(BitConverter.GetBytes(messageLen), 0, outputMessage, 1, 4);
                // Non-ASCII characters are sent as '?'.
                Array.Copy(Encoding.ASCII.GetBytes(messageString), 0, outputMessage, 5, messageLen);
                _serialPort.Write(outputMessage, 0,
                                  messageLen + 5);
                
            }

        }

    }
}
