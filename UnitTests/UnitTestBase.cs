using System;
using Model;
using Model.Commands;
using Model.MvvmMessages;
using GalaSoft.MvvmLight.Messaging;
using Model.DataService;


namespace UnitTests
{
    /// <summary>
    /// Base for one hardware self-test. Each instance sends one request to the device, listens for
    /// the answer, records start and stop times and reports through the callback given at
    /// construction.
    /// </summary>
    public abstract class UnitTestBase
    {

       	readonly Action<UnitTestBase> _resultCallback;

        /// <summary>
        /// Each subclass returns a fresh copy of the same test so it can be run again without
        /// reusing the state of an earlier run.
        /// </summary>
        public abstract UnitTestBase Clone();

        public SentryDataService DataService { get; private set; }

		/// <summary>
		/// Name of the test.
		/// </summary>
		public string Name { get; private set; }

        public string TestParameter { get; private set; }

        /// <summary>
        /// Description of the status from the unitTest itself.  This could be "In Progress",
        /// "Pass", "Fail", etc
        /// </summary>
        public string Status { get; protected set; }

		/// <summary>
		/// Expected amount of time the unitTest will need to run.  This depends 
		/// greatly on the type of unitTest, and can vary between unitTests.
		/// </summary>
		public TimeSpan ExpectedRunTime { get; private set; }

		/// <summary>
		/// On if the unitTest is to be run, Off if it is being skipped.
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// True if the unitTest passed, false if failure.
		/// </summary>
		public bool Passed { get; protected set; }

		/// <summary>
		/// True if the unitTest is running, false after it has completed.
		/// </summary>
		public bool TestRunning { get; protected set; }

		public DateTime StartTime { get; protected set; }

		public DateTime StopTime { get; protected set; }

		public Action<UnitTestBase> ResultCallback { get { return _resultCallback; } }


		/// <summary>
		/// Constructor for the <b>UnitTestBase</b> class.
		/// </summary>
		/// <param name="name">Name of the unitTest.  This should correspond to a name in the TestNames class.</param>
        /// <param name="testParameter">The unitTest parameters.</param>
        /// <param name="expectedRunTime">Expected length of time the unitTest will need to run.</param>
        /// <param name="dataService">Data service used to send requests to the unitTest device.</param>
        /// <param name="resultCallback">Callback to be called when a unitTest completes.</param>
        protected UnitTestBase(string name, string testParameter, TimeSpan expectedRunTime, SentryDataService dataService, Action<UnitTestBase> resultCallback)
        {
            Name = name;
            TestParameter = testParameter;
            ExpectedRunTime = expectedRunTime;
            _resultCallback = resultCallback;
            DataService = dataService;
            Status = "Pending";
        }
        /// <summary>
        /// Overload for tests that need no parameter; TestParameter becomes the empty string.
        /// </summary>
        protected UnitTestBase(string name, TimeSpan expectedRunTime, SentryDataService dataService, Action<UnitTestBase> resultCallback): this(name, "", expectedRunTime,dataService,resultCallback)
        {}


        /// <summary>
        /// Copy constructor. Status is copied, but Passed, TestRunning, StartTime and StopTime are
        /// not, so a copy starts with default timing and a failed result.
        /// </summary>
        protected UnitTestBase(UnitTestBase test)
        {
            Name = test.Name;
            TestParameter = test.TestParameter;
            ExpectedRunTime = test.ExpectedRunTime;
            _resultCallback = test._resultCallback;
            DataService = test.DataService;
            Status = test.Status;
        }


		/// <summary>
		/// Property to get the time remaining for the unitTest to run if it is running.  If it is not running,
		/// it will return zero, and if it has gone longer than the expected run time, it will return 0.
		/// </summary>
		public TimeSpan TimeRemaining
		{
		    get
		    {
		        if (TestRunning)
		        {
		            DateTime now = DateTime.Now;
		            TimeSpan running = now - StartTime;
		            // Clamps at zero once the test overruns. For example, expected 3 s and running
		            // 1.2 s gives 1.8 s, while running 4 s gives 0.
		            if (ExpectedRunTime - running >= TimeSpan.FromSeconds(0))
		            {
		                return ExpectedRunTime - running;
		            }
		            else
		            {
		                return TimeSpan.FromSeconds(0);
		            }
		        }
		        else
		        {
		            return TimeSpan.FromSeconds(0);
		        }
		    }
		}

		/// <summary>
		/// Property to get the actual unitTest time.  The result will be valid after starting the unitTest,
		/// and will continue running after it has completed, allowing the test time to be recorded with
		/// the unitTest results.
		/// </summary>
		public TimeSpan TestTime
		{
		    get
		    {
		        if (TestRunning)
		        {
		            // Grows live while running. After StopTest it freezes at the stop time minus
		            // the start time. Before any start both times are default, which gives zero.
		            return DateTime.Now - StartTime;
		        }
		        else
		        {
		            return StopTime - StartTime;
		        }
		    }
		}


	    /// <summary>
	    /// Shared listener for tests that take the device's verdict as given. It copies Status and
	    /// Passed from the response and then fires the callback. Responses to other tests are
	    /// ignored.
	    /// </summary>
	    protected void HandleTestResponse(mvvmTestResponse mvvmResponse)
	    {
	        TestResponse testResponse = mvvmResponse.Response;
	        if (testResponse.Name != Name) return;

	        Status = testResponse.Status;
	        Passed = testResponse.Passed;

            ResultCallback(this);
	    }

		/// <summary>
		/// Start the unitTest.
		/// </summary>
		public virtual void StartTest()
		{
			// TestRunning is set before StartTime, so a TimeRemaining read in between measures
			// from the old StartTime.
			TestRunning = true;
            SentryDebug.WriteLine("StartTest " + Name + " " + TestParameter);
            StartTime = DateTime.Now;
		}

		/// <summary>
		/// Stop the unitTest.
		/// </summary>
		public virtual void StopTest()
		{
			TestRunning = false;
		    SentryDebug.WriteLine("StopTest " + Name + " " + TestParameter);
            StopTime = DateTime.Now;
        }
    }
}
