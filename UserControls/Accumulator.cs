/*
 * Keeps running totals of the added values (sum, sum of squares and count), so Average and StdDev
 * come from three numbers without storing the values themselves. IntegrationTime reports
 * wall-clock time since construction or the last StartIntegrator, while Clear resets only the
 * totals.
 */
using System;

namespace UserControls
{
    public class Accumulator
    {
        #region Data Members

        double m_Accumulator;
        /// <summary>
        /// Sum of squares, used only by StdDev.
        /// </summary>
        double m_Accumulator2;
        double m_Count;

        DateTime m_AccumulatorStartTime;

        #endregion Data Members

        #region Properties
        public double Average
        {
            get
            {
                // With nothing added this returns 0 instead of dividing 0 by 0, which would give
                // NaN.
                if (m_Count > 0)
                {
                    return m_Accumulator / m_Count;
                }
                return 0;
            }
        }

        public double StdDev
        {
            get
            { 
                // A single value gives 0 rather than a spread.
                if (m_Count > 1)
                {
                    double average = Average;
                    // Population deviation from the running sums: values 2 and 4 give 20/2 - 3*3 =
                    // 1, so 1.
                    return Math.Sqrt((m_Accumulator2 / m_Count) - (average * average));
                }
                return 0;
            }
        }

        public TimeSpan IntegrationTime
        {
            get
            {
                // Reads the clock each time, so the value keeps growing between reads.
                return (DateTime.Now - m_AccumulatorStartTime);
            }
        }
        #endregion //Properties

        #region Accumulator Methods
        public Accumulator() { m_AccumulatorStartTime = DateTime.Now; }

        public void Add(double value)
        {
            m_Accumulator += value;
            m_Accumulator2 += (value * value);
            m_Count++;
        }

        public void StartIntegrator()
        {
            // Resets the totals and the start time together, so the statistics cover exactly the
            // timed span.
            Clear();
            m_AccumulatorStartTime = DateTime.Now;
        }

        /// <summary>
        /// Keeps the start time, so IntegrationTime still counts from construction or the last
        /// StartIntegrator.
        /// </summary>
        public void Clear()
        {
            m_Accumulator = 0;
            m_Accumulator2 = 0;
            m_Count = 0;
        }

        #endregion //Accumulator Methods
    }
}
