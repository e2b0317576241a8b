/*
 * Stand-in for the update server, which cannot be had here: an HTTP proxy on 127.0.0.1 that answers
 * every request, whatever host name it carries, with the file of its folder files/ that the path's
 * last part names (the versions file and the setup program), or 404. The program is pointed at it
 * with the http_proxy setting. Start: mono UpdateServer.exe PORT
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UpdateServer
{
    public class Server
    {
        private readonly TcpListener _listener;
        private readonly string _folder;

        public Server(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _folder = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "files");
        }

        public static int Main(string[] args)
        {
            var server = new Server(args.Length > 0 ? int.Parse(args[0]) : 8650);
            server.Start();
            Console.WriteLine("update server stand-in: http_proxy=http://127.0.0.1:" + ((IPEndPoint)server._listener.LocalEndpoint).Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = _listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }

                // "GET http://host/UserFiles/name HTTP/1.1": the file is the path's last part
                string[] parts = requestLine.Split(' ');
                string target = parts.Length > 1 ? parts[1] : "";
                string filename = Path.Combine(_folder, Path.GetFileName(target.Split('?')[0]));
                byte[] body = File.Exists(filename) ? File.ReadAllBytes(filename) : Encoding.ASCII.GetBytes("Not found");
                string status = File.Exists(filename) ? "200 OK" : "404 Not Found";
                byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(header, 0, header.Length);
                stream.Write(body, 0, body.Length);
            }
        }
    }
}
