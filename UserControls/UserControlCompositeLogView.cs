/*
 * Lets the user pick a composite measurement type and time range, queries the database for it, and
 * shows the returned rows in a grid with a detail view of the selected row beside it. Retrieve
 * stores the chosen type, raises a static flag, shows a wait form and sends the SQL through the
 * data service. The reply arrives later as a messenger message, is moved onto the UI thread,
 * decoded into a static binding list the grid is bound to, and Panel2 is rebuilt as either a
 * waveform plot or a property grid. Selecting a row refreshes that panel, and Save writes the
 * selected waveform, with unit details from a separate message, to a CSV file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.Configurations;
using Model.DataService;
using Model.Events;
using Model.Measurements;
using Model.MvvmMessages;

namespace UserControls
{
    public partial class UserControlCompositeLogView : UserControl
    {
        /// <summary>
        /// Passed by Retrieve into TOP(...), so a query returns at most 100 rows.
        /// </summary>
        private const int RowLimit = 100;
        private readonly SentryDataService _dataService;

        /// <summary>
        /// Static, so every instance shares one list; each decode clears it before refilling, and
        /// the grid follows it through the binding source's change notifications.
        /// </summary>
        private readonly static BindingList<CompositeMeasurement> CompositeMeasurements = new BindingList<CompositeMeasurement>();
        private static string _selectedCompositeType;
        private CompositeMeasurement _selectedMeasurement;

        /// <summary>
        /// Set by Retrieve and cleared once a response is handled; responses arriving while it is
        /// false are ignored.
        /// </summary>
        private static bool _expectingQueryResponse;
        /// <summary>
        /// Created and shown by Retrieve, then closed and nulled by the UI-thread pass of
        /// ProcessSqlQuery, together with restoring _savedCursor.
        /// </summary>
        private FormWaitMessage _waitMessage;
        /// <summary>
        /// Holds defaults until a unit ID response replaces it; its fields supply the CSV header
        /// and the default file name.
        /// </summary>
        private UnitInfo _unitInfo = new UnitInfo();

        private Cursor _savedCursor;

        private string _databaseHistoryFolder;
        /// <summary>
        /// Both are rebuilt for each handled response of their type and stay null until the first
        /// one.
        /// </summary>
        private UserControlWaveform _ucWaveform;
        private PropertyGrid _batteryStatusGrid;

        public UserControlCompositeLogView(SentryDataService dataService, string databaseHistoryFolder)
        {
            InitializeComponent();

            _databaseHistoryFolder = databaseHistoryFolder;
            
            _dataService = dataService;

            // Replaces the design-time type with the shared list, so grid rows are its
            // CompositeMeasurement items.
            compositeMeasurementBindingSource.DataSource = CompositeMeasurements;

            // The dataset handler receives every dataset response and filters them itself.
            Messenger.Default.Register<mvvmDatasetResponse>(this, ProcessSqlQuery);
            Messenger.Default.Register<mvvmGetUnitIdResponse>(this, ProcessUnitID);
        }

        public string DatabaseHistoryFolder
        {
            get { return _databaseHistoryFolder; }
            set { _databaseHistoryFolder = value; }
        }

        private void ProcessUnitID(mvvmGetUnitIdResponse id)
        {
            _unitInfo = id.UnitInformation;
        }

        private void UpdateWaveformPlot(ElectrometerWaveform wvfm)
        {
            _ucWaveform.Waveform = wvfm;
            _ucWaveform.UpdateWaveform();
            SentryDebug.WriteLine("UpdateWaveformPlot gain="+wvfm.Gain);
            _ucWaveform.PlotWaveform(5.0);
        }

        private void UpdateBatteryStatus(SmartBatteryStatus status)
        {
            _batteryStatusGrid.SelectedObject = status;
        }

        /// <summary>
        /// Turns each row of the first table into a BatteryMeasurement whose Time, Name and
        /// CompositeValue come from the columns named in the SELECT; an empty table leaves the list
        /// empty and returns 0, which leads to the no-records message.
        /// </summary>
        private int DecodeBatteryStatusList(DataSet dataSet)
        {
            CompositeMeasurements.Clear();
            var timeCol = dataSet.Tables[0].Columns["Time"];
            var nameCol = dataSet.Tables[0].Columns["Name"];
            var compCol = dataSet.Tables[0].Columns["CompositeValue"];

            BatteryMeasurement batteryMeasurement;
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                batteryMeasurement = new BatteryMeasurement{Time = row.Field<DateTime>(timeCol), Name = row.Field<string>(nameCol)};
                batteryMeasurement.CompositeValue = row.Field<string>(compCol);
                CompositeMeasurements.Add(batteryMeasurement);
            }
            return CompositeMeasurements.Count;
        }

        /// <summary>
        /// Same decoding as the battery list, but builds WaveformMeasurement items.
        /// </summary>
        private int DecodeWaveformList(DataSet dataSet)
        {
            CompositeMeasurements.Clear();
            var timeCol = dataSet.Tables[0].Columns["Time"];
            var nameCol = dataSet.Tables[0].Columns["Name"];
            var compCol = dataSet.Tables[0].Columns["CompositeValue"];

            WaveformMeasurement waveMeasurement;
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                waveMeasurement = new WaveformMeasurement{Time = row.Field<DateTime>(timeCol), Name = row.Field<string>(nameCol)};
                waveMeasurement.CompositeValue = row.Field<string>(compCol);
                CompositeMeasurements.Add(waveMeasurement);
            }
            return CompositeMeasurements.Count;
        }

        private void ProcessSqlQuery(mvvmDatasetResponse resp)
        {
            if (!_expectingQueryResponse) return;

            var ds = resp.Dataset;

            // Off the UI thread, the response is posted back through BeginInvoke only if its first
            // table has a CompositeValue column; otherwise it is dropped and the flag stays set.
            // The re-entered call runs on the UI thread, so it takes the else branch.
            if (InvokeRequired)
            {
                if (ds.Tables.Count > 0)
                {
                    var compCol = ds.Tables[0].Columns["CompositeValue"];
                    if (compCol != null)
                    {
                        BeginInvoke(new Action<mvvmDatasetResponse>(ProcessSqlQuery), resp);
                    }
                }
            }
            else
            {
                // Stays 0 for a type that is neither waveform nor battery status, so the
                // no-records message is shown.
                var nRecords = 0;
                // Save stays disabled unless the selected type is one of the two waveform
                // configurations and records came back.
                toolStripButtonSave.Enabled = false;
                if (_selectedCompositeType == ConfigurationDefinition.X1Waveform.Name ||
                    _selectedCompositeType == ConfigurationDefinition.X10Waveform.Name)
                {
                    // Each waveform response replaces the right panel with a new plot control; the
                    // one shown before is disposed.
                    _ucWaveform = new UserControlWaveform("", EventStates.SentryModeAmbient1X) {Dock = DockStyle.Fill};
                    splitContainerLogComposites.Panel2.Controls.Cast<Control>().ToList().ForEach(shown => shown.Dispose());
                    splitContainerLogComposites.Panel2.Controls.Clear();
                    splitContainerLogComposites.Panel2.Controls.Add(_ucWaveform);
                    nRecords = DecodeWaveformList(ds);
                    if (nRecords > 0)
                    {
                        // The first record is plotted and becomes the selected measurement, which
                        // is what Save reads.
                        UpdateWaveformPlot((CompositeMeasurements[0] as WaveformMeasurement).Waveform);
                        _selectedMeasurement = CompositeMeasurements[0];
                        toolStripButtonSave.Enabled = true;
                    }
                }
                else if (_selectedCompositeType == ConfigurationDefinition.BatteryStatus.Name)
                {
                    // The selected row's status is shown where a waveform's plot goes.
                    _batteryStatusGrid = new PropertyGrid {Dock = DockStyle.Fill, ToolbarVisible = false};
                    // What the panel showed (a waveform's plot) is disposed, which takes it out;
                    // left to the finalizer, its disposal fails under Mono.
                    splitContainerLogComposites.Panel2.Controls.Cast<Control>().ToList().ForEach(shown => shown.Dispose());
                    splitContainerLogComposites.Panel2.Controls.Add(_batteryStatusGrid);
                    nRecords = DecodeBatteryStatusList(ds);
                }
                // Runs for every response handled here, empty or not, so the wait form and cursor
                // are always undone before the message box.
                _expectingQueryResponse = false;
                Cursor = _savedCursor;
                _waitMessage.Close();
                _waitMessage = null;
                if (nRecords == 0)
                {
                    MessageBox.Show("No records found for the selected measurement");
                }
            }
        }

        private void SendCompositeMeasurementSqlCommand(DateTime start, DateTime end, int rowLimit)
        {
            var sb = new System.Text.StringBuilder();
            // Doubling single quotes keeps the name inside the SQL string literal, so a'b becomes
            // a''b; a null type becomes an empty string.
            var compositeType = (_selectedCompositeType ?? "").Replace("'", "''");
            // Both time bounds are inclusive and formatted by the SqlTime extension; with RowLimit
            // of 100 this reads TOP(100).
            sb.AppendFormat(@"SELECT TOP({0}) CompositeMeasurement.Time, Configuration.Name, CompositeMeasurement.CompositeValue
            FROM Configuration 
            INNER JOIN CompositeMeasurement ON Configuration.ConfigurationId = CompositeMeasurement.ConfigurationId
            WHERE (Configuration.Name = '{1}') AND (Time >= '{2}') AND (Time <= '{3}')",
                            rowLimit, compositeType, start.SqlTime(), end.SqlTime());

            // No result is returned here; it comes back through the mvvmDatasetResponse handler.
            _dataService.SendSqlQuery(sb.ToString());
        }

        /// <summary>
        /// The flag and wait UI are set before the query is sent, so the response handler accepts
        /// the reply whenever it arrives; cancelling the dialog changes nothing.
        /// </summary>
        private void toolStripButtonRetrieve_Click(object sender, EventArgs e)
        {
            var frm = new FormCompositeLogInput();
            var result = frm.ShowDialog();
            if (result == DialogResult.OK)
            {
                _selectedCompositeType = frm.SelectedMeasurementType;
                _expectingQueryResponse = true;
                _waitMessage = new FormWaitMessage("Retrieving Data\r\nPlease Wait");
                _waitMessage.Show();
                _savedCursor = Cursor;
                Cursor = Cursors.WaitCursor;
                SendCompositeMeasurementSqlCommand(frm.StartTime, frm.EndTime, RowLimit);
            }
        }

        private void dataGridViewCompositeMeasurements_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Reacts only to a row becoming selected. Mono passes the row's whole state, and
            // counts the row in SelectedRows only afterwards.
            if ((e.StateChanged & DataGridViewElementStates.Selected) != 0 && e.Row.Selected)
            {
                // The item comes from the shared list, so its runtime type matches the last
                // decode.
                _selectedMeasurement = e.Row.DataBoundItem as CompositeMeasurement;
                // Branches on the type of the last retrieve, which decided whether waveform or
                // battery items fill the list.
                if (_selectedCompositeType == ConfigurationDefinition.X1Waveform.Name ||
                    _selectedCompositeType == ConfigurationDefinition.X10Waveform.Name)
                {
                    var wvfmMeasurement = _selectedMeasurement as WaveformMeasurement;
                    SentryDebug.WriteLine("Selected Waveform name "+ConfigurationDefinition.X1Waveform.Name+" Time "+wvfmMeasurement.Time.ToShortDateString()+" "+wvfmMeasurement.Time.ToShortTimeString());
                    UpdateWaveformPlot(wvfmMeasurement.Waveform);
                }
                else if(_selectedCompositeType == ConfigurationDefinition.BatteryStatus.Name)
                {
                    var batMeasurement = _selectedMeasurement as BatteryMeasurement;
                    UpdateBatteryStatus(batMeasurement.BatteryStatus);
                }
            }
        }

        /// <summary>
        /// Returns an open stream already holding seven header lines (six unit fields, then the
        /// Time,Value column line), or null when the dialog is cancelled or gives an empty name.
        /// The default name is the unit name, _Waveform_, and the current time as
        /// month_day_year_hour_minute_second in 24-hour form.
        /// </summary>
        private FileStream OpenDataFile()
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = @"CSV File|*.csv|Text File|*.txt",
                Title = @"Save Waveform Data",
                InitialDirectory = _databaseHistoryFolder,
                FileName = _unitInfo.UnitName+"_Waveform_"+DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss")+".csv"
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != "")
            {
                // The caller owns the returned stream and must close it.
                var stream = saveFileDialog.OpenFile() as FileStream;
                stream.WriteString(@"Unit Name,"+_unitInfo.UnitName+"\n");
                stream.WriteString(@"Unit Serial Number,"+_unitInfo.UnitSerialNumber+"\n");
                stream.WriteString(@"HPIC Serial Number,"+_unitInfo.HpicSerialNumber+"\n");
                stream.WriteString(@"DAQ Serial Number,"+_unitInfo.DaqSerialNumber+"\n");
                stream.WriteString(@"Electrometer Serial Number,"+_unitInfo.ElectrometerSerialNumber+"\n");
                stream.WriteString(@"Firmware Version,"+_unitInfo.FirmwareRevision+"\n");
                stream.WriteString(@"Time,Value"+"\n");
                return stream;
            }
            return null;
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            // Acts only for waveform types; the button is enabled only after a waveform response
            // with records, which also sets _selectedMeasurement.
            if (_selectedCompositeType == ConfigurationDefinition.X1Waveform.Name ||
                _selectedCompositeType == ConfigurationDefinition.X10Waveform.Name)
            {
                var waveform = (_selectedMeasurement as WaveformMeasurement).Waveform;
                var stream = OpenDataFile();
                if (stream == null) return;
                stream.WriteString(waveform.ToStringWithData());
                // Closed here because OpenDataFile hands the open stream to this caller.
                stream.Close();
            }
        }
    }
}
