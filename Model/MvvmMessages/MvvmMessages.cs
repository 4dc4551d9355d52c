/*
 * Defines the payload types passed through the Messenger, where recipients subscribe by type. Each
 * type wraps its constructor arguments in properties with private setters, so a built message is
 * not reassigned. The lists, data set and measurements are held as given, not copied, so a
 * recipient sees any later change made to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.Commands;
using Model.Configurations;
using Model.DataService;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;

namespace Model.MvvmMessages
{
    // The Messenger messages. The data service sends the unit's replies and notifications as
    // these, from its reader thread; the windows send the others.

    public class mvvmTestResponse
    {
        /// <summary>
        /// Carries the data service with the test result, so a recipient can tell which connection
        /// the result belongs to.
        /// </summary>
        public mvvmTestResponse(SentryDataService dataService, TestResponse response)
        {
            DataService = dataService;
            Response = response;
        }

        public SentryDataService DataService { get; private set; }
        public TestResponse Response { get; private set; }
    }

    public class mvvmSentryMessage
    {
        /// <summary>
        /// Sender is a plain object, so any part of the program can post a text message.
        /// </summary>
        public mvvmSentryMessage(object sender, string message)
        {
            Sender = sender;
            Message = message;
        }

        public object Sender { get; private set; }
        public string Message { get; private set; }
    }

    public class mvvmUserControlSelected
    {
        /// <summary>
        /// Names the chosen user control together with the data service it works on.
        /// </summary>
        public mvvmUserControlSelected(SentryDataService dataService, string userControlName)
        {
            DataService = dataService;
            UserControlName = userControlName;
        }

        public SentryDataService DataService { get; private set; }
        public string UserControlName { get; private set; }
    }

    public class mvvmConnectionMessage
    {
        /// <summary>
        /// Connecting: a link is being opened. NotConnected: it could not be opened. Connected:
        /// it is up. Disconnected: the program closed it. Closed: the unit closed it when asked
        /// to. Terminated: the unit dropped it unasked. Error: a read on it failed.
        /// </summary>
        public enum ConnectedStatus
        {
            Connecting,
            NotConnected,
            Connected,
            Disconnected,
            Closed,
            Terminated,
            Error
        }

        /// <summary>
        /// A recipient gets only the status and the data service; the cause of an Error or
        /// Terminated status is not carried.
        /// </summary>
        public mvvmConnectionMessage(SentryDataService dataService, ConnectedStatus status)
        {
            DataService = dataService;
            Status = status;
        }

        public SentryDataService DataService { get; private set; }
        public ConnectedStatus Status { get; private set; }
    }

    public class mvvmCommandStatusResponse
    {
        /// <summary>
        /// Wraps the unit's command status so recipients can tell it apart by type from the other
        /// replies.
        /// </summary>
        public mvvmCommandStatusResponse(CommandStatus response)
        {
            Response = response;
        }

        public CommandStatus Response { get; private set; }
    }

    public class mvvmGetAllConfigurationsResponse
    {
        /// <summary>
        /// The list is kept by reference, so a recipient that changes it also changes the sender's
        /// list.
        /// </summary>
        public mvvmGetAllConfigurationsResponse(List<Configuration> configurationList)
        {
            ConfigurationList = configurationList;
        }

        public List<Configuration> ConfigurationList { get; private set; }
    }

    public class mvvmGetAllEventsResponse
    {
        public mvvmGetAllEventsResponse(List<SentinelState> eventList)
        {
            EventList = eventList;
        }

        public List<SentinelState> EventList { get; private set; }
    }

    public class mvvmSentinelState
    {
        /// <summary>
        /// Carries one event's state change, while mvvmGetAllEventsResponse carries a whole list.
        /// </summary>
        public mvvmSentinelState(SentinelState state)
        {
            State = state;
        }

        public SentinelState State { get; private set; }
    }

    public class mvvmScalarMeasurement
    {
        /// <summary>
        /// Carries the measurement object itself, so its running Min and Max go with it.
        /// </summary>
        public mvvmScalarMeasurement(ScalarMeasurement measurement)
        {
            Measurement = measurement;
        }

        public ScalarMeasurement Measurement { get; private set; }
    }

    public class mvvmGetAllScalarMeasurementsResponse
    {
        public mvvmGetAllScalarMeasurementsResponse(List<ScalarMeasurement> measurementList)
        {
            MeasurementList = measurementList;
        }

        public List<ScalarMeasurement> MeasurementList { get; private set; }
    }

    public class mvvmWaveformMeasurement
    {
        /// <summary>
        /// The payload is the measurement, whose Waveform was decoded when its CompositeValue was
        /// set.
        /// </summary>
        public mvvmWaveformMeasurement(WaveformMeasurement measurement)
        {
            Measurement = measurement;
        }

        public WaveformMeasurement Measurement { get; private set; }
    }

    public class mvvmBatteryMeasurement
    {
        public mvvmBatteryMeasurement(BatteryMeasurement measurement)
        {
            Measurement = measurement;
        }

        public BatteryMeasurement Measurement { get; private set; }
    }

    public class mvvmGetElectrometerIdResponse
    {
        /// <summary>
        /// The two strings are passed separately. Serial number must come first and revision
        /// second, because both are strings and swapping them still compiles.
        /// </summary>
        public mvvmGetElectrometerIdResponse(string serialNumber, string revision)
        {
            SerialNumber = serialNumber;
            Revision = revision;
        }

        public string SerialNumber { get; private set; }
        public string Revision { get; private set; }
    }

    public class mvvmGetUnitIdResponse
    {
        public mvvmGetUnitIdResponse(UnitInfo unitInformation)
        {
            UnitInformation = unitInformation;
        }

        public UnitInfo UnitInformation { get; private set; }
    }

    public class mvvmGetTimeResponse
    {
        /// <summary>
        /// The time is passed as given, with its DateTime kind unchanged.
        /// </summary>
        public mvvmGetTimeResponse(DateTime time)
        {
            Time = time;
        }

        public DateTime Time { get; private set; }
    }

    public class mvvmDatasetResponse
    {
        /// <summary>
        /// Wraps a whole ADO.NET DataSet, so a recipient can read every table it holds.
        /// </summary>
        public mvvmDatasetResponse(DataSet dataset)
        {
            Dataset = dataset;
        }

        public DataSet Dataset { get; private set; }
    }

    public class mvvmPerformanceMeasurementResponse
    {
        /// <summary>
        /// The measurement carries its histogram, so the out-of-range counts come with it.
        /// </summary>
        public mvvmPerformanceMeasurementResponse(PerformanceMeasurement measurement)
        {
            Measurement = measurement;
        }

        public PerformanceMeasurement Measurement { get; private set; }
    }

    public class mvvmGetElectrometerConfigurationResponse
    {
        /// <summary>
        /// ElectrometerConfiguration.CalculateTemperatureRelateValues reads
        /// ElectrometerState.Configuration, not this payload.
        /// </summary>
        public mvvmGetElectrometerConfigurationResponse(ElectrometerConfiguration configuration)
        {
            Configuration = configuration;
        }

        public ElectrometerConfiguration Configuration { get; private set; }
    }

    public class mvvmGetHpicConfigurationResponse
    {
        public mvvmGetHpicConfigurationResponse(HpicConfiguration hpicConfiguration)
        {
            HpicConfiguration = hpicConfiguration;
        }

        public HpicConfiguration HpicConfiguration { get; private set; }
    }

    public class mvvmGetDatabaseSummaryResponse
    {
        /// <summary>
        /// Like the other wrappers, it only holds its payload; the recipient reads the summary's
        /// contents.
        /// </summary>
        public mvvmGetDatabaseSummaryResponse(DatabaseSummary response)
        {
            Response = response;
        }

        public DatabaseSummary Response { get; private set; }
    }
}
