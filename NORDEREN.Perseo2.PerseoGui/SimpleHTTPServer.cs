/*
 * Serves files under a root folder over HTTP on a background thread. Start opens an HttpListener
 * for any host on the port and starts Listen only if that succeeds. Listen takes one request at a
 * time and passes it to Process, which writes the file's bytes or a 404 and then closes the
 * response. Stop ends the listener, so the waiting GetContext throws and Listen returns, ending
 * its thread.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using NORDEREN.libUtil;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Serves the files under a folder over HTTP: GET /name returns the file root/name, and a
    /// missing file gives 404.
    /// </summary>
    class SimpleHTTPServer
    {
        private readonly string root;
        private readonly int port;
        private HttpListener listener;
        private Thread thread;

        public SimpleHTTPServer(string root, int port)
        {
            this.root = root;
            this.port = port;
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                // On failure the error is logged and no thread starts. The listener field stays
                // assigned, so Stop can still be called on it.
                Logger.GetInstance().Error(ex.ToString());
                return;
            }
            // A background thread does not keep the process alive at exit.
            thread = new Thread(Listen) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            try
            {
                listener?.Stop();
            }
            catch (ObjectDisposedException) { }
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Stop has ended the listener, and returning here ends
                    // the thread.
                    return;
                }
                Process(context);
            }
        }

        private void Process(HttpListenerContext context)
        {
            // Example: /docs/a%20b.txt gives the name "docs/a b.txt", which is read from under
            // root. A bare "/" gives an empty name, which takes the 404 branch.
            string name = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            string file = Path.Combine(root, name);
            try
            {
                if (name.Length > 0 && File.Exists(file))
                {
                    byte[] data = File.ReadAllBytes(file);
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                }
                context.Response.OutputStream.Close();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Error(ex.ToString());
            }
        }
    }
}
