using System;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.DataService;
using Model.MvvmMessages;

namespace UnitTests
{
    /// <summary>
    /// Passes TestParameter straight to the device and takes the device's Status and Passed as the
    /// result.
    /// </summary>
    public class EepromTests : UnitTestBase
    {

        public EepromTests(string testName, TimeSpan nominalDureation, SentryDataService dataService, Action<UnitTestBase> resultCallback)
            : base(testName, nominalDureation, dataService, resultCallback)
		{ }

        private EepromTests(UnitTestBase test)
            : base(test.Name, test.TestParameter, test.ExpectedRunTime, test.DataService, test.ResultCallback)
        { }

        public override UnitTestBase Clone()
        {
            return new EepromTests(this);
        }

		public override void StartTest()
		{
			base.StartTest();
			Messenger.Default.Register<mvvmTestResponse>(this, HandleTestResponse);										// Register for the response from the unitTest
            DataService.SendTestRequest(Name, TestParameter);																	// Send a message to the unitTest device to start the unitTest
		}

		public override void StopTest()
		{
			Messenger.Default.Unregister<mvvmTestResponse>(this, HandleTestResponse);										// Remove the listener
			base.StopTest();																								// Base class method
		}
	}
}
