using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Model.Commands;
using Model.DataService;
using Model.MvvmMessages;
using UnitTests;
using Xunit;

namespace Tests
{
    public class SelfTestRuleTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EthernetEchoPassesOnlyOnTheExactEcho(bool exact)
        {
            using (var unit = new LoopbackUnit())
            {
                var results = new List<UnitTestBase>();
                var test = new EthernetEchoTest(unit.Service, results.Add);
                test.StartTest();
                string echo = unit.Read().Arguments[1];

                // Another test's response, and a second reply, are not taken as the echo.
                Messenger.Default.Send(new mvvmTestResponse(unit.Service, new TestResponse(TestNames.LedTest, "Completed", "Completed", true)));
                Messenger.Default.Send(new mvvmTestResponse(unit.Service, new TestResponse(test.Name, exact ? echo : echo.ToLowerInvariant(), "", true)));
                Messenger.Default.Send(new mvvmTestResponse(unit.Service, new TestResponse(test.Name, echo, "", true)));
                test.StopTest();

                Assert.Same(test, Assert.Single(results));
                Assert.Equal(exact, test.Passed);
                Assert.Equal(exact ? "Pass" : "Fail", test.Status);
            }
        }

        [Fact]
        public void EthernetEchoFailsWhenNoEchoComesWithinASecond()
        {
            using (var unit = new LoopbackUnit())
            {
                var results = new BlockingCollection<UnitTestBase>();
                var test = new EthernetEchoTest(unit.Service, results.Add);
                // One stopped before its echo or timeout reports nothing.
                var stopped = new EthernetEchoTest(unit.Service, results.Add);
                stopped.StartTest();
                stopped.StopTest();
                Stopwatch watch = Stopwatch.StartNew();
                test.StartTest();

                UnitTestBase result;
                Assert.True(results.TryTake(out result, 3000));
                Assert.True(watch.ElapsedMilliseconds >= 950);
                test.StopTest();
                Assert.Same(test, result);
                UnitTestBase late;
                Assert.False(results.TryTake(out late, 1000));
                Assert.Equal(new object[] { false, "Fail" }, new object[] { result.Passed, result.Status });
            }
        }

        [Fact]
        public void BounceBackPortSendsALongLineBackFramed()
        {
            using (var line = new SerialLine())
            {
                Assert.True(SerialLoopbackTest.OpenSerialBounceBackPort(line.Port), "bounce-back port did not open");
                try
                {
                    using (var end = new FileStream(line.End, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
                    {
                        string text = new string('L', 60);
                        byte[] sent = Encoding.ASCII.GetBytes(text + "\n");
                        end.Write(sent, 0, sent.Length);
                        SerialLoopbackTest.SetupSerialBounceBackThread();

                        var frame = new byte[65];
                        Task reading = Task.Run(() =>
                        {
                            for (int read = 0; read < frame.Length; read += end.Read(frame, read, frame.Length - read)) { }
                        });
                        Assert.True(reading.Wait(5000), "no frame came back");
                        Assert.Equal(new byte[] { 0xF0, 60, 0, 0, 0 }.Concat(Encoding.ASCII.GetBytes(text)), frame);
                    }
                }
                finally
                {
                    SerialLoopbackTest.CloseSerialPort();
                }
            }
        }

        [Fact]
        public void SdCardTestTakesTheUnitsStatusAndVerdict()
        {
            using (var unit = new LoopbackUnit())
            {
                var results = new List<UnitTestBase>();
                var test = new SdCardTest(TestNames.SDCardTest, TimeSpan.FromSeconds(5), unit.Service, results.Add);
                test.StartTest();
                Assert.Equal(new[] { TestNames.SDCardTest, "" }, unit.Read().Arguments);

                Messenger.Default.Send(new mvvmTestResponse(unit.Service, new TestResponse(TestNames.LedTest, "Completed", "Completed", false)));
                Messenger.Default.Send(new mvvmTestResponse(unit.Service, new TestResponse(TestNames.SDCardTest, "", "2 GB free", true)));
                test.StopTest();

                Assert.Same(test, Assert.Single(results));
                Assert.Equal(new object[] { true, "2 GB free" }, new object[] { test.Passed, test.Status });
            }
        }
    }
}
