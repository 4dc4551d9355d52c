using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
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

                Messenger.Default.Send(new mvvmTestResponse(unit.Service, new TestResponse(test.Name, exact ? echo : echo.ToLowerInvariant(), "", true)));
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
                Stopwatch watch = Stopwatch.StartNew();
                test.StartTest();

                UnitTestBase result;
                Assert.True(results.TryTake(out result, 3000));
                Assert.True(watch.ElapsedMilliseconds >= 950);
                test.StopTest();
                Assert.Equal(new object[] { false, "Fail" }, new object[] { result.Passed, result.Status });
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

                Messenger.Default.Send(new mvvmTestResponse(unit.Service, new TestResponse(TestNames.SDCardTest, "", "2 GB free", true)));
                test.StopTest();

                Assert.Same(test, Assert.Single(results));
                Assert.Equal(new object[] { true, "2 GB free" }, new object[] { test.Passed, test.Status });
            }
        }
    }
}
