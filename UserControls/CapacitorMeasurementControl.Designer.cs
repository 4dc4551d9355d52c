namespace UserControls
{
    public enum SweepParameterMode
    {
        None,
        SweepResetHold,
        SweepPostResetDelay,
    }


    enum TestType
    {
        None,
        LinearityTest,
        LeakageTest
    }

    enum TestState
    {
        Idle,
        //runs once then exits loop
        WaitingOnNextIteration,
        //Waiting for licard/eci to become avaliable
        WaitingOnConfig,
        //Waiting for beam to settle before taking measurements
        WaitingToSettle,
        //averging over multiple measurements
        Averaging
    }


    struct TestRecord
    {
        public System.DateTime Time;
        public double DoseRate;
        public double InputCurrent;
        public double MeasuredCurrent;
        public double PercentError;
        public double CapacitorCorrectedCurrent;
        public double LeakageCorrectedCurrent;
        public double ResetTime;
        public double PostReleaseTime;
        public double ElectometerTemperature;
        public double DaqTemperature;
        public string Gain;
        public string Range;

    }
}
