/*
 * Plots an electrometer waveform's voltage against time, derives a current trace from the voltage
 * slope, and shows slope statistics and a computed current for the span between two cursors. A
 * caller sets Waveform, then calls UpdateWaveform to compute current, place the cursors and add
 * one slope sample, then PlotWaveform to draw. Slope statistics accumulate across updates until
 * ClearStatistics. When LogEnable is set, updated waveforms are collected for WriteWaveform to
 * serialize. Range is static, so every instance uses the same capacitance choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CommonLibrary;
using Model;
using Model.Configurations;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;
using NationalInstruments.UI;

namespace UserControls
{
    public partial class UserControlWaveform : UserControl
    {
        /// <summary>
        /// Used both in the output file name and as the clipboard header line.
        /// </summary>
        private readonly string _waveformName;

        public ElectrometerWaveform Waveform { get; set; }
        /// <summary>
        /// Holds the most recent slope, taken from Waveform.Slope rather than from the cursor
        /// positions.
        /// </summary>
        public double _dVdT;
        private double _dVdTAvg;
        private double _dVdTStdDev;
        /// <summary>
        /// Running sum of slopes and of their squares; together with the count they give the mean
        /// and standard deviation without storing each sample.
        /// </summary>
        private double _dVdTSum;
        private double _dVdTSum2;
        private double _dVdTCount;
        public string RangeMode { get; set; }
        /// <summary>
        /// Static, so it is shared by all instances; RangeLow selects the low-range capacitance and
        /// any other value selects the high-range one.
        /// </summary>
        public static AcquisitionRangeState Range;
        /// <summary>
        /// Reference current for the percent error; a value of zero gives an infinite or NaN error,
        /// which leaves the error box blank.
        /// </summary>
        public double m_CurrentOutputCurrent;

        /// <summary>
        /// When true, UpdateWaveform appends the current Waveform object to _waveformList; nothing
        /// in this class removes entries.
        /// </summary>
        public bool LogEnable;
        private readonly List<ElectrometerWaveform> _waveformList = new List<ElectrometerWaveform>();

        /// <summary>
        /// Gain only changes the amps label; any other state keeps the designer text.
        /// </summary>
        public UserControlWaveform(string waveformName, EventStates gain)
        {
            InitializeComponent();
            _waveformName = waveformName;
            if (gain == EventStates.AcquisitionEventSkipGain)
                toolStripLabelAmps.Text = "X1(Amps)";
            else if (gain == EventStates.AcquisitionEventSendGain)
                toolStripLabelAmps.Text = "X10(Amps)";

            // Both handlers recompute only when the cursor is released, not while it is dragged.
            xyCursorStart.AfterMove += new AfterMoveXYCursorEventHandler(xyCursorStart_AfterMove);
            xyCursorEnd.AfterMove += new AfterMoveXYCursorEventHandler(xyCursorEnd_AfterMove);

            // Replaces the designer's y axes with scaled ones, so it must run after
            // InitializeComponent.
            SetupScalingAxis();
        }

        /// <summary>
        /// Clears the graph's y axes and attaches new scaled axes: the current axis is built with
        /// factor 1e-12 and autoscaled to its plot, and the voltage axis is fixed at 0 to 4.
        /// </summary>
        private void SetupScalingAxis()
        {
            ScalarMeasurementConfiguration smcCurrent = new ScalarMeasurementConfiguration(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, FormatType.Scientific);
            ScalarMeasurementConfiguration smcVoltage = new ScalarMeasurementConfiguration(ConfigurationDefinition.BatteryVoltage, UnitCategory.ElectricPotential, FormatType.Fixed, "0.0");

            // clear abd setup y-axis
            scatterGraph.YAxes.Clear();
            scatterPlotCurrent.YAxis = YAxisScaled.CreateScaledYAxis(scatterGraph, smcCurrent, 1e-12, SystemColors.ControlText);
            ((YAxisScaled)scatterPlotCurrent.YAxis).Scale(scatterPlotCurrent);

            scatterPlotVoltage.YAxis = YAxisScaled.CreateScaledYAxis(scatterGraph, smcVoltage, SystemColors.ControlText);
            ((YAxisScaled)scatterPlotVoltage.YAxis).ManualScale(0, 4);
        }

        /// <summary>
        /// Resets the accumulated slope statistics; the dV, dT, current and error boxes keep their
        /// last text.
        /// </summary>
        public void ClearStatistics()
        {
            _dVdTAvg = 0.0;
            _dVdTSum = 0.0;
            _dVdTSum2 = 0.0;
            _dVdTCount = 0.0;
            toolStripTextBoxdVdTAvg.Text = "";
            toolStripTextBoxdVdTStdDev.Text = "";
        }

        /// <summary>
        /// Waveform must be set. An empty waveform hides both cursors; only SetCursors makes them
        /// visible again.
        /// </summary>
        public void UpdateWaveform()
        {
            if (Waveform.Count > 0)
            {
                ComputeCurrent();

                xyCursorStart.XPosition = Waveform.IntegrationStartTime;
                xyCursorEnd.XPosition = Waveform.IntegrationEndTime;
                ComputeAverageCurrentBetweenCursors();
            }
            else
            {
                xyCursorStart.Visible = false;
                xyCursorEnd.Visible = false;
            }

            if (LogEnable)
            {
                _waveformList.Add(Waveform);
            }
        }

        public void SetCursors(bool visible)
        {
            xyCursorStart.Visible = visible;
            xyCursorEnd.Visible = visible;

            xyCursorStart.XPosition = Waveform.IntegrationStartTime;
            xyCursorEnd.XPosition = Waveform.IntegrationEndTime;
        }

        /// <summary>
        /// Differentiates voltage to current point by point. Example: voltages 1.00 and 1.02 at
        /// times 0.10 and 0.11 give dV 0.02, dT 0.01, dV/dT 2, and current 2 times the capacitance;
        /// with send gain, dV is first divided by X10Gain. A point is kept only when it and its
        /// predecessor both exceed 0.2; otherwise it becomes NaN.
        /// </summary>
        private void ComputeCurrent()
        {
            if (Waveform.Count == 0)
            {
                return;
            }

            // MaxCurrent actually tracks the most negative current, so it starts at
            // double.MaxValue and moves down.
            Waveform.MaxCurrent = double.MaxValue;

            // initial conditions
            Waveform.CurrentData[0] = 0;

            double capacitance = Range == AcquisitionRangeState.RangeLow ? ElectrometerState.LowRangeCapacitance : ElectrometerState.HighRangeCapacitance;

            for (int i = 1; i < Waveform.Count; i++)
            {
                // if voltage is too low, throw out point
                if (Waveform.VoltageData[i] > 0.2 && Waveform.VoltageData[i - 1] > 0.2)
                {
                    // delta voltage
                    double dV = Waveform.VoltageData[i] - Waveform.VoltageData[i - 1];

                    // rescale voltage back to x1
                    if (Waveform.Gain == EventStates.AcquisitionEventSendGain)
                        dV /= ElectrometerState.Configuration.X10Gain;

                    // delta time
                    double dT = Waveform.SampleTime[i] - Waveform.SampleTime[i - 1];

                    // derivative dV/dT
                    double dVdT = dV / dT;

                    // current = dVdT * capacitance

                    Waveform.CurrentData[i] = dVdT * capacitance;

                    // save maximum non linear part of current for post analysis
                    if (Waveform.CurrentData[i] < Waveform.MaxCurrent)
                    {
                        Waveform.MaxCurrent = Waveform.CurrentData[i];
                    }
                }
                else
                {
                    Waveform.CurrentData[i] = double.NaN;
                }
            }

            // No point passed the voltage test, so -20 is used, which makes PlotWaveform choose
            // the default -20 axis bound.
            if (Waveform.MaxCurrent == double.MaxValue)
            {
                Waveform.MaxCurrent = -20.0;
            }
        }

        /// <summary>
        /// An empty waveform clears both plots and returns before any text box is updated. Leakage
        /// is shown times 1e15 and capacitance times 1e12.
        /// </summary>
        public void PlotWaveform(double maxTimeScale)
        {
            if (Waveform.Count == 0)
            {
                scatterPlotVoltage.ClearData();
                scatterPlotCurrent.ClearData();

                return;
            }

            toolStripTextBoxPointCount.Text = Waveform.IntegratorPointCount.ToString();
            toolStripTextBoxLeakage.Text = (Waveform.Leakage*1E15).ToString("0.00");
            toolStripTextBoxCapacitance.Text = (Waveform.Capacitance*1E12).ToString("0.00");
            toolStripTextBoxAveSlopes.Text = Waveform.NumberOfAveragedSlopes.ToString("0");

            xAxisTime.Range = new Range(0.0, maxTimeScale);

            if ((Waveform.SampleTime != null) && (Waveform.VoltageData != null))
            {
                // Voltage is plotted only when the time and voltage arrays have the same length;
                // otherwise the mismatch is just logged.
                if (Waveform.SampleTime.Length != Waveform.VoltageData.Length)
                {
                    SentryDebug.WriteLine("Time len=" + Waveform.SampleTime.Length + " Voltage=" + Waveform.VoltageData.Length);
                }
                else
                {
                    SentryDebug.WriteLine("PlotWaveform gain=" + Waveform.Gain + " " + Waveform.SampleTime.Length);
                    scatterPlotVoltage.ClearData();
                    scatterPlotVoltage.PlotXY(Waveform.SampleTime, Waveform.VoltageData);
                }
            }

            // In "Zero" mode the current trace is not plotted; the voltage axis is centred on the
            // rounded average with a 10 mV span, c-0.005 to c+0.005.
            if (RangeMode == "Zero")
            {
                toolStripTextBoxVStdDev.Text = (Waveform.VStdDev * 1E3).ToString("0.000");
                double rangedVoltage = Waveform.VAverage.Round(0.001);
                yAxisVoltage.Range = new Range(rangedVoltage - 5E-3, rangedVoltage + 5E-3);
            }
            else
            {
                // Lower current bound: MaxCurrent -10 gives -20, -30 gives -50, and anything at or
                // below -50 uses the negated RoundToDecade of its magnitude; the upper bound stays
                // 20.
                double minScale;
                if (Waveform.MaxCurrent > -20.0) minScale = -20.0;
                else if (Waveform.MaxCurrent > -50.0) minScale = -50.0;
                else minScale = -Math.Abs(Waveform.MaxCurrent).RoundToDecade();
                yAxisCurrent.Range = new Range(minScale, 20);
                scatterPlotCurrent.PlotXY(Waveform.SampleTime, Waveform.CurrentData);
                ((YAxisScaled)scatterPlotCurrent.YAxis).Scale(scatterPlotCurrent);
            }
        }

        private void xyCursorStart_AfterMove(object sender, AfterMoveXYCursorEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Release)
            {
                ComputeAverageCurrentBetweenCursors();
            }
        }

        private void xyCursorEnd_AfterMove(object sender, AfterMoveXYCursorEventArgs e)
        {
            if (e.Action == NationalInstruments.UI.Action.Release)
            {
                ComputeAverageCurrentBetweenCursors();
            }
        }

        /// <summary>
        /// dV and dT are taken later minus earlier so dT is positive; cursors at the same X skip
        /// everything, including the statistics.
        /// </summary>
        private void ComputeAverageCurrentBetweenCursors()
        {
            double dV;
            double dT;

            // Later minus earlier, whichever cursor is on the left.
            if (xyCursorStart.XPosition < xyCursorEnd.XPosition)
            {
                dV = xyCursorEnd.YPosition - xyCursorStart.YPosition;
                dT = xyCursorEnd.XPosition - xyCursorStart.XPosition;
            }
            else
            {
                dV = xyCursorStart.YPosition - xyCursorEnd.YPosition;
                dT = xyCursorStart.XPosition - xyCursorEnd.XPosition;
            }

            if (dT != 0)
            {
                // The reported slope comes from Waveform.Slope; the cursor dV and dT are only
                // displayed.
                _dVdT = Waveform.Slope;
                toolStripTextBoxdV.Text = dV.ToString("0.000");
                toolStripTextBoxdT.Text = dT.ToString("0.000");
                toolStripTextBoxdVdT.Text = _dVdT.ToString("0.000");

                _dVdTCount++;
                _dVdTSum = _dVdTSum + _dVdT;
                _dVdTSum2 = _dVdTSum2 + (_dVdT * _dVdT);

                _dVdTAvg = _dVdTSum / _dVdTCount;
                // Population standard deviation as sqrt(mean of squares - mean squared). Example:
                // slopes 1 and 3 give sum 4, sum of squares 10, mean 2, SD sqrt(5-4)=1, shown as
                // 50.0 percent.
                _dVdTStdDev = Math.Sqrt((_dVdTSum2 / _dVdTCount) - (_dVdTAvg * _dVdTAvg));

                toolStripTextBoxdVdTAvg.Text = _dVdTAvg.ToString("0.000");

                double dVdTPercent = Math.Abs(100.0 * _dVdTStdDev / _dVdTAvg);
                toolStripTextBoxdVdTStdDev.Text = dVdTPercent.ToString("0.0");

                double cap = Range == AcquisitionRangeState.RangeLow ? ElectrometerState.LowRangeCapacitance : ElectrometerState.HighRangeCapacitance;
                // Current is the averaged slope times the range's capacitance, shown in scientific
                // notation.
                double computedcurrent = _dVdTAvg * cap; // compute current
                toolStripTextBoxCurrent.Text = computedcurrent.ToString("0.000e00");
                double error = 100 * (m_CurrentOutputCurrent - computedcurrent) / m_CurrentOutputCurrent; // percent error
                if (double.IsInfinity(error) || double.IsNaN(error))
                {
                    toolStripTextBoxError.Text = "";
                }
                else
                {
                    toolStripTextBoxError.Text = error.ToString("0.00");
                }
            }
        }

        /// <summary>
        /// Serializes every logged waveform to an XML file named from the waveform name and a
        /// timestamp; if the fixed folder is missing, the file goes to a path relative to the
        /// working directory. Any exception is swallowed, and the list is not cleared after
        /// writing.
        /// </summary>
        public void WriteWaveform()
        {
            try
            {
                String folder = "D:\\VSProjects\\GammaSentinel\\DataFolder\\";
                if (!Directory.Exists(folder)) {
                    folder = "";
                }

                String date = DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss");
                String fileName = "Electrometer" + _waveformName + "s_" + date + ".xml";

                StreamWriter sw = new StreamWriter(folder + fileName);
                sw.Write(Serializers.Serializer<List<ElectrometerWaveform>>(_waveformList));
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds tab-separated text: strGain, a column header, then one row per point with time
        /// and voltage to four decimals and current in scientific form; NaN currents print as NaN.
        /// </summary>
        public void CopyDataToClipboard(String strGain)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.AppendFormat(strGain + "\n");
            buffer.AppendFormat("Time\tVoltage\tCurrent\n");
            for (int i = 0; i < Waveform.Count; i++)
            {
                buffer.AppendFormat("{0:0.0000}\t{1:0.0000}\t{2:0.0000e00}\n", Waveform.SampleTime[i], Waveform.VoltageData[i], Waveform.CurrentData[i]);
            }
            Clipboard.SetText(buffer.ToString(), TextDataFormat.UnicodeText);
        }

        /// <summary>
        /// Uses the waveform name as the header line.
        /// </summary>
        private void copyToolStripMenuItemCopyX1_Click(object sender, EventArgs e)
        {
            CopyDataToClipboard(_waveformName);
        }

        /// <summary>
        /// Opens a modal dialog that edits the scaled voltage axis created in SetupScalingAxis.
        /// </summary>
        private void toolStripButtonYAxisX10_Click(object sender, EventArgs e)
        {
            FormYAxisRange yAxisRange = new FormYAxisRange((YAxisScaled)scatterPlotVoltage.YAxis);
            yAxisRange.ShowDialog();
        }
    }
}
