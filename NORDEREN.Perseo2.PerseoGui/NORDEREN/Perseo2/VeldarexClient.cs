/*
 * Sends ASCII-encoded JSON datagrams over UDP to one endpoint, which is loopback port 55555 unless
 * given. Each message is a single SendTo call on a socket created once per instance.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace NORDEREN.Perseo2
{
    internal class VeldarexClient
    {
        /// <summary>
        /// Doubled braces are literal in string.Format, so scene 2 with button 5 gives {
        /// "scene":"2", "button":"5" }.
        /// </summary>
        const string JSON = "{{ \"scene\":\"{0}\", \"button\":\"{1}\" }}";
        const string JSONCOMMAND = "{{ \"text\":{0}}}";

        private readonly IPEndPoint endpoint;
        Socket client;

        public VeldarexClient() : this("127.0.0.1", 55555)
        {
        }

        public VeldarexClient(string ip, int port)
        {
            this.endpoint = new IPEndPoint(IPAddress.Parse(ip), port);
            this.client = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        }

        public void sendButton(int scene, int button)
        {
            var msg = string.Format(JSON, scene, button);
            byte[] d = Encoding.ASCII.GetBytes(msg);
            client.SendTo(d, this.endpoint);
        }
        public void sendCommand(string txt)
        {
            // JsonConvert.ToString returns the text already quoted and escaped, so the template
            // adds no quotes around it.
            var msg = string.Format(JSONCOMMAND, Newtonsoft.Json.JsonConvert.ToString(txt));
            byte[] d = Encoding.ASCII.GetBytes(msg);
            client.SendTo(d, this.endpoint);
        }

    }
}
