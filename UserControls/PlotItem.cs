/*
 * Manages one measurement's scatter plot on an NI ScatterGraph, with its own scaled Y axis, its
 * own cursor and an optional CSV log. The constructor takes a colour and a point style from static
 * pools, then adds the axis, cursor and plot to the graph. CloseItem gives these back to the pools
 * and removes them from the graph. OpenFile, WriteDataToFile and CloseFile form the logging cycle,
 * and a log is open whenever Writer is non-null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using CommonLibrary;
using Model;
using Model.Configurations;

namespace UserControls
{
    public class PlotItem
    {
        public ScatterPlot Plot { get; set; }
        public ScalarMeasurementConfiguration MeasConfig { get; set; }
        public StreamWriter Writer { get; set; }
        public string FileName { get; set; }
        public XYCursor Cursor { get; private set; }

        public Color PlotColor { get; private set; }
        /// <summary>
        /// These pools are static, so every PlotItem in the process shares them, whatever graph it
        /// is on. Dequeue throws InvalidOperationException on an empty queue, so at most four items
        /// can exist until one is closed.
        /// </summary>
        private static readonly Queue<Color> CursorColorQueue = new Queue<Color>(4);
        private static readonly Queue<Color> PlotColorQueue = new Queue<Color>(4);

        private static readonly Queue<PointStyle> PlotPointStyleQueue = new Queue<PointStyle>(4);
        public YAxisScaled ScaledYAxis { get; private set; }
        static PlotItem()
        {
            PlotColorQueue.Enqueue(Color.Lime);
            PlotColorQueue.Enqueue(Color.Red);
            PlotColorQueue.Enqueue(Color.SkyBlue);
            PlotColorQueue.Enqueue(Color.DarkGoldenrod);

            CursorColorQueue.Enqueue(Color.Lime);
            CursorColorQueue.Enqueue(Color.Red);
            CursorColorQueue.Enqueue(Color.SkyBlue);
            CursorColorQueue.Enqueue(Color.DarkGoldenrod);

            PlotPointStyleQueue.Enqueue(PointStyle.Cross);
            PlotPointStyleQueue.Enqueue(PointStyle.Plus);
            PlotPointStyleQueue.Enqueue(PointStyle.EmptyCircle);
            PlotPointStyleQueue.Enqueue(PointStyle.EmptyDiamond);
        }
        public PlotItem(ScatterGraph graph, ScalarMeasurementConfiguration measConfig)
        {
            this.MeasConfig = measConfig;
            this.Writer = null;
            PlotColor = PlotColorQueue.Dequeue();
            ScaledYAxis = new YAxisScaled(measConfig, this.PlotColor);
            graph.YAxes.Add(ScaledYAxis);
            // Every item plots against the graph's first X axis, so each PlotXYAppend call moves
            // the X range for all items.
            Plot = new ScatterPlot(graph.XAxes[0], ScaledYAxis);
            Plot.PointStyle = PlotPointStyleQueue.Dequeue();
            Plot.PointColor = this.PlotColor;
            Plot.LineStyle = LineStyle.None;
            Plot.LineColor = this.PlotColor;

            Cursor = new XYCursor(this.Plot);
            Cursor.LabelVisible = true;
            // CloseItem returns PlotColor to both colour pools, and both pools start in the same
            // order, so the cursor colour always equals the plot colour.
            Cursor.Color = CursorColorQueue.Dequeue();
            Cursor.LabelForeColor = this.PlotColor;
            Cursor.LineStyle = LineStyle.Dot;
            graph.Cursors.Add(Cursor);

            graph.Plots.Add(Plot);
        }

        public PlotItem(ScatterGraph graph, ScalarMeasurementConfiguration measConfig, Range yAxisRange):
            this(graph, measConfig)
        {
            // Fixed mode keeps this range instead of letting the axis autoscale.
            Plot.YAxis.Range = yAxisRange;
            Plot.YAxis.Mode = AxisMode.Fixed;
        }

        public bool Logging
        {
            get { return this.Writer != null; }
        }

        public void WriteDataToFile(double data)
        {
            // Does nothing when no log is open; each line holds a general-format local timestamp
            // and the formatted value, matching OpenFile's two-column header.
            if (Writer != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0:G},{1}", DateTime.Now, data.FormatWithFloatingDP());
                Writer.WriteLine(sb.ToString());
            }
        }

        public void PlotXYAppend(double time, double value, TimeSpan xAxixSpan)
        {
            Plot.PlotXYAppend(time, value);

            // The window ends at the newest point: time 120 with a span converting to 60 gives an
            // X range of 60 to 120, so time and span must use the same units.
            double xAxisSpanInSeconds = (double)DataConverter.Convert(xAxixSpan, typeof(double));

            Plot.XAxis.Range = new Range(time - xAxisSpanInSeconds, time);
            ScaledYAxis.Scale(Plot);
        }

        public bool OpenFile(string liveLoggingFolder)
        {
            try
            {
                // Returns false and leaves the open writer alone if a log is already open.
                if (Writer == null)
                {
                    //If specified file location doesn't exist, write file directly to executable location
                    string folder = liveLoggingFolder;
                    if (!Directory.Exists(liveLoggingFolder))
                        folder = "";

                    Writer = new StreamWriter(Path.Combine(folder, FileName));
                    Writer.WriteLine("Time," + this.MeasConfig.Name);
                    return true;
                }
                else
                    return false;
            }
            catch(Exception)
            {
                // Any failure, including a null FileName, ends here and is reported in a message
                // box instead of being thrown.
                MessageBox.Show("Notification: The LiveLoggingFolder property is not set to a valid directory or the user does not have permissions. Go to File->Application Configuration and define a valid LiveLoggingFolder location.");
                return false;
            }
        }

        public void CloseFile()
        {
            if (Writer != null)
            {
                Writer.Close();
                // Clearing Writer lets OpenFile start a new log, and repeated calls do nothing.
                Writer = null;
            }
        }
        
        public void CloseItem(ScatterGraph graph)
        {
            // Returned values go to the back of each queue, so the next new item gets the
            // longest-unused colour and style.
            PlotColorQueue.Enqueue(PlotColor);
            CursorColorQueue.Enqueue(PlotColor);
            PlotPointStyleQueue.Enqueue(Plot.PointStyle);

            graph.YAxes.Remove(ScaledYAxis);
            graph.Plots.Remove(this.Plot);
            graph.Cursors.Remove(Cursor);
            this.CloseFile();
        }
    }
}
