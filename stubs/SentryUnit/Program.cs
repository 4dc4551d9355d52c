// Stand-in for the unit's firmware (the radiation-measuring unit the program configures and tests).
// This file: the command line, the start of every part, and the unit's own log (LOG/Application.log).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace SentryUnit
{
    /// <summary>
    /// What the command line asked for.
    /// </summary>
    public class UnitOptions
    {
        public UnitOptions()
        {
            TcpPort = 50000;
            DiscoveryPort = 50001;
            DataFolder = Path.Combine("stubs", Path.Combine("SentryUnit", "data"));
            Values = new Dictionary<string, double>();
        }

        public int TcpPort { get; set; }
        public int DiscoveryPort { get; set; }
        public string SerialPath { get; set; }
        public string LoopbackPath { get; set; }
        public string DataFolder { get; set; }
        public string SerialNumber { get; set; }
        public Dictionary<string, double> Values { get; private set; }

        public const string Usage =
            "usage: mono SentryUnit.exe [--port N] [--discovery-port N] [--serial PATH] [--loopback PATH]\n" +
            "                           [--data DIR] [--set Name=Value]... [--serial-number SN]\n" +
            "  --port N            TCP port on 127.0.0.1 (default 50000; 0 picks a free one)\n" +
            "  --discovery-port N  UDP discovery port on 127.0.0.1 (default 50001; 0 picks a free one)\n" +
            "  --serial PATH       the unit's end of its serial line\n" +
            "  --loopback PATH     the unit's end of the line used by the COM2 USB loopback self-test\n" +
            "  --data DIR          database, LOG/, FTP/ and RSDetecton.config.xml (default stubs/SentryUnit/data)\n" +
            "  --set Name=Value    a measurement's value, e.g. --set GammaCurrent=-1e-12\n" +
            "  --serial-number SN  the unit's serial number";

        /// <summary>
        /// Reads the arguments; throws ArgumentException with the reason when one is wrong.
        /// </summary>
        public static UnitOptions Parse(string[] args)
        {
            var options = new UnitOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i];
                if (i + 1 >= args.Length)
                {
                    throw new ArgumentException(name + " needs a value");
                }
                string value = args[++i];
                switch (name)
                {
                    case "--port":
                        options.TcpPort = ParsePort(name, value);
                        break;
                    case "--discovery-port":
                        options.DiscoveryPort = ParsePort(name, value);
                        break;
                    case "--serial":
                        options.SerialPath = value;
                        break;
                    case "--loopback":
                        options.LoopbackPath = value;
                        break;
                    case "--data":
                        options.DataFolder = value;
                        break;
                    case "--serial-number":
                        options.SerialNumber = value;
                        break;
                    case "--set":
                        int equals = value.IndexOf('=');
                        double number;
                        if (equals < 1 || !double.TryParse(value.Substring(equals + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        {
                            throw new ArgumentException("--set wants Name=Value with a number, not \"" + value + "\"");
                        }
                        options.Values[value.Substring(0, equals)] = number;
                        break;
                    default:
                        throw new ArgumentException("unknown option " + name);
                }
            }
            return options;
        }

        private static int ParsePort(string name, string value)
        {
            int port;
            if (!int.TryParse(value, out port) || port < 0 || port > 65535)
            {
                throw new ArgumentException(name + " wants a port number, not \"" + value + "\"");
            }
            return port;
        }
    }

    /// <summary>
    /// The unit's activity log: LOG/Application.log in the data folder, echoed to standard error.
    /// </summary>
    public static class UnitLog
    {
        private static readonly object Lock = new object();
        private static string _path;

        public static void Open(string logFolder)
        {
            Directory.CreateDirectory(logFolder);
            _path = Path.Combine(logFolder, "Application.log");
        }

        public static void WriteLine(string text)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + text;
            lock (Lock)
            {
                Console.Error.WriteLine(line);
                if (_path != null)
                {
                    File.AppendAllText(_path, line + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Empties the log (the ClearDebugLog request).
        /// </summary>
        public static void Clear()
        {
            lock (Lock)
            {
                if (_path != null)
                {
                    File.WriteAllText(_path, "");
                }
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 1 && (args[0] == "--help" || args[0] == "-h"))
            {
                Console.WriteLine(UnitOptions.Usage);
                return 0;
            }
            UnitOptions options;
            try
            {
                options = UnitOptions.Parse(args);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine("SentryUnit: " + e.Message);
                Console.Error.WriteLine(UnitOptions.Usage);
                return 2;
            }

            try
            {
                string dataFolder = Path.GetFullPath(options.DataFolder);
                Directory.CreateDirectory(Path.Combine(dataFolder, "FTP"));
                UnitLog.Open(Path.Combine(dataFolder, "LOG"));
                AppendLine(Path.Combine(dataFolder, Path.Combine("LOG", "Watchdog.log")), "Watchdog started; unit firmware is running");
                AppendLine(Path.Combine(dataFolder, Path.Combine("LOG", "Ftp.log")), "FTP log opened; files are served from " + dataFolder);

                var state = new UnitState(options, dataFolder);
                var database = new UnitDatabase(Path.Combine(dataFolder, "Sentry.sqlite"), state.Configurations);
                var selfTests = new SelfTests(state, options.LoopbackPath);
                var handler = new RequestHandler(state, database, selfTests);
                var links = new LinkServer(state, handler);
                var notifier = new Notifier(state, database, links);
                handler.Links = links;
                handler.Notifier = notifier;

                links.StartTcp(options.TcpPort);
                links.StartDiscovery(options.DiscoveryPort);
                if (options.SerialPath != null)
                {
                    links.StartSerial(options.SerialPath);
                }
                notifier.Start();

                UnitLog.WriteLine("Unit " + state.Unit.UnitSerialNumber + " started, data folder " + dataFolder);
                // A line on standard output tells whoever started the unit that it is ready.
                Console.WriteLine("SentryUnit ready: TCP 127.0.0.1:" + links.TcpPort + " UDP 127.0.0.1:" + links.DiscoveryPort
                                  + (options.SerialPath != null ? " serial " + options.SerialPath : ""));
                Console.Out.Flush();
                Thread.Sleep(Timeout.Infinite);
                return 0;
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine("SentryUnit: " + e.Message);
                return 2;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("SentryUnit: " + e);
                return 1;
            }
        }

        private static void AppendLine(string path, string text)
        {
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + text + Environment.NewLine);
        }
    }
}
