/*
 * A Windows Forms control that shows one performance histogram at a time, chosen by name from a
 * drop-down menu. The menu items, the timer and a control-selected message all send requests
 * through the data service's GetPerformanceMeasurement for the name held in
 * _histogramNameSelected. Replies come back separately as mvvmPerformanceMeasurementResponse
 * messages; the handler moves to the UI thread and draws only replies whose name matches the
 * current selection. Clear and Clear All ask the service to reset one or all measurements.
 */
using System;
using System.Windows.Forms;
using Model;
using Model.DataService;
using Model.Measurements;
using Model.Configurations;
using GalaSoft.MvvmLight.Messaging;
using Model.MvvmMessages;
using CommonLibrary;

namespace UserControls
{
    public partial class UserControlPerformanceMonitor : UserControl
    {
        private readonly SentryDataService _dataService;
        /// <summary>
        /// Name used by every request and the only reply name that gets drawn; it starts as the
        /// first entry added to the menu.
        /// </summary>
        private string _histogramNameSelected;
        private PerformanceHistogram _histogram;
        /// <summary>
        /// Set by an Update click and reset to false when any reply arrives, so a second Update
        /// click before a reply sends nothing and only clears the flag.
        /// </summary>
        private bool _expectingResponse;
        /// <summary>
        /// Set as the constructor's last step; the selection click handlers do nothing until then.
        /// </summary>
        private readonly bool _formLoaded;

        public UserControlPerformanceMonitor(SentryDataService dataService)
        {
            InitializeComponent();
            this._dataService = dataService;
            // Each call adds one drop-down entry under Histogram Name, in the order of these
            // calls, all sharing one click handler.
            AddHistogramMenuItem(ConfigurationDefinition.ElectrometerUpdateInterval.Name);
            AddHistogramMenuItem(ConfigurationDefinition.NotifyThreadExecutionTime.Name);
            AddHistogramMenuItem(ConfigurationDefinition.IntegrationTime.Name);
            AddHistogramMenuItem(ConfigurationDefinition.AcquisitionThreadTickInterval.Name);
            AddHistogramMenuItem(ConfigurationDefinition.AcquisitionThreadExecutionTime.Name);
            AddHistogramMenuItem(ConfigurationDefinition.DataLogInsertQueueCount.Name);
            AddHistogramMenuItem(ConfigurationDefinition.LEDThreadExecutionTime.Name);
            AddHistogramMenuItem(ConfigurationDefinition.PingReturnTime.Name);
            AddHistogramMenuItem(ConfigurationDefinition.DeleteRecordsTime.Name);
            _histogramNameSelected = ConfigurationDefinition.ElectrometerUpdateInterval.Name;


            // Replies for every measurement name arrive here; filtering by the selected name
            // happens in the handler.
            Messenger.Default.Register<mvvmPerformanceMeasurementResponse>(this, (meas) => HandlePerformanceMeasurementUpdate(meas));
            // Switching to the view named "Performance Histogram" triggers a fresh request for the
            // current selection.
            Messenger.Default.Register<mvvmUserControlSelected>(this, (msg) => UserControlSelected(msg));
            _formLoaded = true;
        }

        private void AddHistogramMenuItem(string name)
        {
            var newItem = histogramNameToolStripMenuItem.DropDownItems.Add(name);
            newItem.Click += new EventHandler(histogramMenuItem_Click);
        }

        private void histogramMenuItem_Click(object sender, EventArgs e)
        {
            if (_formLoaded)
            {
                // The clicked entry's text is the measurement name itself.
                _histogramNameSelected = (sender as ToolStripItem).Text;
                this._dataService.GetPerformanceMeasurement(_histogramNameSelected);
            }
       }

        private void UserControlSelected(mvvmUserControlSelected msg)
        {
            if (msg.UserControlName == "Performance Histogram")
                _dataService.GetPerformanceMeasurement(_histogramNameSelected);
        }

