using System;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.DataService;
using Model.MvvmMessages;


namespace UnitTests
{
    /// <summary>
    /// The device gives no result of its own for this test, so a timer posts a passing response
    /// after a fixed delay.
    /// </summary>
    public class LedTest : UnitTestBase
    {
        public LedTest(string testName, TimeSpan nominalDureation, SentryDataService dataService, Action<UnitTestBase> resultCallback) 
            : base(testName, nominalDureation, dataService, resultCallback)
        { }

        private LedTest(UnitTestBase test)
            : base(test.Name, test.TestParameter, test.ExpectedRunTime, test.DataService, test.ResultCallback)
        { }

        public override UnitTestBase Clone()
        {
            return new LedTest(this);
        }

        public override void StartTest()
        {
			base.StartTest();
            Messenger.Default.Register<mvvmTestResponse>(this, HandleTestResponse);     // General unitTest response listener

		    DataService.SendTestRequest(Name, "true");                                            // Start the test
            
            // Kill the test after 15 seconds to clean up
            Timer testDoneTimer = null;
            // One-shot timer set for 15000 ms with no repeat. Its callback runs on a thread-pool
            // thread, so the faked response and the result callback also run off the UI thread.
            testDoneTimer = new Timer(state =>
            {
                // This message goes through the shared Messenger, so every test registered for
                // mvvmTestResponse at that moment also receives it.
                Messenger.Default.Send(new mvvmTestResponse(DataService, new TestResponse(Name,"Completed", "Completed", true)));       // Fake the message that the unitTest sent
                // Guards the case where the timer fires before the assignment to testDoneTimer has
                // finished.
                if (testDoneTimer != null)
                    testDoneTimer.Dispose();
            }, null, 15000, Timeout.Infinite);
        }

		public override void StopTest()
		{
			Messenger.Default.Unregister<mvvmTestResponse>(this, HandleTestResponse);					// Remove the listener

            // Unlike StartTest, this sends "false", which tells the device to end the test.
            DataService.SendTestRequest(Name, "false");															// Send a message to the unitTest device to stop the unitTest
            base.StopTest();																		// Base class method
		}

    }
}
