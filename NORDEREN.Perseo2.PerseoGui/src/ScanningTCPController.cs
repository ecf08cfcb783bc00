/*
 * Keeps a static list of TCP clients accepted on port 55556 and, on demand, sends each client that
 * is still connected a short ASCII message.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace NORDEREN.Perseo2.PerseoGui.src
{
    class ScanningTCPController
    {
        private static TcpListener server;
        private static System.Collections.Generic.List<Socket> listConnectedClients = new System.Collections.Generic.List<Socket>();

        /// <summary>
        /// As an async void method, it runs synchronously until the first await and then accepts
        /// clients forever; nothing is returned that a caller could await or use to observe
        /// failures.
        /// </summary>
        public async static void StartListening()
        {
            server = new TcpListener(IPAddress.Any, 55556);
            server.Start();

            while (true)
            {
                Socket socket = await server.AcceptSocketAsync();
                listConnectedClients.Add(socket);
            }
        }

        public static System.Collections.Generic.List<Socket> getClients()
        {

            // Socket.Connected reflects the last I/O operation, so a dropped peer stays listed
            // until a send to it fails.
            return new System.Collections.Generic.List<Socket>(listConnectedClients.FindAll(s => s.Connected).ToArray());
        }

        public static void SendScanningPush()
        {
            foreach (Socket client in getClients())
            {
                byte[] msg = Encoding.ASCII.GetBytes("hola");
                try
                {
                    // Sends start without a callback, so only errors raised when a send starts are
                    // caught. On such an error, the client is removed and the whole push restarts
                    // over the remaining clients, including those already sent to.
                    client.BeginSend(msg, 0, msg.Length, SocketFlags.None, null, client);
                }
                catch (SocketException)
                {
                    listConnectedClients.Remove(client);
                    SendScanningPush();
                    break;
                }
            }

        }
    }
}
