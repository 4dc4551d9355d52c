/*
 * Holds a multi-valued measurement as XML text. Setting CompositeValue stores the text and calls
 * the virtual Decode, which each subclass overrides to deserialize the text into its typed object.
 * The XmlInclude attributes let the XML serializer write and read the subclasses through this base
 * type.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CommonLibrary;

namespace Model.Measurements
{
    /// <summary>
    /// A measurement made of many values (a waveform, a battery status), kept by the unit as XML
    /// text in CompositeValue; the subclasses decode it.
    /// </summary>
    [XmlInclude(typeof(WaveformMeasurement))]
    [XmlInclude(typeof(BatteryMeasurement))]
    public class CompositeMeasurement
    {
        private string _compositeValue;

        public DateTime Time { get; set; }
        public string Name { get; set; }

        public string CompositeValue
        {
            get { return _compositeValue; }
            set
            {
                _compositeValue = value;
                // Decode runs on every set, including when the XML serializer fills this property,
                // so the typed object always matches the latest text; the base class decodes
                // nothing.
                Decode(value);
            }
        }

        protected virtual void Decode(string compositeValue)
        {
        }
    }

    public class WaveformMeasurement : CompositeMeasurement
    {
        protected override void Decode(string compositeValue)
        {
            Waveform = Serializers.Deserialize<ElectrometerWaveform>(compositeValue);
        }

        /// <summary>
        /// XmlIgnore keeps the decoded object out of the XML, so only CompositeValue is written and
        /// the object is rebuilt from it on read.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ElectrometerWaveform Waveform { get; private set; }
    }

    public class BatteryMeasurement : CompositeMeasurement
    {
        protected override void Decode(string compositeValue)
        {
            BatteryStatus = Serializers.Deserialize<SmartBatteryStatus>(compositeValue);
        }

        [XmlIgnore]
        [Browsable(false)]
        public SmartBatteryStatus BatteryStatus { get; private set; }
    }

    /// <summary>
    /// What the unit's smart battery reports.
    /// </summary>
    public class SmartBatteryStatus
    {
        public double Voltage { get; set; }
        public double Current { get; set; }
        public double Temperature { get; set; }
        public int RelativeStateOfCharge { get; set; }
        public int RemainingCapacity { get; set; }
        public int FullChargeCapacity { get; set; }
        public int CycleCount { get; set; }
    }
}
