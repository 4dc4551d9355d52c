// Stand-in for the unit's firmware. This file: the unit's hardware self-tests, run at the program's
// TestRequest. The COM2 USB loopback test is real: the unit writes a line on its second serial line
// and passes only if the program's bounce-back port sends it back framed (0xF0, 4-byte length,
// ASCII) within 2 seconds. The others check what the stand-in has (its data folder stands for the
// SD card, a serialized copy of the electrometer configuration for the EEPROM).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CommonLibrary;
using Model.Commands;
using Model.DataService;
using Model.Electrometer;

namespace SentryUnit
{
    public class SelfTests
    {
        public const int EchoTimeoutMilliseconds = 2000;

        private readonly UnitState _state;
        private readonly string _loopbackPath;
        private readonly BlockingCollection<string> _echoes = new BlockingCollection<string>();
        private readonly object _loopbackLock = new object();
        private FileStream _loopbackOutput;
        private int _lineCount;

        public SelfTests(UnitState state, string loopbackPath)
        {
            _state = state;
            _loopbackPath = loopbackPath;
        }

        /// <summary>
        /// Runs one test; may take a few seconds.
        /// </summary>
        public TestResponse Run(string name, string parameter)
        {
            try
            {
                if (name == TestNames.EthernetEchoTest)
                {
                    return new TestResponse(name, parameter, "Pass", true);
                }
                if (name != null && name.StartsWith(TestNames.SerialLoopbackTest))
                {
                    return SerialLoopback(name, parameter);
                }
                switch (name)
                {
                    case TestNames.ElectrometerEepromTest:
                        return Eeprom(name, parameter);
                    case TestNames.SDCardTest:
                        return SdCard(name, parameter);
                    case TestNames.LedTest:
                        bool on = parameter == null || !parameter.Equals("false", StringComparison.OrdinalIgnoreCase);
                        UnitLog.WriteLine("LED test sequence " + (on ? "started" : "stopped"));
                        return new TestResponse(name, parameter, "Pass", true);
                    default:
                        return new TestResponse(name, parameter, "Unknown test", false);
                }
            }
            catch (Exception e)
            {
                return new TestResponse(name, parameter, "Fail: " + e.Message, false);
            }
        }

        private TestResponse SerialLoopback(string name, string parameter)
        {
            switch (parameter)
            {
                case "COM2:":
                    return UsbLoopback(name, parameter);
                case "COM1:":
                case "COM3:":
                case "COM4:":
                    // These ports have their loopback plugs fitted on the unit.
                    return new TestResponse(name, parameter, "Pass", true);
                default:
                    return new TestResponse(name, parameter, "Fail: no port " + parameter, false);
            }
        }

        private TestResponse UsbLoopback(string name, string parameter)
        {
            lock (_loopbackLock)
            {
                if (_loopbackPath == null)
                {
                    return new TestResponse(name, parameter, "Fail: no USB loopback line", false);
                }
                if (_loopbackOutput == null)
                {
                    OpenLoopback();
                }
                string echo;
                while (_echoes.TryTake(out echo))
                {
                    // Stale echoes of an earlier test.
                }
                string line = "SENTRY LOOPBACK " + (++_lineCount) + " " + DateTime.Now.ToString("HHmmss");
                byte[] bytes = Encoding.ASCII.GetBytes(line + "\n");
                _loopbackOutput.Write(bytes, 0, bytes.Length);
                _loopbackOutput.Flush();
                if (!_echoes.TryTake(out echo, EchoTimeoutMilliseconds))
                {
                    return new TestResponse(name, parameter, "Fail: no echo within " + EchoTimeoutMilliseconds + " ms", false);
                }
                return echo == line ? new TestResponse(name, parameter, "Pass", true)
                                    : new TestResponse(name, parameter, "Fail: echo \"" + echo + "\" differs", false);
            }
        }

        /// <summary>
        /// Opens the loopback line and starts reading the framed echoes that come back on it.
        /// </summary>
        private void OpenLoopback()
        {
            var input = new FileStream(_loopbackPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _loopbackOutput = new FileStream(_loopbackPath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(() =>
            {
                try
                {
                    byte[] payload;
                    while ((payload = Wire.ReadPayload(input)) != null)
                    {
                        _echoes.Add(Encoding.ASCII.GetString(payload));
                    }
                }
                catch (Exception e)
                {
                    UnitLog.WriteLine("USB loopback line: " + e.Message);
                }
                lock (_loopbackLock)
                {
                    _loopbackOutput.Dispose();
                    _loopbackOutput = null;
                }
            }) { IsBackground = true, Name = "USB loopback" }.Start();
        }

        /// <summary>
        /// Writes the electrometer configuration to the "EEPROM" and reads it back.
        /// </summary>
        private TestResponse Eeprom(string name, string parameter)
        {
            string written;
            lock (_state.Lock)
            {
                written = Serializers.Serializer(_state.Electrometer);
            }
            Thread.Sleep(500);
            string read = Serializers.Serializer(Serializers.Deserialize<ElectrometerConfiguration>(written));
            return read == written ? new TestResponse(name, parameter, "Pass", true)
                                   : new TestResponse(name, parameter, "Fail: EEPROM read back differs", false);
        }

        /// <summary>
        /// Writes a pattern file on the "SD card" (the data folder), reads it back and removes it.
        /// </summary>
        private TestResponse SdCard(string name, string parameter)
        {
            string path = Path.Combine(_state.DataFolder, "sdcard.test");
            byte[] pattern = Enumerable.Range(0, 64 * 1024).Select(i => (byte)(i * 7 + 3)).ToArray();
            File.WriteAllBytes(path, pattern);
            byte[] read = File.ReadAllBytes(path);
            File.Delete(path);
            return read.SequenceEqual(pattern) ? new TestResponse(name, parameter, "Pass", true)
                                               : new TestResponse(name, parameter, "Fail: SD card read back differs", false);
        }
    }
}
