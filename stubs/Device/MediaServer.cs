// Stand-in for the site's media server: serves stubs/Device/site/ on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Stubs.Device
{
    public sealed class MediaServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string root;

        public MediaServer(string root, int port)
        {
            this.root = root;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }

        public string BaseUrl => $"http://127.0.0.1:{Port}";

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var path = Path.GetFullPath(Path.Combine(root, context.Request.Url.AbsolutePath.TrimStart('/')));
                if (path.StartsWith(Path.GetFullPath(root)) && File.Exists(path))
                {
                    var data = File.ReadAllBytes(path);
                    context.Response.ContentLength64 = data.Length;
                    await context.Response.OutputStream.WriteAsync(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
