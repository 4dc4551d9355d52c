// The Fluke meter driver (SerialTestDevices) over a real serial line: a socat pty pair
// (stubs/serial/line.sh) with the meter stand-in (stubs/fluke/flukemeter.py) on the far end.
// Run the test process with LD_PRELOAD=stubs/serial/modemlines.so so Mono can open the pty.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SerialTestDevices;
using Xunit;

namespace Tests
{
    // One socat line /dev/ttyUSB_COM<n> <-> a temp path, with an optional program on the far end.
    public sealed class SerialLine : IDisposable
    {
        /// <summary>
        /// COM numbers start at 60 and only grow, and they are shared by every SerialLine in the
        /// process. comLock keeps two lines built at the same time from taking the same number.
        /// </summary>
        static int nextCom = 60;
        static readonly object comLock = new object();
        /// <summary>
        /// Both processes are stopped in Dispose. farEnd stays null until StartFarEnd is called.
        /// </summary>
        Process socat, farEnd;

        /// <summary>
        /// Port is the device link handed to the driver; End is the temp path that the far-end
        /// program opens.
        /// </summary>
        public readonly string Port, End;

        public SerialLine()
        {
            int n;
            lock (comLock)
            {
                // Numbers whose link already exists are skipped. For example, if /dev/ttyUSB_COM60
                // exists, the line uses 61.
                do n = nextCom++; while (File.Exists("/dev/ttyUSB_COM" + n));
            }
            Port = "/dev/ttyUSB_COM" + n;
            // Putting the process id and the number in the name keeps two runs or two lines from
            // sharing a far-end path.
            End = Path.Combine(Path.GetTempPath(), "fluke_end_" + Process.GetCurrentProcess().Id + "_" + n);
            socat = Run("/bin/sh", Quote(FlukeLines.Stub("serial/line.sh")) + " " + n + " " + Quote(End));
            // Waits up to 100 × 50 ms = 5 s for both links to appear. If they never do, the
            // constructor returns anyway and later opens fail.
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(End)); i++) Thread.Sleep(50);
        }

        // Starts /usr/bin/python3 with these arguments on the far end.
        public void StartFarEnd(string pythonArgs)
        {
            farEnd = Run("/usr/bin/python3", pythonArgs);
        }

        public static string Quote(string text) { return "\"" + text + "\""; }

        public static Process Run(string file, string args)
        {
            // Starts the program directly, without a shell, and returns without waiting for it.
            return Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false });
        }

        static void Stop(Process p)
        {
            // SIGTERM, so socat removes its links.
            if (p == null || p.HasExited) return;
            // Waits for kill itself to finish, then gives the stopped process up to 5 s to exit.
            Run("kill", p.Id.ToString()).WaitForExit();
            p.WaitForExit(5000);
        }

        public void Dispose()
        {
            Stop(farEnd);
            Stop(socat);
        }
    }

    // A 289 reading 1.234 and a 187 reading -0.5678, each on its own line.
    public sealed class FlukeLines : IDisposable
    {
        /// <summary>
        /// Computed once, the first time the class is used. If FindRoot throws, the failure shows
        /// up as a type initialization exception.
        /// </summary>
        public static readonly string Root = FindRoot();
        public readonly SerialLine Meter289, Meter187;

        public static string Stub(string rel) { return Path.Combine(Root, "stubs", rel); }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries' folder to the first folder holding the solution
            // file or a GPIB folder. Passing the filesystem root makes dir null, which ends the
            // loop.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "ValsaVex.sln"))
                   && !Directory.Exists(Path.Combine(dir.FullName, "GPIB")))
                dir = dir.Parent;
            if (dir == null) throw new DirectoryNotFoundException("repository root not found");
            return dir.FullName;
        }

        public FlukeLines()
        {
            // The preload library is built only when it is absent, and the build finishes before
            // any line is opened.
            if (!File.Exists(Stub("serial/modemlines.so")))
                SerialLine.Run("/bin/sh", SerialLine.Quote(Stub("serial/build.sh"))).WaitForExit();
            // Each meter gets its own SerialLine, so the two drivers open separate ports.
            Meter289 = StartMeter("1.234", "289");
            Meter187 = StartMeter("-0.5678", "187");
        }

        static SerialLine StartMeter(string value, string model)
        {
            var line = new SerialLine();
            line.StartFarEnd(SerialLine.Quote(Stub("fluke/flukemeter.py")) + " " + SerialLine.Quote(line.End)
                             + " --value " + value + " --model " + model);
            return line;
        }

        public void Dispose()
        {
            Meter289.Dispose();
            Meter187.Dispose();
        }
    }

    /// <summary>
    /// One FlukeLines is created before the first test in this class and disposed after the last,
    /// so every test shares both meter lines.
    /// </summary>
    public class FlukeMeterTests : IClassFixture<FlukeLines>
    {
        /// <summary>
        /// CreateMeter also returns null when the pty cannot be opened at all, so this message
        /// points at the preload rather than at the driver.
        /// </summary>
        const string NoMeter = "CreateMeter gave null for the meter stand-in (run with LD_PRELOAD=stubs/serial/modemlines.so)";
        readonly FlukeLines lines;

        public FlukeMeterTests(FlukeLines lines)
        {
            this.lines = lines;
        }

        [Fact]
        public void Meter289_IsIdentifiedAndItsReadingDecoded()
        {
            FlukeMeter meter = FlukeMeter.CreateMeter(lines.Meter289.Port, DMMType.Dmm289);
            Assert.True(meter != null, NoMeter);
            try
            {
                Assert.Equal("FLUKE 289", meter.MeterID);
                Assert.Equal(MeasurementType.VDC, meter.QueryMeasurement());
                // Compared to 6 decimal places.
                Assert.Equal(1.234, meter.Measure(), 6);
                // The attenuation multiplies the reading: 1.234 × 10 = 12.34.
                meter.VoltageAttenuation = 10.0;
                Assert.Equal(12.34, meter.Measure(), 6);
            }
            finally
            {
                // Closed in finally so that a failed assert cannot leave the shared fixture's port
                // held for the next test.
                meter.ClosePort();
            }
        }

        [Fact]
        public void Meter187_EightySeriesReadingDecoded()
        {
            FlukeMeter meter = FlukeMeter.CreateMeter(lines.Meter187.Port, DMMType.Dmm187);
            Assert.True(meter != null, NoMeter);
            try
            {
                Assert.Equal("FLUKE 187", meter.MeterID);
                Assert.Equal(-0.5678, meter.Measure(), 6);
            }
            finally
            {
                meter.ClosePort();
            }
        }

        [Fact]
        public void MissingPortOrNonFlukeId_GivesNull()
        {
            // The path names no device at all.
            Assert.Null(FlukeMeter.CreateMeter("/dev/ttyUSB_COM_none", DMMType.Dmm289));
            // The test function's port COM14 has no meter here either.
            Assert.Null(Record.Exception(() => FlukeMeter.TestMeter()));

            // A separate line from the fixture's, so its far end can answer differently.
            using (var line = new SerialLine())
            {
                // Far end answers any command with an acknowledgement and another maker's ID.
                line.StartFarEnd("-c \"import os,sys; fd = os.open(sys.argv[1], os.O_RDWR | os.O_NOCTTY); "
                                 + "os.read(fd, 64); os.write(fd, b'0\\rMETEX M-3850,V1.0,123\\r'); os.read(fd, 64)\" "
                                 + SerialLine.Quote(line.End));
                // The far end reads one command, writes an acknowledgement and an ID from another
                // maker, then reads once more before exiting, so CreateMeter has to reject the ID.
                Assert.Null(FlukeMeter.CreateMeter(line.Port, DMMType.Dmm289));
                // The port is closed again: no descriptor of this process is left on the line.
                string pty = Shell("readlink -f " + line.Port).Trim();
                // The trailing newline stops a partial match, so /dev/pts/1 does not count as
                // /dev/pts/12 in the descriptor listing.
                Assert.DoesNotContain(pty + "\n", Shell("ls -l /proc/" + Process.GetCurrentProcess().Id + "/fd"));
            }
        }

        static string Shell(string command)
        {
            // The command is passed to sh -c inside double quotes. All of the output is read
            // before waiting, so a full pipe cannot stall the child.
            Process shell = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + command + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string output = shell.StandardOutput.ReadToEnd();
            shell.WaitForExit();
            return output;
        }
    }
}