        private void HandlePerformanceMeasurementUpdate(mvvmPerformanceMeasurementResponse meas)
        {
            // Messages may arrive on a worker thread; BeginInvoke queues the same call on the UI
            // thread, and the return keeps this thread from touching controls.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<mvvmPerformanceMeasurementResponse>(HandlePerformanceMeasurementUpdate), meas);
                return;
            }

            SentryDebug.WriteLine("HandlePerformanceMeasurementUpdate");
            // Cleared for any reply, even one for a name no longer selected.
            _expectingResponse = false;
            // Replies to an earlier selection are dropped, for example when the user picks a new
            // name before the old reply arrives.
            if (meas.Measurement.Name == _histogramNameSelected)
            {
                _histogram = meas.Measurement.Histogram;
                // Double.MaxValue here and Double.MinValue below mean no value was recorded and
                // show an empty box; otherwise 3.14159 shows as "3.14".
                toolStripTextBoxMin.Text = _histogram.MinUnderrange != Double.MaxValue ? _histogram.MinUnderrange.ToString("0.00") : "";
                toolStripTextBoxMax.Text = _histogram.MaxOverrange != Double.MinValue ? _histogram.MaxOverrange.ToString("0.00") : "";
                toolStripTextBoxUnderRange.Text = _histogram.UnderRangeCount.ToString();
                toolStripTextBoxOverRange.Text = _histogram.OverRangeCount.ToString();
                toolStripTextBoxTotalCounts.Text = _histogram.TotalCounts.ToString();
                scatterGraph.Caption = meas.Measurement.Name;
                // The designer sets this axis to Fixed mode, so its range is taken from MinBin and
                // MaxBin on each update.
                xAxisBins.Range = new NationalInstruments.UI.Range(_histogram.MinBin, _histogram.MaxBin);
                xAxisBins.Caption = meas.Measurement.Histogram.Units.ToString();
                // XArray gives each bin's x position and Bins its count; the designer turns off
                // connecting lines, leaving only points.
                scatterPlotHistogram.PlotXY(_histogram.XArray, _histogram.Bins);
            }
        }

        private void histogramNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_formLoaded)
            {
                _histogramNameSelected = histogramNameToolStripMenuItem.Text;
                SentryDebug.WriteLine("histogramNameToolStripMenuItem");
                this._dataService.GetPerformanceMeasurement(_histogramNameSelected);
            }
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the selected measurement is cleared.
            this._dataService.ClearPerformanceMeasurement(_histogramNameSelected);
        }

        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The literal name "All" is what the service receives for clearing every measurement.
            this._dataService.ClearPerformanceMeasurement("All");
        }

        private void setUpdateIntervalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same menu item toggles: while the timer runs, a click stops it and restores the
            // label.
            if (timer1.Enabled)
            {
                setUpdateIntervalToolStripMenuItem.Text = "Set Update Interval";
                timer1.Enabled = false;
            }
            else
            {
                Int32 updateInterval;
                if (Int32.TryParse(toolStripTextBox1UpdateInterval.Text, out updateInterval))
                {
                    // An interval of 0 or less leaves the timer stopped. Text that does not parse
                    // leaves it unchanged. The menu offers to cancel only while updates run.
                    if (updateInterval <= 0)
                        timer1.Enabled = false;
                    else
                    {
                        // The box holds seconds while Timer.Interval takes milliseconds, so "5"
                        // becomes 5000.
                        timer1.Interval = updateInterval * 1000;
                        timer1.Enabled = true;
                        setUpdateIntervalToolStripMenuItem.Text = "Cancel Updates";
                   }
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The name is read at each tick, so changing the selection redirects the timed updates
            // starting with the next tick.
            this._dataService.GetPerformanceMeasurement(_histogramNameSelected);
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!_expectingResponse)
            {
                _expectingResponse = true;
                SentryDebug.WriteLine("updateToolStripMenuItem");
                this._dataService.GetPerformanceMeasurement(_histogramNameSelected);
            }
            else
                _expectingResponse = false;
        }
    } // end class
}  // end namespace
