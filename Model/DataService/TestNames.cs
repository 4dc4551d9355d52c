/*
 * Gives each unit self-test a string constant whose value is its own name, so code that names a
 * test uses one shared spelling.
 */
namespace Model.DataService
{
    /// <summary>
    /// The self-test names the unit knows.
    /// </summary>
    public static class TestNames
    {
        public const string EthernetEchoTest = "EthernetEchoTest";
        public const string SerialLoopbackTest = "SerialLoopbackTest";
        public const string ElectrometerEepromTest = "ElectrometerEepromTest";
        public const string SDCardTest = "SDCardTest";
        public const string LedTest = "LedTest";
    }
}
