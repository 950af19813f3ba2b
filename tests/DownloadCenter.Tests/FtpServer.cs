/*
 * Runs pyftpdlib as a child process on a free loopback port, serving a fresh temp folder, and
 * waits until it accepts connections. ParseFTPTests shares one instance as an xUnit class fixture,
 * and Dispose kills the process and removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DownloadCenter.Tests
{
    /// <summary>
    /// A real FTP server for the tests: Debian's pyftpdlib on 127.0.0.1, serving a temporary
    /// folder to the user name and password that ParseFTP sends. Stopped when the tests end.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        private readonly Process server;

        public FtpServer()
        {
            Folder = Path.Combine(Path.GetTempPath(), "DownloadCenterFtp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);

            // Binding port 0 lets the system pick a free port, which is read back and then
            // released so the server can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d \"" + Folder + "\" -u \"ftpuser@files.example\" -P \"<FTP_PASSWORD>\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Reading both streams asynchronously keeps the redirected pipes from filling up and
            // stalling the server.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            Url = "ftp://127.0.0.1:" + port + "/";

            // Tries to connect every 100 ms. The exception filter lets the SocketException escape
            // after 100 retries (about ten seconds) or once the process has exited, so a server
            // that fails to start makes the fixture fail instead of waiting forever.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException) when (tries < 100 && !server.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public string Folder { get; }

        public string Url { get; }

        public void Dispose()
        {
            if (!server.HasExited)
            {
                server.Kill();
            }
            // The process is awaited before the folder is deleted, so the server no longer holds
            // it.
            server.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }
}
