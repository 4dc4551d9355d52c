using System;

namespace Model.Events
{
    /// <summary>
    /// An event's current state, when it changed and the state before.
    /// </summary>
    public class SentinelState
    {
        public SentinelState()
        {
        }

        public SentinelState(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public DateTime Time { get; set; }
        public string CurrentState { get; set; }
        public string PriorState { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// The gain a waveform was acquired with: the X1 waveform skips the gain stage, the X10
    /// waveform goes through it.
    /// </summary>
    public enum EventStates
    {
        AcquisitionEventSkipGain,
        AcquisitionEventSendGain,
        SentryModeAmbient1X,
        X1Waveform = AcquisitionEventSkipGain,
        X10Waveform = AcquisitionEventSendGain
    }
}
