/*
 * Runs an SMTP responder on a background task that serves one connection at a time. It answers
 * each command line and enqueues the recipient and body of every DATA block into Messages, which
 * tests read while the task writes. Dispose stops the listener, which makes the pending accept
 * throw and ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace IP.Tests;

/// <summary>
/// A small SMTP server on 127.0.0.1:25 for the tests: it takes every message it is sent and keeps
/// its recipient and its whole text.
/// </summary>
internal sealed class SmtpListener : IDisposable
{
    private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 25);

    public SmtpListener()
    {
        _listener.Start();
        Task.Run(Serve);
    }

    public ConcurrentQueue<(string To, string Text)> Messages { get; } = new ConcurrentQueue<(string, string)>();

    public void Dispose() => _listener.Stop();

    private async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await _listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                // AutoFlush sends each reply at once, and CRLF ends the lines as SMTP expects.
                var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 localhost");
                // Only the last RCPT TO is kept, and it stays null for a DATA with none.
                string to = null, line;
                while ((line = reader.ReadLine()) != null)
                {
                    var command = line.ToUpperInvariant();
                    if (command.StartsWith("RCPT TO:"))
                        to = line.Substring(8).Trim(' ', '<', '>');
                    if (command == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        var text = new StringBuilder();
                        // The body ends at a line holding only a dot, and the lines before it are
                        // kept as sent.
                        while ((line = reader.ReadLine()) != null && line != ".")
                            text.AppendLine(line);
                        Messages.Enqueue((to, text.ToString()));
                    }
                    if (command == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    // This line is reached for every command but QUIT. After DATA, this 250
                    // acknowledges the message.
                    writer.WriteLine("250 ok");
                }
            }
        }
    }
}
