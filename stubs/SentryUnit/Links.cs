// Stand-in for the unit's firmware. This file: its links to the program. A TCP server on 127.0.0.1,
// UDP discovery on 127.0.0.1, and an optional serial line (the unit's end of a pseudo-terminal pair,
// opened as a plain file). Every link carries messages framed as 0xF0, a 4-byte little-endian
// length and the UTF-8 XML of one Model.Commands.CommandMessage.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CommonLibrary;
using Model.Commands;
using Model.DataService;

namespace SentryUnit
{
    /// <summary>
    /// The framing of Model.DataService.MessageFraming. Reading is more forgiving than
    /// MessageFraming.Read: a frame whose length cannot be right is skipped, and so is one whose
    /// XML does not parse, so stale bytes on a serial line do not end the link.
    /// </summary>
    public static class Wire
    {
        private const int MaximumLength = 1024 * 1024;

        public static byte[] Frame(CommandMessage message)
        {
            return MessageFraming.Frame(message);
        }

        public static CommandMessage Parse(byte[] payload)
        {
            return Serializers.Deserialize<CommandMessage>(Encoding.UTF8.GetString(payload));
        }

        /// <summary>
        /// The next frame's payload, skipping bytes before a start byte and frames whose length
        /// cannot be right; null at the end of the stream.
        /// </summary>
        public static byte[] ReadPayload(Stream stream)
        {
            while (true)
            {
                int b;
                do
                {
                    b = stream.ReadByte();
                    if (b < 0)
                    {
                        return null;
                    }
                } while (b != MessageFraming.StartByte);
                byte[] length = ReadBytes(stream, 4);
                if (length == null)
                {
                    return null;
                }
                int count = BitConverter.ToInt32(length, 0);
                if (count > 0 && count <= MaximumLength)
                {
                    return ReadBytes(stream, count);
                }
            }
        }

