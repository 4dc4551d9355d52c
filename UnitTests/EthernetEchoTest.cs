/*
 * Checks the Ethernet link by sending a fixed string to the device as the test parameter, and
 * passes only if the device's response carries that same string back. StartTest registers a
 * response listener, starts a one-shot one-second timer and then sends the request. Whichever of
 * the reply, the timer or StopTest first claims _finished decides the outcome. Only the reply or
 * the timeout fires the result callback.
 */
using System;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Model.Commands;
using Model.DataService;
using Model.MvvmMessages;


namespace UnitTests
{
    public class EthernetEchoTest : UnitTestBase
    {
        private const string EchoString = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private readonly Action<UnitTestBase> _resultCallback;
        private Timer _echoTimeoutTimer;
        /// <summary>
        /// Set to 1 by the first of the reply, the timeout and StopTest; only that one reports.
        /// </summary>
        private int _finished;

        public EthernetEchoTest(SentryDataService dataService, Action<UnitTestBase> resultCallback)
            : base(TestNames.EthernetEchoTest, TimeSpan.FromSeconds(1), dataService, resultCallback)
        {
            _resultCallback = resultCallback;
        }

        private EthernetEchoTest(UnitTestBase test)
            : base(test.Name, test.ExpectedRunTime, test.DataService, test.ResultCallback)
        {
            _resultCallback = test.ResultCallback;
        }

        public override UnitTestBase Clone()
        {
            return new EthernetEchoTest(this);
        }

        public override void StartTest()
        {
            base.StartTest();
            // This reset lets a restarted instance report again. It must come before the listener
            // and timer exist, or a stale 1 would silence both.
            _finished = 0;
            Messenger.Default.Register<mvvmTestResponse>(this, HandleEchoResponse);
            // The timer fires once after 1000 ms, because the period is infinite, which matches
            // the one-second expected run time. The field is set before the request goes out
            // because the reply handler stops this timer.
            _echoTimeoutTimer = new Timer(timer => HandleEchoTimeout(), null, 1000, Timeout.Infinite);
            DataService.SendTestRequest(Name, EchoString);
        }

        public override void StopTest()
        {
            Messenger.Default.Unregister<mvvmTestResponse>(this, HandleEchoResponse);
            Interlocked.Exchange(ref _finished, 1);
            base.StopTest();
        }

        /// <summary>
        /// Runs on a thread-pool thread. A late echo after this is ignored.
        /// </summary>
        private void HandleEchoTimeout()
        {
            if (Interlocked.Exchange(ref _finished, 1) == 1) return;
            _echoTimeoutTimer.Dispose();
            Status = "Fail";
            Passed = false;
            _resultCallback(this);
        }
        private void HandleEchoResponse(mvvmTestResponse mvvmResponse)
        {
            TestResponse testResponse = mvvmResponse.Response;

            // Other tests' responses, and a reply after the timeout or a first reply, are ignored.
            if (testResponse.Name != Name || Interlocked.Exchange(ref _finished, 1) == 1) return;
            _echoTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            _echoTimeoutTimer.Dispose();
            // The comparison is ordinal and case-sensitive, so the device must return the
            // 36-character string exactly; any change, truncation or empty parameter is a Fail.
            if (testResponse.TestParameter == EchoString)
            {
                Status = "Pass";
                Passed = true;
            }
            else
            {
                Status = "Fail";
                Passed = false;
            }
            _resultCallback(this);
        }
    }
}
