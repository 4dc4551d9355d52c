namespace Model.Commands
{
    /// <summary>
    /// A unit's answer to discovery. CommChannelName is the serial port it answered on, or its IP
    /// address when it answered over the network.
    /// </summary>
    public class DiscoveryResponse
    {
        public string CommChannelName { get; set; }
        public string HostName { get; set; }
        public string Version { get; set; }
        public string UnitSerialNumber { get; set; }
        public string IPAddress { get; set; }
        public int IPPortNumber { get; set; }
    }
}
