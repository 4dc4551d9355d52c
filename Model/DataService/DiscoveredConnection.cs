/*
 * Records how to reach one unit and what it reported about itself. The serial constructor stores
 * the port name as both ConnectionName and CommPort. The network constructor chains to it with
 * "address:port" as the name, then clears CommPort and keeps the address and port separately.
 */
namespace Model.DataService
{
    /// <summary>
    /// A unit found by discovery, or named on the command line, and how to reach it.
    /// </summary>
    public class DiscoveredConnection
    {
        public enum ConnectionType
        {
            Serial,
            Socket
        }

        public DiscoveredConnection(ConnectionType type, string commChannelName, string hostName, string version, string unitSerialNumber)
        {
            TypeOfConnection = type;
            ConnectionName = commChannelName;
            CommPort = commChannelName;
            HostName = hostName;
            Version = version;
            UnitSerialNumber = unitSerialNumber;
        }

        public DiscoveredConnection(ConnectionType type, string ipAddress, int port, string hostName, string version, string unitSerialNumber)
            : this(type, ipAddress + ":" + port, hostName, version, unitSerialNumber)
        {
            // The chained constructor set CommPort to the "address:port" text, so it is reset to
            // null here and a network connection carries no port name.
            CommPort = null;
            IpAddress = ipAddress;
            IpPortNumber = port;
        }

        public ConnectionType TypeOfConnection { get; private set; }
        public string ConnectionName { get; private set; }
        public string CommPort { get; private set; }
        public string IpAddress { get; private set; }
        public int IpPortNumber { get; private set; }
        public string HostName { get; private set; }
        public string Version { get; private set; }
        public string UnitSerialNumber { get; private set; }
    }
}
