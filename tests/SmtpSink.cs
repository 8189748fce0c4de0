/*
 * Runs a minimal SMTP server on a background thread. The constructor starts listening on a
 * loopback port and starts the thread. Take answers each conversation with fixed replies and
 * records what the client sent. Mails hands out a snapshot of what was recorded. The list is
 * shared between the thread and callers, so both sides lock it. Dispose stops the listener, which
 * makes the blocked accept throw and ends the thread, then waits for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Sitecore.PriveVo.Tests
{
    // Takes the mails sent over SMTP to a port of this machine, one conversation at a time; each mail with its
    // envelope (MAIL FROM, RCPT TO) and its data.
    internal sealed class SmtpSink : IDisposable
    {
        private readonly TcpListener listener;

        /// <summary>
        /// Each entry is a conversation's lines up to the end of its data: the commands, the DATA
        /// line itself and the data lines, without the closing ".".
        /// </summary>
        private readonly List<string> mails = new List<string>();

        private readonly Thread thread;

        /// <summary>
        /// Listens on loopback only; Start throws if the port is already taken.
        /// </summary>
        public SmtpSink(int port)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.listener.Start();
            this.thread = new Thread(this.Take);
            this.thread.Start();
        }

        /// <summary>
        /// The copy is taken under the lock, so callers can enumerate it while the thread adds
        /// mails.
        /// </summary>
        public List<string> Mails
        {
            get
            {
                lock (this.mails)
                    return this.mails.ToList();
            }
        }

        public void Dispose()
        {
            this.listener.Stop();
            // Stop only interrupts the accept, so Join also waits for any open conversation to
            // close.
            this.thread.Join();
        }

        private void Take()
        {
            try
            {
                while (true)
                {
                    // One client at a time: the next accept happens only once this client closes
                    // and ReadLine returns null.
                    using (var client = this.listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        var mail = new StringBuilder();
                        // The client waits for this 220 greeting before sending anything.
                        writer.WriteLine("220 localhost");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            mail.AppendLine(line);
                            if (line == "DATA")
                            {
                                writer.WriteLine("354 go on");
                                // A line holding only "." ends the data, as SMTP marks it; a
                                // closed stream ends it too. Dot-stuffed lines are kept as sent.
                                while ((line = reader.ReadLine()) != "." && line != null)
                                    mail.AppendLine(line);
                                lock (this.mails)
                                    this.mails.Add(mail.ToString());
                            }

                            // After data the line is ".", so end of data gets 250; QUIT gets 221,
                            // but reading goes on until the client closes.
                            writer.WriteLine(line == "QUIT" ? "221 bye" : "250 ok");
                        }
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
