/*
 * Reports usage by requesting a web endpoint whose query string carries this instance's
 * identifiers, version, language, a message type and the message. Save runs SaveThread on a new
 * thread, which returns at once when registrar is false, otherwise encodes the message, fills
 * language from the current culture if empty, and starts an asynchronous GET, logging exceptions
 * thrown while starting it.
 */
using System;
using System.Net;
using System.Threading;
using System.Web;

namespace libbjregistrouso
{
	public class RegistroUso
	{
		public string Id { get; set; } = "";

		public string installationId { get; set; } = "";

		public string CurrentVersion { get; set; } = "";

		private readonly string REGISTROUSO_URL = "http://update.example/registrodeuso.php?";

		public string language = "";

		public bool registrar = true;

		public RegistroUso()
		{
		}

		public RegistroUso(string id, string installationId, string currentVersion)
		{
            Id = id;
            this.installationId = installationId;
            CurrentVersion = currentVersion;
		}

		[STAThread()]
		public static void Main()
		{

		}

		private void SaveThread(string msgtype, string msg)
		{
			if (!registrar)
			{
				return;
			}

			// CRLF pairs become spaces before encoding, so "a\r\nb" is sent as "a+b".
			msg = msg.Replace("\r\n", " ");
			msg = HttpUtility.UrlEncode(msg);

			if (string.IsNullOrEmpty(language))
			{
				language = System.Globalization.CultureInfo.CurrentCulture.Name;
			}

			using (WebClient wc = new WebClient())
			{
				Uri uri = new Uri(REGISTROUSO_URL + getURIAttributes() + "&msgtype=" + msgtype + "&msg=" + msg);
				try
				{
					wc.DownloadStringAsync(uri);
				}
				catch (Exception e)
				{
                    NORDEREN.libUtil.Logger.GetInstance().Error(e.ToString());
				}
			}
		}

		public void Save(string msgtype, string msg)
		{
            Thread t = new Thread(() => this.SaveThread(msgtype, msg));
			t.Start();
		}

		/// <summary>
		/// Returns pairs without a leading "&amp;", so overrides can append further pairs after it.
		/// </summary>
		virtual protected string getURIAttributes()
		{
			return "id=" + Id + "&version=" + CurrentVersion.Trim() + "&language=" + language + "&installationid=" + this.installationId;

		}
	}
}