        private static byte[] ReadBytes(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    return null;
                }
                offset += read;
            }
            return buffer;
        }
    }

    /// <summary>
    /// One link to the program: a reader that hands each request to the handler, and a writer
    /// thread with its own queue, so a link nobody reads cannot hold up the others.
    /// </summary>
    public class Link
    {
        private static readonly byte[] CloseMarker = new byte[0];
        private readonly BlockingCollection<byte[]> _queue = new BlockingCollection<byte[]>(1000);
        private readonly Stream _input;
        private readonly Stream _output;
        private readonly bool _serial;
        private bool _dropping;

        public Link(string name, Stream input, Stream output, bool serial)
        {
            Name = name;
            _input = input;
            _output = output;
            _serial = serial;
            new Thread(WriteFrames) { IsBackground = true, Name = "Writer " + name }.Start();
        }

        public string Name { get; private set; }
        public bool IsSerial { get { return _serial; } }
        public volatile bool NotifyEnabled;

        public void Send(CommandMessage message)
        {
            Send(Wire.Frame(message));
        }

        public void Send(byte[] frame)
        {
            try
            {
                if (!_queue.TryAdd(frame) && !_dropping)
                {
                    _dropping = true;
                    UnitLog.WriteLine(Name + ": nobody reads this link, messages dropped");
                }
            }
            catch (InvalidOperationException)
            {
                // The link has closed.
            }
        }

        /// <summary>
        /// Closes the link once what was queued before has been written (a serial line stays
        /// open: only its notifications stop).
        /// </summary>
        public void CloseAfterSending()
        {
            NotifyEnabled = false;
            if (!_serial)
            {
                Send(CloseMarker);
            }
        }

        /// <summary>
        /// Reads requests until the link ends, handing each to the handler.
        /// </summary>
        public void Run(Action<Link, CommandMessage> handle)
        {
            try
            {
                byte[] payload;
                while ((payload = Wire.ReadPayload(_input)) != null)
                {
                    CommandMessage request;
                    try
                    {
                        request = Wire.Parse(payload);
                    }
                    catch (InvalidOperationException e)
                    {
                        UnitLog.WriteLine(Name + ": unreadable message skipped: " + (e.InnerException ?? e).Message);
                        continue;
                    }
                    handle(this, request);
                }
            }
            catch (Exception e)
            {
                UnitLog.WriteLine(Name + ": read ended: " + e.Message);
            }
            Close();
        }

        private void WriteFrames()
        {
            try
            {
                foreach (byte[] frame in _queue.GetConsumingEnumerable())
                {
                    if (ReferenceEquals(frame, CloseMarker))
                    {
                        break;
                    }
                    _output.Write(frame, 0, frame.Length);
                    _output.Flush();
                    _dropping = false;
                }
            }
            catch (Exception e)
            {
                UnitLog.WriteLine(Name + ": write failed: " + e.Message);
            }
            Close();
        }

        private void Close()
        {
            NotifyEnabled = false;
            _queue.CompleteAdding();
            try
            {
                _input.Dispose();
                _output.Dispose();
            }
            catch (Exception)
            {
                // Already closed by the other thread.
            }
        }
    }

    /// <summary>
    /// Accepts the program's links and answers discovery.
    /// </summary>
    public class LinkServer
    {
        private readonly List<Link> _links = new List<Link>();
        private readonly UnitState _state;
        private readonly RequestHandler _handler;

        public LinkServer(UnitState state, RequestHandler handler)
        {
            _state = state;
            _handler = handler;
        }

        public int TcpPort { get; private set; }
        public int DiscoveryPort { get; private set; }

        /// <summary>
        /// The links that asked for notifications.
        /// </summary>
        public List<Link> Listeners
        {
            get
            {
                lock (_links)
                {
                    return _links.Where(l => l.NotifyEnabled).ToList();
                }
            }
        }

        public List<Link> All
        {
            get
            {
                lock (_links)
                {
                    return _links.ToList();
                }
            }
        }

        public void StartTcp(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            TcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            Background("TCP accept", () =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    NetworkStream stream = client.GetStream();
                    string name = "TCP " + client.Client.RemoteEndPoint;
                    Background(name, () => Serve(new Link(name, stream, stream, false)));
                }
            });
        }

        public void StartDiscovery(int port)
        {
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            DiscoveryPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            Background("UDP discovery", () =>
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] datagram = udp.Receive(ref from);
                    try
                    {
                        byte[] payload = Wire.ReadPayload(new MemoryStream(datagram));
                        if (payload != null && Wire.Parse(payload).Command == "Discovery")
                        {
                            byte[] answer = Wire.Frame(DiscoveryMessage());
                            udp.Send(answer, answer.Length, from);
                            UnitLog.WriteLine("Discovery answered to " + from);
                        }
                    }
                    catch (Exception e)
                    {
                        UnitLog.WriteLine("Discovery datagram from " + from + " skipped: " + e.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Serves the unit's end of a serial line, opening it again if it goes away.
        /// </summary>
        public void StartSerial(string path)
        {
            Background("Serial " + path, () =>
            {
                string lastError = null;
                while (true)
                {
                    try
                    {
                        var input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
                        var output = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                        lastError = null;
                        Serve(new Link("Serial " + path, input, output, true));
                    }
                    catch (Exception e)
                    {
                        // Said once, not every second while the line is away.
                        if (e.Message != lastError)
                        {
                            UnitLog.WriteLine("Serial line " + path + ": " + e.Message + "; trying again every second");
                            lastError = e.Message;
                        }
                    }
                    Thread.Sleep(1000);
                }
            });
        }

        public CommandMessage DiscoveryMessage()
        {
            lock (_state.Lock)
            {
                return new CommandMessage
                {
                    Command = "Discovery",
                    Status = true,
                    Discovery = new DiscoveryResponse
                    {
                        HostName = _state.Unit.UnitName,
                        Version = _state.Unit.FirmwareRevision,
                        UnitSerialNumber = _state.Unit.UnitSerialNumber,
                        IPAddress = IPAddress.Loopback.ToString(),
                        IPPortNumber = TcpPort
                    }
                };
            }
        }

        private void Serve(Link link)
        {
            lock (_links)
            {
                _links.Add(link);
            }
            UnitLog.WriteLine(link.Name + ": link open");
            link.Run(_handler.Handle);
            lock (_links)
            {
                _links.Remove(link);
            }
            UnitLog.WriteLine(link.Name + ": link closed");
        }

        private static void Background(string name, ThreadStart body)
        {
            new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    UnitLog.WriteLine(name + " stopped: " + e.Message);
                }
            }) { IsBackground = true, Name = name }.Start();
        }
    }
}
