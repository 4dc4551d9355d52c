// Stand-in for the graph library's plots, cursors and collections, which are not available here;
// written from their callers. They keep what they are given and return it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace NationalInstruments.UI
{
    public class GraphCollection<T>
    {
        private readonly List<T> _items = new List<T>();

        public T this[int index]
        {
            get { return _items[index]; }
        }

        public void Add(T item)
        {
            _items.Add(item);
        }

        public void AddRange(T[] items)
        {
            _items.AddRange(items);
        }

        public void Remove(T item)
        {
            _items.Remove(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        internal T[] ToArray()
        {
            return _items.ToArray();
        }
    }

    public class ScatterPlot
    {
        private readonly List<double> _xData = new List<double>();
        private readonly List<double> _yData = new List<double>();

        public ScatterPlot()
        {
            PointColor = Color.White;
            LineColor = Color.White;
            Visible = true;
        }

        public ScatterPlot(XAxis xAxis, YAxis yAxis)
            : this()
        {
            XAxis = xAxis;
            YAxis = yAxis;
        }

        public XAxis XAxis { get; set; }

        public YAxis YAxis { get; set; }

        public Color PointColor { get; set; }

        public PointStyle PointStyle { get; set; }

        public LineStyle LineStyle { get; set; }

        public Color LineColor { get; set; }

        public ColorPrecedence LineColorPrecedence { get; set; }

        public bool ProcessSpecialValues { get; set; }

        public bool Visible { get; set; }

        public void ClearData()
        {
            lock (_xData)
            {
                _xData.Clear();
                _yData.Clear();
            }
        }

        public void PlotXY(double[] xData, double[] yData)
        {
            lock (_xData)
            {
                _xData.Clear();
                _yData.Clear();
                _xData.AddRange(xData);
                _yData.AddRange(yData);
            }
        }

        public void PlotXYAppend(double x, double y)
        {
            lock (_xData)
            {
                _xData.Add(x);
                _yData.Add(y);
            }
        }

        public double[] GetYData()
        {
            lock (_xData)
            {
                return _yData.ToArray();
            }
        }

        internal double[] GetXData()
        {
            lock (_xData)
            {
                return _xData.ToArray();
            }
        }
    }

    public delegate void AfterMoveXYCursorEventHandler(object sender, AfterMoveXYCursorEventArgs e);

    public class AfterMoveXYCursorEventArgs : EventArgs
    {
        public Action Action { get; }
    }

    public class XYCursor : ISupportInitialize
    {
        private double _xPosition;

        public XYCursor()
        {
            Color = Color.White;
            Visible = true;
        }

        public XYCursor(ScatterPlot plot)
            : this()
        {
            Plot = plot;
        }

        // Declared for subscribers; the stand-in never moves a cursor itself.
#pragma warning disable 67
        public event AfterMoveXYCursorEventHandler AfterMove;
#pragma warning restore 67

        public Color Color { get; set; }

        public bool LabelVisible { get; set; }

        public Color LabelForeColor { get; set; }

        public LineStyle LineStyle { get; set; }

        public ScatterPlot Plot { get; set; }

        public float VerticalCrosshairLength { get; set; }

        public bool Visible { get; set; }

        // Setting XPosition moves YPosition to the Plot's Y value at the point nearest in X.
        public double XPosition
        {
            get { return _xPosition; }
            set
            {
                _xPosition = value;
                if (Plot == null)
                {
                    return;
                }
                double[] x = Plot.GetXData();
                double[] y = Plot.GetYData();
                int nearest = -1;
                for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                {
                    if (!double.IsNaN(x[i]) && (nearest < 0 || Math.Abs(x[i] - value) < Math.Abs(x[nearest] - value)))
                    {
                        nearest = i;
                    }
                }
                if (nearest >= 0)
                {
                    YPosition = y[nearest];
                }
            }
        }

        public double YPosition { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
