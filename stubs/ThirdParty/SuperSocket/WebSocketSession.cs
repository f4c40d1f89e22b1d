// Stand-in for SuperSocket.WebSocket's WebSocketSession: the server side of one till's WebSocket connection, accepted over TCP, that sends text frames (RFC 6455) to it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace SuperSocket.WebSocket
{
    public class WebSocketSession
    {
        private readonly NetworkStream _stream;
        private readonly object _sendLock = new object();

        // Takes a client that the host accepted and answers its opening handshake.
        public WebSocketSession(TcpClient client)
        {
            _stream = client.GetStream();
            RemoteEndPoint = (IPEndPoint)client.Client.RemoteEndPoint;
            var request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                int b = _stream.ReadByte();
                if (b < 0) throw new IOException("The connection closed during the handshake.");
                request.Append((char)b);
            }
            // Only the Sec-WebSocket-Key header is read; the requested Sec-WebSocket-Version is
            // not checked, unlike SuperSocket's server, which refuses versions it does not
            // support. This stub also only sends frames and never reads the till's messages, which
            // SuperSocket raises as received messages.
            Match key = Regex.Match(request.ToString(), @"Sec-WebSocket-Key:\s*(\S+)", RegexOptions.IgnoreCase);
            if (!key.Success) throw new InvalidDataException("Not a WebSocket handshake.");
            string accept;
            using (SHA1 sha1 = SHA1.Create())
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key.Groups[1].Value + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            _stream.Write(response, 0, response.Length);
        }

        public IPEndPoint RemoteEndPoint { get; }

        public void Send(string message)
        {
            byte[] payload = Encoding.UTF8.GetBytes(message ?? "");
            byte[] header;
            if (payload.Length < 126)
                header = new byte[] { 0x81, (byte)payload.Length };
            else if (payload.Length <= ushort.MaxValue)
                header = new byte[] { 0x81, 126, (byte)(payload.Length >> 8), (byte)payload.Length };
            else
            {
                header = new byte[10];
                header[0] = 0x81;
                header[1] = 127;
                for (int i = 0; i < 8; i++) header[9 - i] = (byte)((long)payload.Length >> (8 * i));
            }
            lock (_sendLock)
            {
                _stream.Write(header, 0, header.Length);
                _stream.Write(payload, 0, payload.Length);
                _stream.Flush();
            }
        }
    }
}
