/*
 * Main window of a desktop configuration tool that connects to a measuring unit over a socket or a
 * serial port, builds one tab per feature panel and turns menu picks into data-service requests.
 * Command-line switches are read in the constructor and pick factory mode, the address and port,
 * and serial options before any connection is made. After Load connects, a chain of reply
 * handlers, all registered with the MVVM Light messenger, each request the next piece of unit
 * state: configurations, events, electrometer configuration, HPIC configuration, electrometer ID
 * and unit ID. The last reply marks configuration complete and enables the File, Database and
 * Utilities menus. Once setup is complete, closing becomes a two-pass handshake that first turns
 * unit notifications off and waits for the reply or a three-second timer. Long requests show a
 * wait dialog, and the matching reply handled in CommandStatusResponseHandler closes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.Configurations;
using Model.DataService;
using Model.Electrometer;
using Model.MvvmMessages;
using Model.Measurements;
using ValsaVex.Properties;
using UserControls;
using System.Diagnostics;

namespace ValsaVex
{
    public partial class FormElectometerTest : Form
    {
        #region Private Members

        /// <summary>
        /// Set by the /internal switch. It shows factory-only menus and tabs, keeps factory-only
        /// measurement configurations, and lets the unit ID dialog write new IDs.
        /// </summary>
        private bool _factoryMode;
        /// <summary>
        /// Set by the /rts switch and passed on when a serial data service is started.
        /// </summary>
        private bool _rtsControl;
        /// <summary>
        /// False until ProcessUnitID ends the startup chain; the chain handlers skip their work
        /// once it is true, and a Closed connection message clears it so a reconnect runs the chain
        /// again. FormClosing also reads it to decide whether notifications must be turned off
        /// first.
        /// </summary>
        private bool _configurationComplete;
        /// <summary>
        /// Set when the NotifyEnable reply arrives or timerClose fires; it lets the second Close
        /// call pass through FormClosing.
        /// </summary>
        private bool _notificationsTerminated;
        /// <summary>
        /// Set by the first, cancelled close, so that a NotifyEnable reply arriving afterwards is
        /// taken as the signal to close.
        /// </summary>
        private bool _closePending;
        /// <summary>
        /// Becomes true after the first successful connection; until then resize and tab-change
        /// events are not broadcast to the panels.
        /// </summary>
        private bool _formLoaded;
        /// <summary>
        /// True when /ipaddress was given; Load then connects straight to that address instead of
        /// showing the discovery dialog.
        /// </summary>
        private bool _ipAddressCommandLinePresent;

        /// <summary>
        /// Keeps the tabs from being built a second time when StartConnection runs again on
        /// reconnect.
        /// </summary>
        private bool _userControlsCreated;
        /// <summary>
        /// Toggle state behind the measurement diagnostics menu item; it decides which label and
        /// which call the next click uses.
        /// </summary>
        private bool _measurementDiagnosticsActive;

        /// <summary>
        /// Address from the command line or from the current socket connection; every FTP URI is
        /// built from it, and it is passed to the upload and log dialogs.
        /// </summary>
        private string _ipAddress = "";

        /// <summary>
        /// Set by StartConnection once a connection succeeds and null until then, which is why
        /// FormClosing and the close and restart handlers test it before use.
        /// </summary>
        private SentryDataService _dataService;
        /// <summary>
        /// The connection chosen in discovery or built from the command line; StartConnection reads
        /// its type, address, port or serial port name, and reconnect reuses it.
        /// </summary>
        private DiscoveredConnection _currentConnection;
        /// <summary>
        /// -1 means no port was given on the command line; Load then uses the DefaultTCPPort
        /// setting.
        /// </summary>
        private int _tcpPort = -1;
        /// <summary>
        /// Serial speed used for serial connections and handed to the discovery dialog; the /baud
        /// switch replaces it.
        /// </summary>
        private int _defaultSerialBaudRate = 460800;
        /// <summary>
        /// Most recent wait dialog. DisplayWaitStatus overwrites this reference, so only the latest
        /// dialog can be closed through it.
        /// </summary>
        private FormWaitMessage _waitMessage;
        /// <summary>
        /// Cursor in use before the wait cursor was switched on; it is put back when a wait ends.
        /// </summary>
        private Cursor _savedCursor;
        /// <summary>
        /// Index into MeasurementConfigurationList of the measurement whose test data is being
        /// generated during an all-measurements run.
        /// </summary>
        private int _generateTestMeasurementsIndex;
        /// <summary>
        /// Days of test data per measurement, taken from FormGenerateDataOnLoggingInterval and used
        /// to size each request.
        /// </summary>
        private int _generateTestMeasurementsNumberOfDays;
        /// <summary>
        /// True while an all-measurements test data run is walking the list; it tells the
        /// LogTestMeasurements reply to send the next request instead of reporting a single result.
        /// </summary>
        private bool _generatingTestDataForAllMeasurements;
        /// <summary>
        /// Set by /edithpic; it shows the HPIC configuration editor outside factory mode.
        /// </summary>
        private bool _hpicEditAllowMode;
        /// <summary>
        /// Count of wait dialogs shown and not yet closed; the cursor returns to the default only
        /// when this reaches zero.
        /// </summary>
        private int _waitFormsInProgress;
        
        /// <summary>
        /// Unit identity from the most recent unit ID reply; used in the window title and when
        /// saving the unit configuration.
        /// </summary>
        private UnitInfo _unitInfo = new UnitInfo();
        /// <summary>
        /// Table named in the pending delete request. The reply's Message is compared with it to
        /// choose which confirmation to show.
        /// </summary>
        private string _tableBeingCleared = "";

        #endregion Private Members

        #region Public Members - Constructors

        /// <summary>
        /// Reads the command line, loads the application configuration and sets menu visibility;
        /// connecting to the unit waits for Load.
        /// </summary>
        public FormElectometerTest()
        {
            InitializeComponent();
            // Under Mono a form reports InvokeRequired during Load only if its handle was made
            // before, and the unit's first replies can arrive while Load still runs.
            CreateHandle();

            // Must run before the visibility settings below, because it is what sets _factoryMode
            // and _hpicEditAllowMode.
            DecodeCommandLine(Environment.GetCommandLineArgs());

            if (!_factoryMode)
            {
                // Outside factory mode ProcessUnitID never sends new IDs to the unit, so the menu
                // label drops "Set".
                setUnitIDToolStripMenuItem.Text = "Get Unit ID";
            }

            // Loads the configuration whose folders CreateUserControls and the menu handlers later
            // read from ApplicationConfiguration.Instance.
            ApplicationConfiguration.Read();

            // Factory-only items are hidden rather than disabled; the HPIC editor below is also
            // shown when /edithpic was given.
            diagnosticsToolStripMenuItem.Visible = _factoryMode;
            setHVToolStripMenuItem.Visible = _factoryMode;
            generateTestDatabaseDataToolStripMenuItem.Visible = _factoryMode;
            copyDatabaseFileToolStripMenuItem.Visible = _factoryMode;
            generateTestDataOnRecordingIntervalToolStripMenuItem.Visible = _factoryMode;
            setElectrometerConfigurationToolStripMenuItem.Visible = _factoryMode || _hpicEditAllowMode;


            if (_factoryMode)
            {
                // Writing the debug log to a file is switched on only in factory mode.
                SentryDebug.EnableLogFile();
            }
        }



        #endregion Public Members - Constructors



        #region MVVM Messaging/Processing Functions

        /// <summary>
        /// Registers this form for every reply type it handles; Load calls this first, so the
        /// handlers are in place before any request goes out.
        /// </summary>
        private void SetupMessageHandlers()
        {
            Messenger.Default.Register<mvvmCommandStatusResponse>(this, CommandStatusResponseHandler);
            Messenger.Default.Register<mvvmGetAllEventsResponse>(this, ProcessGetAllEvents);
            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessGetAllConfigurations);
            Messenger.Default.Register<mvvmConnectionMessage>(this, ProcessConnectionMessage);
            Messenger.Default.Register<mvvmGetElectrometerConfigurationResponse>(this, ProcessElectrometerConfiguration);
            Messenger.Default.Register<mvvmGetElectrometerIdResponse>(this, ProcessElectrometerID);
            Messenger.Default.Register<mvvmGetUnitIdResponse>(this, ProcessUnitID);
            Messenger.Default.Register<mvvmGetHpicConfigurationResponse>(this, ProcessHpicConfiguration);
            Messenger.Default.Register<mvvmGetDatabaseSummaryResponse>(this, ProcessDatabaseSummary);
        }

        #endregion MVVM Messaging/Processing Functions

        #region Private Functions

        /// <summary>
        /// Once setup is complete, closing takes two passes: the first is cancelled, asks the unit
        /// to stop notifications and starts a 3000 ms timer; the NotifyEnable reply or the timer
        /// tick then sets _notificationsTerminated and calls Close again, and that pass falls
        /// through to close the port.
        /// </summary>
        private void FormElectometerTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            //If timer is inactivated then we still need to send the notification off
            if (!_notificationsTerminated && _configurationComplete)
            {
                SentryDebug.WriteLine("SetNotifyEnable");
                e.Cancel = true;
                _closePending = true;
                _dataService.SetNotifyEnable(false);
                timerClose.Interval = 3000;
                timerClose.Start();
                return;
            }

            // There is no data service yet when the form closes before a connection succeeded, for
            // example after a cancelled discovery.
            if (_dataService != null)
            { 
                _dataService.CloseSerialPort();
            }

	        // Sent only on the pass that really closes, never on the cancelled first pass.
	        Messenger.Default.Send(new mvvmSentryMessage(this, "FormClosing"));   // Terminate any threads
        }

        /// <summary>
        /// Picks the local address, then connects either to the address from the command line or to
        /// the connection chosen in discovery; a refused choice or a cancelled dialog closes the
        /// form.
        /// </summary>
        private void FormElectometerTest_Load(object sender, EventArgs e)
        {
            bool terminateProgram = false;
            // Handlers are registered before any request is sent, so the first replies are not
            // missed.
            SetupMessageHandlers();

            List<IPAddress> ipAddressList = SentryDataService.GetHostIpAddress();

            // With zero or one host address no dialog is shown, and LocalIpAddress and
            // IgnoreIpAddress are left as they are.
            if (ipAddressList.Count > 1)
            {
                FormSelectHostIpAddress frmHostIP = new FormSelectHostIpAddress(ipAddressList);
                DialogResult result = frmHostIP.ShowDialog();
                if (result == DialogResult.OK)
                {
                    SentryDataService.LocalIpAddress = frmHostIP.SelectedIPAddress;
                    SentryDataService.IgnoreIpAddress = false;
                }
                else if (result == DialogResult.Ignore)
                {
                    // Ignore lets the program go on without IP communication.
                    SentryDataService.IgnoreIpAddress = true;
                }
                else
                {
                    // Any other dialog result, such as cancelling, counts as neither choice and
                    // ends the program.
                    MessageBox.Show("You must select an IP address to use or choose to ignore IP Address communication. Closing Program.");
                    terminateProgram = true;
                }
            }

            if (!terminateProgram)
            {
                if (_ipAddressCommandLinePresent)
                {
                    int portToUse = 0;
                    // For example, an ipaddress value of "host:5000" gives port 5000, while "host"
                    // leaves _tcpPort at -1 and the DefaultTCPPort setting is used.
                    if (_tcpPort != -1)
                    {
                        portToUse = _tcpPort;
                    }
                    else
                    {
                        portToUse = Properties.Settings.Default.DefaultTCPPort;
                    }

                    _currentConnection = new DiscoveredConnection(DiscoveredConnection.ConnectionType.Socket,
                                                                  _ipAddress, portToUse, "", "", "");


                    // Passing true makes ConnectToUnitBySocket keep retrying behind a waiting form
                    // instead of giving up on the first failure.
                    StartConnection(true);
                }
                else
                {
                    FormDiscovery formDiscovery = new FormDiscovery(_defaultSerialBaudRate);
                    if (formDiscovery.ShowDialog() == DialogResult.OK)
                    {
                        // Only the first selected connection is used.
                        _currentConnection = formDiscovery.SelectedConnections[0];
                        StartConnection(false);
                    }
                    else
                    {
                        // Cancelling discovery closes the form before any connection exists.
                        Close();
                    }
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Reply to the Statistics request: it restores the cursor, closes the wait dialog directly
        /// and shows the summary modally.
        /// </summary>
        private void ProcessDatabaseSummary(mvvmGetDatabaseSummaryResponse msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetDatabaseSummaryResponse>(ProcessDatabaseSummary), msg);
            }
            else
            {
                Cursor = _savedCursor;
                if (_waitMessage != null)
                {
                    _waitMessage.Close();
                }
                _waitMessage = null;

                FormDatabaseSummary formDatabaseSummary = new FormDatabaseSummary(msg.Response);
                formDatabaseSummary.ShowDialog();
            }
        }

        /// <summary>
        /// Reacts to connection state changes from the data service after re-posting itself to the
        /// UI thread.
        /// </summary>
        private void ProcessConnectionMessage(mvvmConnectionMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmConnectionMessage>(ProcessConnectionMessage), msg);
                return;
            }

            if (msg.Status == mvvmConnectionMessage.ConnectedStatus.Terminated)
            {
                // A terminated connection ends the program.
                MessageBox.Show("Connection with unit terminated. Application will close");
                Close();
            }
            else if (msg.Status == mvvmConnectionMessage.ConnectedStatus.Closed)
            {
                MessageBox.Show("Connection with unit is closed.");
                // Clearing this makes a later reconnect run the whole startup chain again and lets
                // the form close without the notification handshake.
                _configurationComplete = false;
                EnableUI(false);
            }
            else if (msg.Status == mvvmConnectionMessage.ConnectedStatus.Connected)
            {
                EnableUI(true);
                {
                    // The title uses the data service's own connection name once connected.
                    Text = "ValsaVex Configuration to " + msg.DataService.ConnectionName;
                }
            }
        }

        /// <summary>
        /// Keeps the reconnect and close items opposite, so at any time one of them is enabled and
        /// the other is not.
        /// </summary>
        private void EnableUI(bool connected)
        {
            reconnectWithUnitToolStripMenuItem.Enabled = !connected;
            closeUnitConnectionToolStripMenuItem.Enabled = connected;
        }
        
        /// <summary>
        /// Opens the data service for _currentConnection, builds the tabs the first time and starts
        /// the startup chain with GetAllConfigurations; a failed connection shows an error and
        /// closes the form.
        /// </summary>
        private void StartConnection(bool waitForConnection)
        {
            Tuple<SentryDataService, Exception> rtn;

            if (_currentConnection.TypeOfConnection == DiscoveredConnection.ConnectionType.Socket)
            {
                rtn = ConnectToUnitBySocket(_currentConnection.IpAddress, _currentConnection.IpPortNumber, waitForConnection);
                Text = "ValsaVex Configuration IP " + _currentConnection.IpAddress;
                _ipAddress = _currentConnection.IpAddress;

                // Firmware upload and log viewing go over FTP to _ipAddress, so they are offered
                // only for socket connections and hidden or disabled for serial ones.
                uploadApplicationFTPToolStripMenuItem.Enabled = true;
                viewUnitErrorLogToolStripMenuItem.Enabled = true;
                viewUnitErrorLogToolStripMenuItem.Visible = true;
                toolStripSeparatorLogs.Visible = true;
            }
            else
            {
                rtn = ConnectToUnitBySerial(_currentConnection.CommPort);
                Text = "ValsaVex Configuration Port " + _currentConnection.CommPort;
                uploadApplicationFTPToolStripMenuItem.Enabled = false;
                viewUnitErrorLogToolStripMenuItem.Enabled = false;
                viewUnitErrorLogToolStripMenuItem.Visible = false;
                toolStripSeparatorLogs.Visible = false;
            }
            
	        // Success needs both no exception and a non-null data service.
	        if ((rtn.Item2 == null) && rtn.Item1 != null)
            {
                _dataService = rtn.Item1;

                if (!_userControlsCreated)
                {
                    // Tabs are built once; a reconnect keeps the tabs made for the first
                    // connection.
                    CreateUserControls();
                }

                // ProcessGetAllConfigurations closes this dialog and opens the next one.
                DisplayWaitStatus("Retrieving configurations.");

                _dataService.GetAllConfigurations();

                // The flag is set first, then the resize handler is called directly so the panels
                // get one Resize message with the final layout.
                _formLoaded = true;
                FormElectometerTest_Resize(null, null);
            }
            else
            {
                MessageBox.Show("Unable to connect with  " + _currentConnection.ConnectionName, "Connection Error");
                Close();
            }
        }


        private Tuple<SentryDataService, Exception> ConnectToUnitBySerial(string commPortName)
        {
            return SentryDataService.StartSerialPortDataService(commPortName, _defaultSerialBaudRate, _rtsControl);
        }

        /// <summary>
        /// Tries up to 30 times to start a socket data service and returns the first success.
        /// Without waitForConnection the first failure is returned at once; with it, a waiting form
        /// appears after the first failure, each later failure checks its cancel flag, and each
        /// retry sleeps 100 ms, about three seconds in all. After 30 failures the last failed
        /// result is returned.
        /// </summary>
        private Tuple<SentryDataService, Exception> ConnectToUnitBySocket(string ipAddress, int port, bool waitForConnection)
        {
            FormWaitingToConnect formWaitingToConnect = null;
            Tuple<SentryDataService, Exception> rtn = null;


            for (int i = 0; i < 30; i++)
            {
                
                rtn = SentryDataService.StartSocketDataService(ipAddress, port);

                if (rtn.Item2 != null)
                {
                    if (waitForConnection == false)
                    {
                        return rtn;
                    }
                    else
                    {
                        if (i == 0)
                        {
                            formWaitingToConnect = new FormWaitingToConnect(ipAddress);
                            formWaitingToConnect.Show();
                        }
                        else if ((formWaitingToConnect != null) && formWaitingToConnect.CancelConnection)
                        {
                            return rtn;
                        }

                        System.Threading.Thread.Sleep(100);
                        // DoEvents keeps the waiting form painted and its cancel button clickable
                        // while this loop holds the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                else
                {
                    // A success closes the waiting form, if one was opened, before returning.
                    if (formWaitingToConnect != null)
                    {
                        formWaitingToConnect.Close();
                    }
                    return rtn;
                }
            }

            if (formWaitingToConnect != null)
            {
                formWaitingToConnect.Close();
            }
            return rtn;
        }



        /// <summary>
        /// Registers a handler per switch and runs them over the arguments; switches start with one
        /// slash and match regardless of case. The handlers only set fields or static properties,
        /// which the constructor and Load read afterwards.
        /// </summary>
        private void DecodeCommandLine(string[] args)
        {
            CommandLineArgs cmdArgs = new CommandLineArgs();
            cmdArgs.IgnoreCase = true;
            cmdArgs.PrefixRegexPatternList.Add(@"/{1}");
            cmdArgs.RegisterSpecificSwitchMatchHandler("ipaddress", e =>
            {
                _ipAddressCommandLinePresent = true;
                if (e.Value.Contains(":"))
                {
                    // For example, "host:5000" splits into "host" and "5000"; with more colons
                    // only the first two parts are read.
                    var split = e.Value.Split(':');
                    _ipAddress = split[0];
                    // A port that is not a number counts as none given.
                    if (!Int32.TryParse(split[1], out _tcpPort))
                    {
                        _tcpPort = -1;
                    }
                }
                else
                {
                    _ipAddress = e.Value;
                }
            });
            // The /baud switch sets the serial speed through SetDefaultBaudRate.
            cmdArgs.RegisterSpecificSwitchMatchHandler("baud", SetDefaultBaudRate);   //Primarily for factory use.

            cmdArgs.RegisterSpecificSwitchMatchHandler("flukecom", e =>
                {
                    // The port name is stored upper-cased on UserControlElectrometerTest.
                    UserControlElectrometerTest.FlukeComPortName = e.Value.ToUpper();
                });
            cmdArgs.RegisterSpecificSwitchMatchHandler("keithley", e =>
            {
                UserControlElectrometerTest.KeithleyConnected = true;
            });
            cmdArgs.RegisterSpecificSwitchMatchHandler("internal", e =>
            {
                _factoryMode = true;
            });
            cmdArgs.RegisterSpecificSwitchMatchHandler("edithpic", e =>
            {
                _hpicEditAllowMode = true;
            });
            cmdArgs.RegisterSpecificSwitchMatchHandler("rts", e =>
            {
                _rtsControl = true;
            });

            cmdArgs.ProcessCommandLineArgs(args);
        }

        /// <summary>
        /// Parses the switch value into the serial speed used for serial connections and for
        /// discovery.
        /// </summary>
        private void SetDefaultBaudRate(CommandLineArgsMatchEventArgs args)
        {
            Int32.TryParse(args.Value, out _defaultSerialBaudRate);
        }

        /// <summary>
        /// Wraps a control in a new tab that it fills; tabs appear in the order of the calls.
        /// </summary>
        private void CreateTabAndAddUserControl(string name, UserControl userControl)
        {
            TabPage tab = new TabPage(name);
            userControl.Dock = DockStyle.Fill;
            tab.Controls.Add(userControl);
            tabControl.TabPages.Add(tab);
            // Under Mono a control without a handle of its own (a tab not shown yet) reports no
            // InvokeRequired, so its handlers would run on the data service's thread.
            IntPtr handle = userControl.Handle;
        }

        /// <summary>
        /// Builds the panels for the current data service. The tab titles also serve as keys in
        /// applicationConfigurationToolStripMenuItem_Click and as the name broadcast when a tab is
        /// selected, so renaming a tab affects both.
        /// </summary>
        private void CreateUserControls()
        {
            CreateTabAndAddUserControl("Events", new UserControlEvents(this, _dataService, _factoryMode));
            CreateTabAndAddUserControl("Measurements", new UserControlMeasurements(this, _factoryMode));
            CreateTabAndAddUserControl("Configurations", new UserControlConfiguration(_dataService, _factoryMode));
            CreateTabAndAddUserControl("Plots", new UserControlMeasurementPlot(ApplicationConfiguration.Instance.LiveLoggingFolder, _factoryMode));
            CreateTabAndAddUserControl("Event Log", new UserControlEventLog(_dataService, ApplicationConfiguration.Instance.DatabaseHistoryFolder));
            CreateTabAndAddUserControl("History", new UserControlHistoryPlot(_dataService, ApplicationConfiguration.Instance.DatabaseHistoryFolder, _factoryMode));

            // Factory mode adds eight more tabs after the six common ones.
            if (_factoryMode)
            {
                CreateTabAndAddUserControl("Waveform", new UserControlElectrometerWaveform(_dataService));
                CreateTabAndAddUserControl("Composite Log", new UserControlCompositeLogView(_dataService, ApplicationConfiguration.Instance.DatabaseHistoryFolder));

                // The same string is the tab title and is passed to the control.
                string test = "Electrometer";
                CreateTabAndAddUserControl(test, new UserControlElectrometerTest(_dataService, test));
                CreateTabAndAddUserControl("Diagnostics", new UserControlDiagnostics(_dataService));
                CreateTabAndAddUserControl("High Voltage", new UserControlHighVoltage(_dataService));
                CreateTabAndAddUserControl("Battery Status", new UserControlBatteryStatus(ApplicationConfiguration.Instance.DatabaseHistoryFolder));
                CreateTabAndAddUserControl("Performance Histogram", new UserControlPerformanceMonitor(_dataService));
                CreateTabAndAddUserControl("Debug", new UserControlDebug(_dataService));
            }
            _userControlsCreated = true;
        }

        /// <summary>
        /// Turns command status replies into closed wait dialogs and result messages. The branches
        /// are tried in order, so the earlier, narrower tests win: a DeleteDatabaseRecords reply
        /// whose Message matches _tableBeingCleared reports a cleared table, and a CopyDatabaseFile
        /// reply with Status true reports success, while later branches catch the other replies of
        /// those commands. Commands not listed are ignored.
        /// </summary>
        private void CommandStatusResponseHandler(mvvmCommandStatusResponse msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmCommandStatusResponse>(CommandStatusResponseHandler), msg);
                return;
            }

            if (msg != null)
            {
                if ((msg.Response.Command == "DeleteDatabaseRecords") && (msg.Response.Message == _tableBeingCleared))
                {
                    CancelWaitStatus();
                    string message = string.Format("Database table cleared Execution time: {0} milliseconds", msg.Response.Elapsed);
                    MessageBox.Show(message, "Information", MessageBoxButtons.OK);
                }
                else if (msg.Response.Command == "LogTestMeasurements")
                {
                    CancelWaitStatus();

                    // During an all-measurements run each reply advances the index; with three
                    // measurement configurations, the replies for indexes 0 and 1 send requests
                    // for 1 and 2, and the reply for 2 ends the run.
                    if (_generatingTestDataForAllMeasurements)
                    {
                        _generateTestMeasurementsIndex++;
                        if (_generateTestMeasurementsIndex < MeasurementConfigurationList.Count)
                        {
                            SendLogTestDataMessage(_generateTestMeasurementsIndex);
                        }
                        else
                        {
                            _generatingTestDataForAllMeasurements = false;
                            MessageBox.Show("Logging of test data complete", "Information", MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        string message = string.Format("Test data written Execution time: {0} milliseconds", msg.Response.Elapsed);
                        MessageBox.Show(message, "Information", MessageBoxButtons.OK);
                    }
                }
                else if (msg.Response.Command == "SetUnitId")
                {
                    MessageBox.Show("Unit ID written", "Information", MessageBoxButtons.OK);
                }
                else if (msg.Response.Command == "ClearDebugLog")
                {
                    MessageBox.Show("Debug log cleared", "Information", MessageBoxButtons.OK);
                }
                else if ((msg.Response.Command == "SetTime") && (msg.Response.Status))
                {
                    MessageBox.Show("Unit Date/Time Successfully Set", "Information", MessageBoxButtons.OK);
                }
                else if ((msg.Response.Command == "CopyDatabaseFile") && (msg.Response.Status))
                {
                    CancelWaitStatus();
                    MessageBox.Show("Copy Database file Successfully", "Information", MessageBoxButtons.OK);
                }
                else if (msg.Response.Command == "SqlDatabaseCompact")
                {
                    CancelWaitStatus();
                    if (msg.Response.Status)
                    {
                        MessageBox.Show("Database Compaction Successful", "Information", MessageBoxButtons.OK);
                    }
                    else
                    {
                        MessageBox.Show("Database Compaction Failure", "Information", MessageBoxButtons.OK);
                    }
                }
                else if (msg.Response.Command == "SqlDatabaseClean")
                {
                    CancelWaitStatus();
                    if (msg.Response.Status)
                    {
                        MessageBox.Show("Database Clean Successful", "Information", MessageBoxButtons.OK);
                    }
                    else
                    {
                        MessageBox.Show("Database Clean Failure", "Information", MessageBoxButtons.OK);
                    }
                }
                else if (msg.Response.Command == "NotifyEnable")
                {
                    // During the close handshake this reply ends the wait; the
                    // SetNotifyEnable(true) reply from startup also lands here, with _closePending
                    // false, and is only logged.
                    SentryDebug.WriteLine("Recvd NotifyEnable resp");
                    if (_closePending)
                    {
                        _notificationsTerminated = true;
                        Close();
                    }
                }
                else if (msg.Response.Command == "CopyDatabaseFile")
                {
                    // Reached only when Status is false, because a successful copy matched the
                    // earlier branch.
                    CancelWaitStatus();
                    MessageBox.Show("Copy Database file Failure", "Information", MessageBoxButtons.OK);
                }
                else if (msg.Response.Command == "DeleteDatabaseRecords")
                {
                    // Reached by delete replies whose Message does not match _tableBeingCleared;
                    // event deletes never set that field.
                    CancelWaitStatus();
                    if (msg.Response.Status)
                    {
                        string message = string.Format("Database records deleted. Execution time: {0} milliseconds", msg.Response.Elapsed);
                        MessageBox.Show(message, "Information", MessageBoxButtons.OK);
                    }
                    else
                    {
                        MessageBox.Show("Database deletion error " + msg.Response.Message, "Error", MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// These lists are static, so every instance of the form shares them. Only
        /// ProcessGetAllConfigurations fills them, anew at each connection's startup chain.
        /// </summary>
        private readonly static List<Configuration> ConfigurationList = new List<Configuration>();
        private readonly static List<ScalarMeasurement> MeasurementList = new List<ScalarMeasurement>();
        /// <summary>
        /// MeasurementConfigurationList and MeasurementList are filled together, so the same index
        /// refers to the same measurement in both.
        /// </summary>
        private readonly static List<ScalarMeasurementConfiguration> MeasurementConfigurationList = new List<ScalarMeasurementConfiguration>();

        /// <summary>
        /// First link of the startup chain: rebuilds the static lists from the reply, stores the
        /// configuration named SentinelConfiguration as ValsaVexConfiguration.Instance, then asks
        /// for all events. Replies arriving after setup is complete are ignored.
        /// </summary>
        private void ProcessGetAllConfigurations(mvvmGetAllConfigurationsResponse resp)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllConfigurationsResponse>(ProcessGetAllConfigurations), resp);
                return;
            }

            if (!_configurationComplete)
            {
                // Cleared first so that a reconnect does not append to the lists from the previous
                // connection.
                ConfigurationList.Clear();
                MeasurementConfigurationList.Clear();
                MeasurementList.Clear();
                foreach (Configuration config in resp.ConfigurationList)
                {
                    ConfigurationList.Add(config);

                    // The cast throws InvalidCastException if the configuration with this name is
                    // not an ValsaVexConfiguration.
                    if (config.Name == "SentinelConfiguration")
                    {
                        ValsaVexConfiguration.Instance = (ValsaVexConfiguration)config;
                    }

                    if (config.Type == "ScalarMeasurement")
                    {
                        // Factory-only measurement configurations are dropped outside factory
                        // mode, so measurement counts, diagnostics limits and test data generation
                        // never see them.
                        if (!config.FactoryUseOnly || _factoryMode)
                        {
                            ScalarMeasurement measurement = new ScalarMeasurement((ScalarMeasurementConfiguration)config);
                            MeasurementConfigurationList.Add((ScalarMeasurementConfiguration)config);
                            MeasurementList.Add(measurement);
                        }
                    }
                }

                // Swaps the configuration wait dialog for the events one.
                CancelWaitStatus();
                DisplayWaitStatus("Retrieving current event states.");
                _dataService.GetAllEvents();
            }
        }

        /// <summary>
        /// Second link: once all events arrive, asks for the electrometer configuration; does
        /// nothing after setup is complete.
        /// </summary>
        private void ProcessGetAllEvents(mvvmGetAllEventsResponse resp)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllEventsResponse>(ProcessGetAllEvents), resp);
                return;
            }

            if (!_configurationComplete)
            {
                CancelWaitStatus();
                DisplayWaitStatus("Retrieving electrometer configuration");
                _dataService.GetElectrometerConfiguration();
            }
        }

        /// <summary>
        /// Third link: stores the electrometer configuration and recomputes its temperature-related
        /// values before asking for the HPIC configuration. It has no UI-thread hop and touches no
        /// controls.
        /// </summary>
        private void ProcessElectrometerConfiguration(mvvmGetElectrometerConfigurationResponse config)
        {
            ElectrometerState.Configuration = config.Configuration;
            ElectrometerConfiguration.CalculateTemperatureRelateValues();

            _dataService.GetHpicConfiguration();
        }

        /// <summary>
        /// Fourth link: stores the HPIC configuration that the HPIC editor later changes, then asks
        /// for the electrometer ID.
        /// </summary>
        private void ProcessHpicConfiguration(mvvmGetHpicConfigurationResponse config)
        {
            HpicConfiguration.Instance = config.HpicConfiguration;

            _dataService.GetElectrometerId();
        }

        /// <summary>
        /// Fifth link: records the electrometer serial number and revision, then asks for the unit
        /// ID.
        /// </summary>
        private void ProcessElectrometerID(mvvmGetElectrometerIdResponse id)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetElectrometerIdResponse>(ProcessElectrometerID), id);
                return;
            }

            ElectrometerState.SerialNumber = id.SerialNumber;
            ElectrometerState.Revision = id.Revision;

            _dataService.GetUnitId();
        }

        /// <summary>
        /// Last link of the startup chain and also the reply to the Get/Set Unit ID menu item.
        /// During startup it broadcasts ConfigurationComplete, turns unit notifications on, enables
        /// the File, Database and Utilities menus and sets the completion flag; afterwards it shows
        /// the unit ID dialog and, in factory mode only, sends the edited IDs back.
        /// </summary>
        private void ProcessUnitID(mvvmGetUnitIdResponse id)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetUnitIdResponse>(ProcessUnitID), id);
                return;
            }

            // Stored in both cases, so the menu path also refreshes the identity used when saving
            // the unit configuration.
            _unitInfo = id.UnitInformation;

            if (!_configurationComplete)
            {
                Messenger.Default.Send(new mvvmSentryMessage(this, "ConfigurationComplete"));

                Text = "ValsaVex Configuration IP:" + _currentConnection.IpAddress + "  SN:" + _unitInfo.UnitSerialNumber;

                // These notifications are what FormClosing later turns off before the form closes.
                _dataService.SetNotifyEnable(true);

                databaseToolStripMenuItem.Enabled = true;
                fileToolStripMenuItem.Enabled = true;
                utilityToolStripMenuItem.Enabled = true;

                CancelWaitStatus();
                // Set last, after the menus are enabled and the wait dialog is closed.
                _configurationComplete = true;
            }
            else
            {
                FormUnitId frmUnitID = new FormUnitId(UnitInfo.Instance, ElectrometerState.SerialNumber, _factoryMode);
                if (frmUnitID.ShowDialog() == DialogResult.OK)
                {
                    if (_factoryMode)
                    {
                        // The new UnitInfo carries just the three serial numbers entered in the
                        // dialog.
                        UnitInfo newUnitInfo = new UnitInfo();
                        newUnitInfo.UnitSerialNumber = frmUnitID.UnitSerialNumber;
                        newUnitInfo.HpicSerialNumber = frmUnitID.HpicSerialNumber;
                        newUnitInfo.DaqSerialNumber = frmUnitID.DaqSerialNumber;
                        _dataService.SetUnitId(newUnitInfo);
                    }
                }
            }
        }
        
        /// <summary>
        /// Broadcasts Resize only after the first connection, once the panels exist.
        /// </summary>
        private void FormElectometerTest_Resize(object sender, EventArgs e)
        {
            if (_formLoaded)
            {
                Messenger.Default.Send(new mvvmSentryMessage(this, "Resize"));
            }
        }

        /// <summary>
        /// Lists the unit's FTP root with an anonymous login and writes the listing and final
        /// status to the debug log.
        /// </summary>
        private void ReadFtpDirectory()
        {
            string uri = "ftp://" + _ipAddress + "/" ;

            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(uri);
            ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
            ftpRequest.Credentials = new NetworkCredential("anonymous", "");
            /* Store the Server Response in ftpResponse */
            FtpWebResponse ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();

            using (Stream responseStream = ftpResponse.GetResponseStream())
            {
                if (responseStream != null)
                {
                    StreamReader readFile = new StreamReader(responseStream);
                    SentryDebug.WriteLine(readFile.ReadToEnd());
                    SentryDebug.WriteLine("Directory List Complete, status " + ftpResponse.StatusDescription);
                    readFile.Close();
                }
            }
            ftpResponse.Close();        
        }

        /// <summary>
        /// Lets the user pick a firmware file and port, then uploads it with FtpFile; exceptions
        /// from the dialog or the request are shown as an upload error.
        /// </summary>
        private void uploadApplicationFTPToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            #region Error Prone Code
            try
            {

                FormUploadApplication formUploadApplication = new FormUploadApplication(_ipAddress);
                DialogResult dr = formUploadApplication.ShowDialog();

                if (dr == DialogResult.OK)
                {
                    string upLoadFile = formUploadApplication.ApplicationPath;
                    // The success message appears only when FtpFile returns true; FtpFile shows
                    // its own message on failure.
                    bool success = FtpFile(upLoadFile, formUploadApplication.ApplicationName, formUploadApplication.Port);

                    if (success)
                    {
                        MessageBox.Show(String.Format("{0} successfully uploaded.", formUploadApplication.ApplicationName), "Firmware Upload");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error during image transfer. " + ex.Message, "Upload Error");
            }
            #endregion
        }

        /// <summary>
        /// Uploads filePath to /FTP/fileName on the unit at ftpPort in passive binary mode, 256 KiB
        /// at a time, with a progress form. Returns true only after the server response is read; a
        /// missing local file or any exception returns false after a message.
        /// </summary>
        private bool FtpFile(string filePath, string fileName, int ftpPort)
        {
            FormFtpProgress formFtpProgress = new FormFtpProgress();
            FileStream fileStream = null;
            Stream requestStream = null;
            try
            {
                int bytesRead;
                int totalBytesTransferred = 0;
                string uriPath = string.Format("ftp://{0}:{1}/FTP/{2}", _ipAddress, ftpPort.ToString(), fileName);

                //Open ftp connection
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uriPath);
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.UseBinary = true;   //used in IP and binary transfers
                request.UsePassive = true;
                // A null proxy sends the request straight to the unit.
                request.Proxy = null;

                if (File.Exists(filePath))
                {
                    fileStream = File.OpenRead(filePath);

                    byte[] buffer = new byte[256 * 1024];
                    requestStream = request.GetRequestStream();

                    formFtpProgress.Show();

                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        requestStream.Write(buffer, 0, bytesRead);
                        totalBytesTransferred += bytesRead;

                        // For example, a 1,048,576-byte file moves in four 262,144-byte chunks,
                        // reporting 25, 50, 75 and 100 percent.
                        double percentComplete = (100.0 * totalBytesTransferred) / fileStream.Length;
                        formFtpProgress.UpdateProgress(percentComplete);
                        // DoEvents repaints the progress form while the blocking upload loop runs
                        // on the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    formFtpProgress.Close();

                    // Closing the request stream finishes the upload; only then does GetResponse
                    // return the server's answer.
                    requestStream.Close();

                    FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                    fileStream.Close();
                    response.Close();
                    return true;
                }
                else
                {
                    MessageBox.Show("Unable to find file " + fileName + ".  File transfer terminated.");
                }

            }
            catch (Exception ex)
            {
                formFtpProgress.Close();
                MessageBox.Show("Failure to Upload the following file." + fileName);
                SentryDebug.WriteLine("Failure to Upload the following file: " + fileName + " Error Msg:" + ex.Message);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (requestStream != null)
                {
                    requestStream.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Retrieve a file from the application FTP Port.  This method is primarily designed to retrieve debug logs.
        /// </summary>
        /// <param name="ftpPort"></param>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool GetFtpFile(int ftpPort, string filePath, string fileName)
        {
            string ftpPathName = string.Format("ftp://{0}:{1}{2}", this._ipAddress, ftpPort.ToString(), filePath + fileName);
            FileStream filestream = null;
            try
            {
 
                string filePathToSave = Path.Combine(Application.UserAppDataPath, fileName);

                // FileMode.Create replaces an earlier copy of the same name.
                filestream = new FileStream(filePathToSave, FileMode.Create);

                FtpWebRequest request = (FtpWebRequest) WebRequest.Create(ftpPathName);

                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.UseBinary = true;   //used in IP and binary transfers
                request.UsePassive = true;
                request.Proxy = null;

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                Stream responsestream = response.GetResponseStream();

                // Reads 2048 bytes at a time until Read returns 0 at end of stream.
                const int bufferSize = 2048;
                byte[] buffer = new byte[ bufferSize ];
                int bytesRead = responsestream.Read(buffer, 0, bufferSize);
                while( bytesRead > 0 )
                {
                    filestream.Write( buffer,0,bytesRead );
                    bytesRead = responsestream.Read(buffer, 0, bufferSize);
                }

                responsestream.Close();
                filestream.Close();
                response.Close();

                // The viewer is started only after the file has been written and closed.
                Process.Start("notepad.exe", filePathToSave);

                return true;

            }
            catch (Exception ex)
            {
                string message = "Failure to Retrieve the following file: " + ftpPathName;
                MessageBox.Show(message);
                SentryDebug.WriteLine(message + " Error Msg:" + ex.Message);
                if (filestream != null)
                {
                    filestream.Close();
                }
            }
            return false;        
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// Sends the request first, then shows the wait dialog that ProcessDatabaseSummary closes.
        /// </summary>
        private void statisticsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            _dataService.GetDatabaseSummary(false);
            DisplayWaitStatus("Retrieving Data\r\nPlease Wait");
        }

        private void measurementCountToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Passes the filtered measurement list built during startup.
            FormMeasurementDatabaseCount formMeasurementDatabaseCount = new FormMeasurementDatabaseCount(MeasurementList, _dataService);
            formMeasurementDatabaseCount.ShowDialog();
        }

        /// <summary>
        /// Asks for a cut-off date or delete-all, confirms, then requests deletion of
        /// ScalarMeasurement records; the reply closes the wait dialog in
        /// CommandStatusResponseHandler.
        /// </summary>
        private void clearMeasurementsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            FormDeleteRecords formDeleteRecords = new FormDeleteRecords(DateTime.Now, "Measurements");
            if (formDeleteRecords.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show("This will delete scalar measurement records in the database.  Do you wish to continue?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DisplayWaitStatus("Deleting Data Please Wait");
                    // Recorded so that the matching reply is reported as a cleared table.
                    _tableBeingCleared = "ScalarMeasurement";
                    if(formDeleteRecords.DeleteAll)
                    {
                        // DateTime.MinValue is the cut-off sent when delete-all is chosen.
                        _dataService.DeleteDatabaseRecordsOlderThan("ScalarMeasurement", DateTime.MinValue, false);
                    }
                    else
                    {
                        _dataService.DeleteDatabaseRecordsOlderThan("ScalarMeasurement", formDeleteRecords.OlderThan, false);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the measurements delete but on the Event table, and leaves _tableBeingCleared
        /// unchanged.
        /// </summary>
        private void clearEventsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            FormDeleteRecords formDeleteRecords = new FormDeleteRecords(DateTime.Now, "Events");
            if (formDeleteRecords.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show("This will delete event records in the event log.  Do you wish to continue?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DisplayWaitStatus("Deleting Data\r\nPlease Wait");
                    if (formDeleteRecords.DeleteAll)
                    {
                        _dataService.DeleteDatabaseRecordsOlderThan("Event", DateTime.MinValue, false);
                    }
                    else
                    {
                        _dataService.DeleteDatabaseRecordsOlderThan("Event", formDeleteRecords.OlderThan, false);
                    }
                }
            }
        }

        /// <summary>
        /// Works like the measurements delete but on the CompositeMeasurement table.
        /// </summary>
        private void clearCompositeMeasurementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormDeleteRecords formDeleteRecords = new FormDeleteRecords(DateTime.Now, "Composite Measurements");
            if (formDeleteRecords.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show("This will delete composite measurement records in the database.  Do you wish to continue?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DisplayWaitStatus("Deleting Data\r\nPlease Wait");
                    _tableBeingCleared = "CompositeMeasurement";
                    if (formDeleteRecords.DeleteAll)
                    {
                        _dataService.DeleteDatabaseRecordsOlderThan("CompositeMeasurement", DateTime.MinValue, false);
                    }
                    else
                    {
                        _dataService.DeleteDatabaseRecordsOlderThan("CompositeMeasurement", formDeleteRecords.OlderThan, false);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the edited application configuration and pushes the new folders into the open
        /// tabs, found by their titles; Controls[0] is the control CreateTabAndAddUserControl
        /// placed in each tab.
        /// </summary>
        private void applicationConfigurationToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            FormApplicationConfiguration formAppConfig = new FormApplicationConfiguration(ApplicationConfiguration.Instance);

            if (formAppConfig.ShowDialog() == DialogResult.OK)
            {
                ApplicationConfiguration.Save();

                foreach (TabPage tab in tabControl.TabPages)
                {
                    if (tab.Text == "Plots")
                    {
                        UserControlMeasurementPlot userControlPlot = tab.Controls[0] as UserControlMeasurementPlot;
                        userControlPlot.LiveLoggingFolder = ApplicationConfiguration.Instance.LiveLoggingFolder;
                    }
                    if (tab.Text == "Event Log")
                    {
                        UserControlEventLog usercontrolEventLog = tab.Controls[0] as UserControlEventLog;
                        usercontrolEventLog.DatabaseHistoryFolder = ApplicationConfiguration.Instance.DatabaseHistoryFolder;
                    }
                    if (tab.Text == "History")
                    {
                        UserControlHistoryPlot usercontrolHistoryPlot = tab.Controls[0] as UserControlHistoryPlot;
                        usercontrolHistoryPlot.DatabaseHistoryFolder = ApplicationConfiguration.Instance.DatabaseHistoryFolder;
                    }
                    if (tab.Text == "Composite Log")
                    {
                        UserControlCompositeLogView userControlCompositeLogView = tab.Controls[0] as UserControlCompositeLogView;
                        userControlCompositeLogView.DatabaseHistoryFolder = ApplicationConfiguration.Instance.DatabaseHistoryFolder;
                    }
                    if (tab.Text == "Battery Status")
                    {
                        UserControlBatteryStatus userControlBatteryStatus = tab.Controls[0] as UserControlBatteryStatus;
                        userControlBatteryStatus.DatabaseHistoryFolder = ApplicationConfiguration.Instance.DatabaseHistoryFolder;
                    }
                }
            }
        }

        private void setHVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormHvControl frmHvCntl = new FormHvControl();
            if (_factoryMode)
            {
                // In factory mode the dialog's high-voltage maximum is set to 500.0 before it is
                // shown.
                frmHvCntl.SetHvMax(500.0);
            }
            
            if (frmHvCntl.ShowDialog() == DialogResult.OK)
            {
                // Sends the dialog's method, setpoint and slope, with 0.0 as the last argument.
                _dataService.SetHighVoltageControl(frmHvCntl.ControlMethod, frmHvCntl.Setpoint, frmHvCntl.Slope, 0.0);
            }
        }

        private void getsetUnitTimeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            FormTime frmTime = new FormTime(_dataService);
            frmTime.ShowDialog();
        }

        private void setUnitIDToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Only sends the request; the dialog appears when ProcessUnitID gets the reply after
            // setup is complete.
            _dataService.GetUnitId();
        }

        private void closeUnitConnectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_dataService != null)
            {
                // Only requests the close; the menus change when the Closed connection message
                // arrives.
                _dataService.SendCloseConnectionRequest();
            }
        }

        private void reconnectWithUnitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses the stored connection; false means a socket connection is tried once, without
            // the waiting form.
            StartConnection(false);
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_formLoaded)
            {
                // Tells the panels which tab is now shown, by its title, together with the data
                // service.
                string tab = tabControl.SelectedTab.Text;
                Messenger.Default.Send(new mvvmUserControlSelected(_dataService, tab));
            }
        }

        /// <summary>
        /// Toggles measurement diagnostics; the label always shows the action the next click will
        /// perform.
        /// </summary>
        private void enableMeasurementDiagnosticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_measurementDiagnosticsActive)
            {
                enableMeasurementDiagnosticsToolStripMenuItem.Text = "Enable Measurement Diagnostics";
                UserControlMeasurements.PerformMeasurementTests(false, null);
            }
            else
            {
                enableMeasurementDiagnosticsToolStripMenuItem.Text = "Disable Measurement Diagnostics";

                // Limits are read for the current measurement list; a null result is reported and
                // the tests still start with null limits.
                MeasurementLimits measurementLimits = MeasurementLimits.Read(MeasurementList);
                if (measurementLimits == null)
                {
                    MessageBox.Show("Invalid limits file.  Not limits will be used");
                }
                UserControlMeasurements.PerformMeasurementTests(true, measurementLimits);
            }

            // Flipped after either branch has run.
            _measurementDiagnosticsActive = !_measurementDiagnosticsActive;
        }



        private void setElectometerConfiguraionToDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("This will clear the electrometer configuration.  Do you wish to continue?", "Warning", MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                _dataService.SetElectrometerConfigurationToDefault();
            }
        }

        private void saveUnitConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves through the configuration panel's singleton, using the identity from the
            // latest unit ID reply.
            UserControlConfiguration.Instance.SaveUnitConfiguration(_unitInfo, ApplicationConfiguration.Instance.DefaultConfigurationFolder);
        }

        private void restoreUnitConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UserControlConfiguration.Instance.RestoreUnitConfiguration(ApplicationConfiguration.Instance.DefaultConfigurationFolder);
        }

        /// <summary>
        /// Fallback when no NotifyEnable reply arrives within 3000 ms; stopping the timer first
        /// keeps it from firing again.
        /// </summary>
        private void timerClose_Tick(object sender, EventArgs e)
        {
            SentryDebug.WriteLine("Recvd NotifyEnable timeout");
            timerClose.Stop();
            _notificationsTerminated = true;
            Close();
        }

        /// <summary>
        /// Shows a modeless wait dialog, counts it and switches to the wait cursor; DoEvents lets
        /// the dialog paint before the caller's long request goes on.
        /// </summary>
        private void DisplayWaitStatus(String msg)
        {
            SentryDebug.WriteLine("DisplayWaitStatus");
            _waitMessage = new FormWaitMessage(msg);
            _waitMessage.FormClosed += FormWaitMessage_FormClosed;
            _waitFormsInProgress++;

            _waitMessage.Show();
            // Saved after Show; if a second wait starts before the first ends, the wait cursor
            // itself is what gets saved here.
            _savedCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// A dialog the user closed (userClosed true) undoes the count and cursor here;
        /// CancelWaitStatus sets userClosed false before closing, so a dialog closed from code is
        /// not counted down twice.
        /// </summary>
        private void FormWaitMessage_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_waitMessage.userClosed)
            {
                Cursor = _savedCursor;
                _waitFormsInProgress--;
                _waitMessage = null;
            }
            // Resets to the default cursor whenever no wait dialogs remain, however this one was
            // closed.
            checkCursorStatus();
        }

        private void checkCursorStatus()
        {
            if (_waitFormsInProgress == 0)
            {
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Closes the current wait dialog from code and lowers the count; does nothing when no
        /// dialog is open.
        /// </summary>
        private void CancelWaitStatus()
        {
            if (_waitMessage != null)
            {
                SentryDebug.WriteLine("CancelWaitStatus");
                Cursor = _savedCursor;

                _waitMessage.userClosed = false;
                _waitFormsInProgress--;

                _waitMessage.Close();
                _waitMessage = null;

                System.Windows.Forms.Application.DoEvents();
            }
        }

        private void sendTestCommandToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Sends a request that turns electrometer acquisition off.
            _dataService.SetElectrometerAcquisitionEnable(false);
        }

        /// <summary>
        /// This will send a menu message to create test data in the database.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void generateTestDatabaseDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog lists every configuration; the reply is reported in
            // CommandStatusResponseHandler as a single run.
            FormGenerateTestData formGenerateTestData = new FormGenerateTestData(ConfigurationList);
            if (formGenerateTestData.ShowDialog() == DialogResult.OK)
            {
                LogTestMeasurements command = new LogTestMeasurements(formGenerateTestData.SelectedConfiguration.ConfigurationId,
                                                                      formGenerateTestData.RecordCount,
                                                                      formGenerateTestData.IntervalSeconds,
                                                                      formGenerateTestData.DelayBetweenWrites,
                                                                      formGenerateTestData.Delay,
                                                                      formGenerateTestData.WriteForward,
                                                                      formGenerateTestData.RecordingDate,
                                                                      formGenerateTestData.UseMeasurementLoggingInterval);

                _dataService.LogTestData(command);
                DisplayWaitStatus("Generating Test Data\r\nPlease Wait");
            }
        }

        /// <summary>
        /// Starts an all-measurements run at index 0; CommandStatusResponseHandler sends the rest
        /// one at a time.
        /// </summary>
        private void generateTestDataOnRecordingIntervalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormGenerateDataOnLoggingInterval formDataInterval = new FormGenerateDataOnLoggingInterval();
            if (formDataInterval.ShowDialog() == DialogResult.OK)
            {
                _generateTestMeasurementsIndex = 0;
                _generateTestMeasurementsNumberOfDays = formDataInterval.NumberOfDays;
                SendLogTestDataMessage(0);
            }
        }

        /// <summary>
        /// Requests test data for one measurement, sized to cover the chosen number of days at its
        /// logging interval: 2 days is 172,800 seconds, so a 60-second interval gives 2,880
        /// records, and an interval of zero or less sends zero records. It also marks the run
        /// active so the reply moves on to the next index.
        /// </summary>
        private void SendLogTestDataMessage(int measurementIndex)
        {
            int records = 0;
            ScalarMeasurementConfiguration config = MeasurementConfigurationList[measurementIndex];
            
            int totalSeconds = _generateTestMeasurementsNumberOfDays * 24 * 60 * 60;
            if (config.LoggingIntervalSeconds > 0)
            {
                records = (int)(totalSeconds / config.LoggingIntervalSeconds);
            }
            _generatingTestDataForAllMeasurements = true;
            // The other arguments are fixed, with DateTime.Now as the recording date and the final
            // flag set to true.
            LogTestMeasurements command = new LogTestMeasurements(config.ConfigurationId, records, 0, false, 0, false, DateTime.Now, true);
            _dataService.LogTestData(command);
            DisplayWaitStatus("Generating Test Data for " + config.Name + "\r\nPlease Wait");
        }
        private void deleteDebugLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("This will delete the debug log file.  Do you wish to continue?", "Warning", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                _dataService.ClearDebugLogFile();
            }
        }


        private void copyDatabaseFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The CopyDatabaseFile reply closes the wait dialog and reports success or failure.
            _dataService.CopyDatabaseFile();
            DisplayWaitStatus("Copying database file.\r\nPlease Wait");
        }

        private void compactDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Database compaction may take a long time.  Do you wish to continue?", "Warning", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                // The SqlDatabaseCompact reply closes the wait dialog and reports the result.
                _dataService.CompactDatabaseFile();
                DisplayWaitStatus("Compacting database file.\r\nPlease Wait");
            }
        }

        private void setElectrometerConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edits only the sensitivity of the shared HPIC configuration read at startup, then
            // sends the whole object back to the unit.
            FormHpicConfig formHpicConfig = new FormHpicConfig(HpicConfiguration.Instance.Sensitivity);
            if (formHpicConfig.ShowDialog() == DialogResult.OK)
            {
                HpicConfiguration.Instance.Sensitivity = formHpicConfig.HpicSensitivity;
                _dataService.SetHpicConfiguration(HpicConfiguration.Instance);
            }
        }

        private void restartUnitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Do you really want to restart the unit?", "Warning", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                if (_dataService != null)
                {
                    _dataService.SendRestartUnitRequest();
                }

                // This notice is shown even when there is no data service to send the restart to.
                MessageBox.Show("Restarting the RS Detection. Please restart this program to estabilish a new connection.", "Notice", MessageBoxButtons.OK);
            }
        }

        private void cleanDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Database clean may take a long time.  Do you wish to continue?", "Warning", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                // The SqlDatabaseClean reply closes the wait dialog and reports the result.
                _dataService.CleanDatabaseFile();
                DisplayWaitStatus("Cleaning database file.\r\nPlease Wait");
            }

        }

        private void debugLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            getFileOnUnit("/LOG/", "Application.log");
        }


        private void transferLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            getFileOnUnit("/LOG/", "Ftp.log");
        }

        private void watchDogLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            getFileOnUnit("/LOG/", "Watchdog.log");
        }

        private void configXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The configuration file is fetched from the FTP root instead of /LOG/.
            getFileOnUnit("/","RSDetecton.config.xml");
        }

        /// <summary>
        /// Asks for the FTP port in FormDebugLog and then downloads the file with GetFtpFile;
        /// GetFtpFile reports its own failures, so this catch mainly covers the dialog.
        /// </summary>
        private void getFileOnUnit(string path, string file)
        {
            try
            {

                FormDebugLog formDebugLog = new FormDebugLog(this._ipAddress, file);
                DialogResult dr = formDebugLog.ShowDialog();

                if (dr == DialogResult.OK)
                {
                    this.GetFtpFile(formDebugLog.Port, path, file);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error retrieving " + file + ex.Message);
            }
        }

        #endregion Private Functions
    }
}
