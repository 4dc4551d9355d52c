using System;
using System.IO;
using System.Text;
using CommonLibrary;
using Model.Commands;

namespace Model.DataService
{
    /// <summary>
    /// The framing of messages on every link to the unit: 0xF0, the payload length as a 4-byte
    /// little-endian integer, then the payload, the UTF-8 XML of one CommandMessage.
    /// </summary>
    public static class MessageFraming
    {
        public const byte StartByte = 0xF0;

        public static byte[] Frame(CommandMessage message)
        {
            byte[] payload = Encoding.UTF8.GetBytes(Serializers.Serializer(message));
            byte[] frame = new byte[payload.Length + 5];
            frame[0] = StartByte;
            Array.Copy(BitConverter.GetBytes(payload.Length), 0, frame, 1, 4);
            Array.Copy(payload, 0, frame, 5, payload.Length);
            return frame;
        }

        /// <summary>
        /// Reads the next message, skipping bytes before a start byte; null at the end of the
        /// stream.
        /// </summary>
        public static CommandMessage Read(Stream stream)
        {
            int b;
            do
            {
                b = stream.ReadByte();
                if (b < 0)
                {
                    return null;
                }
            } while (b != StartByte);

            byte[] length = ReadBytes(stream, 4);
            byte[] payload = length == null ? null : ReadBytes(stream, BitConverter.ToInt32(length, 0));
            return payload == null ? null : Serializers.Deserialize<CommandMessage>(Encoding.UTF8.GetString(payload));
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
}
