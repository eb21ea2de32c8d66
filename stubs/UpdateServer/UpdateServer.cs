// Stand-in for the game's update/CDN server: serves the files of a folder (data/UpdateServer, laid out
// as the URL paths) over HTTP on 127.0.0.1; any other path answers 404.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace UpdateServer
{
    /// <summary>
    /// Serves a folder at http://127.0.0.1:port/ until disposed.
    /// </summary>
    public sealed class FileServer : IDisposable
    {
        /// <summary>The port the configs in data/UpdateServer and the package name.</summary>
        public const int DefaultPort = 9101;

        private readonly HttpListener mListener = new HttpListener();
        private readonly string mRoot;

        public FileServer(string root, int port = DefaultPort)
        {
            mRoot = Path.GetFullPath(root);
            mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            mListener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await mListener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                string path = Path.GetFullPath(Path.Combine(mRoot, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
                if (path.StartsWith(mRoot + Path.DirectorySeparatorChar) && File.Exists(path))
                {
                    byte[] body = File.ReadAllBytes(path);
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>Arguments: the folder to serve (default data/UpdateServer) and the port.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : DefaultPort;
            using (new FileServer(args.Length > 0 ? args[0] : "data/UpdateServer", port))
            {
                Console.WriteLine("Update server on http://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
