/*
 * Discovers units over UDP. StartDiscoveryThread binds a socket to the data service's local
 * address on a free port, starts a background thread that reads answers, then sends one framed
 * Discovery command. The static _client is shared by the sender and Close, so SendDiscovery needs
 * StartDiscoveryThread to have run first. Each decoded answer is stamped with the address it came
 * from and published through the default Messenger. Close ends the reader by making its blocked
 * Receive fail.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Model.Commands;

namespace Model.DataService
{
    /// <summary>
    /// Finds units on the network: sends a discovery datagram to the address and port of the
    /// program's configuration file (appSettings DiscoveryAddress and DiscoveryPort; a broadcast
    /// by default) and sends each answer as a DiscoveryResponse message.
    /// </summary>
    public static class UdpDiscoveryClient
    {
        private static UdpClient _client;

        private static IPEndPoint Destination
        {
            get
            {
                string address = ConfigurationManager.AppSettings["DiscoveryAddress"] ?? "255.255.255.255";
                string port = ConfigurationManager.AppSettings["DiscoveryPort"] ?? "50001";
                return new IPEndPoint(IPAddress.Parse(address), int.Parse(port));
            }
        }

        public static void StartDiscoveryThread()
        {
            Close();
            // Port 0 lets the system choose a free port, which is where the unit's answers come
            // back; EnableBroadcast is needed to send to the default broadcast address.
            var client = new UdpClient(new IPEndPoint(SentryDataService.LocalIpAddress ?? IPAddress.Any, 0)) { EnableBroadcast = true };
            _client = client;
            // The thread reads the client it captured, not _client, so after a restart each thread
            // reads only its own socket.
            new Thread(() => ReceiveResponses(client)) { IsBackground = true, Name = "UdpDiscovery" }.Start();
            SendDiscovery();
        }

        public static void SendDiscovery()
        {
            try
            {
                byte[] frame = MessageFraming.Frame(new CommandMessage("Discovery"));
                // Before StartDiscoveryThread or after Close, _client is null; that exception is
                // caught and logged, as is one from a malformed address or port setting.
                _client.Send(frame, frame.Length, Destination);
            }
            catch (Exception e)
            {
                SentryDebug.WriteLine("UDP discovery not sent: " + e.Message);
            }
        }

        public static void Close()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }

        private static void ReceiveResponses(UdpClient client)
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] datagram = client.Receive(ref from);
                    CommandMessage message = MessageFraming.Read(new MemoryStream(datagram));
                    if (message != null && message.Discovery != null)
                    {
                        // The sender's address replaces whatever address the answer carried, and
                        // it also becomes the answer's channel name.
                        message.Discovery.IPAddress = from.Address.ToString();
                        message.Discovery.CommChannelName = message.Discovery.IPAddress;
                        Messenger.Default.Send(message.Discovery);
                    }
                }
            }
            catch (Exception e)
            {
                // Close ends the receive with an exception.
                SentryDebug.WriteLine("UDP discovery stopped: " + e.Message);
            }
        }
    }
}
