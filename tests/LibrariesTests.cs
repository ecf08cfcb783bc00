/*
 * Exercises the support libraries one at a time: the logger's log file, the MiFare card reader and
 * writer, the controller and DMX calls with no device attached, and the usage log's HTTP request.
 * The card tests point the environment variable PCSC_STANDIN_CARD at a per-test file and act on
 * the card by writing a 1 KB image to that file. A card whose key A matches then surfaces through
 * the reader's CardRead event. The usage tests swap WebRequest.DefaultWebProxy for a loopback
 * listener and read the request line it receives. The logger, device and usage tests call
 * Sandbox.Init before touching the libraries.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using libbjregistrouso;
using NORDEREN.libMiFare;
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libbj254;
using NORDEREN.Perseo2.libDMX;
using Xunit;

namespace Perseo.Tests
{
    public class LoggerTests
    {
        public LoggerTests() => Sandbox.Init();

        [Fact]
        public void InfoWritesAVersionedLineIntoTheLogsFolder()
        {
            var logger = Logger.GetInstance();
            logger.AppVersion = "1.7.42";
            // Info is called right after AppVersion is set, so the line can carry that version.
            logger.Info("logger test line");

            string file = Path.Combine(Sandbox.AppData, "Logs", "log.txt");
            // FileShare.ReadWrite lets this read open the file even while another handle still has
            // it open for writing.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // The assertion requires the line to hold the calling class and method joined by
                // ::, then the version in parentheses, then the message.
                Assert.Contains("LoggerTests::InfoWritesAVersionedLineIntoTheLogsFolder (1.7.42) logger test line", reader.ReadToEnd());
            }
        }
    }

    public class MiFareTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own card file, named
        /// with 32 hex digits from the Guid.
        /// </summary>
        private readonly string card = Path.Combine(Sandbox.Root, "card-" + Guid.NewGuid().ToString("N") + ".bin");

        public MiFareTests()
        {
            // Writing an image to this path is how a card is placed; with the variable unset the
            // reader counts as absent, as NoReaderMeansNotConnectedAndNothingWritten checks.
            Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", card);
        }

        public void Dispose()
        {
            // Runs after each test, clearing the variable and removing the card file; File.Delete
            // does not throw when the file is already gone.
            Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", null);
            File.Delete(card);
        }

        /// <summary>A MIFARE Classic 1K image with the given key A in every sector and id in block 1.</summary>
        private static byte[] CardImage(byte key, ulong id)
        {
            // 16 sectors of 4 blocks of 16 bytes make the 1024 bytes of a 1K card.
            var image = new byte[1024];
            for (int sector = 0; sector < 16; sector++)
            {
                // The last block of each sector is its trailer, and key A is that trailer's first
                // 6 bytes: sector 1 gives block 7, bytes 112 to 117. The trailer's other bytes
                // stay zero.
                for (int i = 0; i < 6; i++) image[(sector * 4 + 3) * 16 + i] = key;
            }
            // The id takes the first 8 bytes of block 1, offset 16, in the machine's byte order,
            // which BitConverter.ToUInt64 reads back the same way.
            BitConverter.GetBytes(id).CopyTo(image, 16);
            return image;
        }

        private const string FactoryKey = "FFFFFFFFFFFF";

        private ulong? ReadWithReader(byte[] image, string key = FactoryKey)
        {
            // The card is removed before Start, so it only appears once the handler is attached
            // and the image is written.
            File.Delete(card);
            ulong? read = null;
            var reader = new MiFareCardReader(key);
            reader.CardRead += value => read = value;
            Assert.True(reader.Start());
            File.WriteAllBytes(card, image);
            // Waits up to 2000 ms; its result is not checked, so a card that is never raised
            // leaves read null and the method returns null.
            Sandbox.WaitFor(() => read != null, 2000);
            reader.Stop();
            File.Delete(card);
            return read;
        }

        [Fact]
        public void ReaderRaisesTheIdStoredInBlockOne()
        {
            Assert.True(MiFareCardReader.Connected);
            // The factory key of twelve F digits is six 0xFF bytes, matching CardImage(0xFF, …);
            // likewise 121212121212 matches a card built with 0x12.
            Assert.Equal(123456789UL, ReadWithReader(CardImage(0xFF, 123456789UL)));
            Assert.Equal(42UL, ReadWithReader(CardImage(0x12, 42), "121212121212"));
        }

        [Fact]
        public void WriterStoresTheIdThatTheReaderReadsBack()
        {
            // Round trip: the writer changes only the id bytes in block 1, and the reader, using
            // the same key, must return the new value.
            File.WriteAllBytes(card, CardImage(0xFF, 0));
            Assert.True(new MiFareCardWriter(FactoryKey).Write(987654321UL));
            byte[] image = File.ReadAllBytes(card);
            Assert.Equal(987654321UL, BitConverter.ToUInt64(image, 16));
            Assert.Equal(987654321UL, ReadWithReader(image));
        }

        [Fact]
        public void BlankCardReadsZeroAndWrongCardIsNeitherReadNorWritten()
        {
            // A card with the right key and id 0 is still read, so 0 is a real value here, unlike
            // null.
            Assert.Equal(0UL, ReadWithReader(CardImage(0xFF, 0)));

            // With key A set to 0x12 and the reader on the factory key, nothing is raised within
            // the 2 s wait.
            Assert.Null(ReadWithReader(CardImage(0x12, 55)));
            File.WriteAllBytes(card, CardImage(0x12, 55));
            // The write with the wrong key must fail and leave 55 in place; the same write with
            // the matching key succeeds.
            Assert.False(new MiFareCardWriter(FactoryKey).Write(1));
            Assert.Equal(55UL, BitConverter.ToUInt64(File.ReadAllBytes(card), 16));
            Assert.True(new MiFareCardWriter("121212121212").Write(1));
            Assert.Equal(1UL, BitConverter.ToUInt64(File.ReadAllBytes(card), 16));
        }

        [Fact]
        public void NoReaderMeansNotConnectedAndNothingWritten()
        {
            // Clearing the variable here takes the reader away; Dispose clears it again and
            // deletes a file that was never written.
            Environment.SetEnvironmentVariable("PCSC_STANDIN_CARD", null);
            Assert.False(MiFareCardReader.Connected);
            Assert.False(new MiFareCardReader(FactoryKey).Start());
            Assert.False(new MiFareCardWriter(FactoryKey).Write(1));
        }
    }

    public class NoFtdiDeviceTests
    {
        public NoFtdiDeviceTests() => Sandbox.Init();

        [Fact]
        public void ControllerAndDmxCallsReturnWithoutADevice()
        {
            // Version returns 0 when there is no device, and the other calls must return without
            // throwing.
            Assert.Equal(0, Bj254.Instance.Version());
            Bj254.Instance.Rf(5);
            Bj254.Instance.RfStop();
            Bj254.Instance.IrPlay(new System.Collections.Generic.List<int> { 10, 20, 30 });
            // UserWrite runs on a task given 5 s, so a call that blocks without a device fails the
            // test instead of hanging it.
            Assert.True(System.Threading.Tasks.Task.Run(() => Bj254.Instance.UserWrite(3)).Wait(5000));
            DmxPro.RGB(1, new byte[] { 255, 128, 0 });
            DmxPro.ReOpen();
        }
    }

    public class RegistroUsoTests
    {
        public RegistroUsoTests() => Sandbox.Init();

        /// <summary>Sends the usage log through a local proxy and returns the request line it got, if any.</summary>
        private static string Capture(RegistroUso registro)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the proxy address.
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            var old = WebRequest.DefaultWebProxy;
            // Every WebRequest without a proxy of its own now connects to this listener.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
            try
            {
                // Save runs before the accept is started; the listener is already listening, so an
                // early connection waits in its backlog.
                registro.Save("click", "button 1\r\nscene 2");
                var accept = proxy.AcceptTcpClientAsync();
                // No connection within 2 s yields null, which is what NotOptedInSendsNothing
                // expects.
                if (!accept.Wait(2000)) return null;
                using (var client = accept.Result)
                using (var stream = client.GetStream())
                {
                    // A request sent through an HTTP proxy puts the absolute URL on its first
                    // line, so this one line holds the whole query.
                    string line = new StreamReader(stream).ReadLine();
                    // An empty 200 reply lets the client's request complete before the connection
                    // closes.
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                    return line;
                }
            }
            finally
            {
                // The previous proxy is put back and the listener stopped even when the capture
                // fails.
                WebRequest.DefaultWebProxy = old;
                proxy.Stop();
            }
        }

        [Fact]
        public void OptedInSendsTheQueryWithEveryField()
        {
            // The version's surrounding spaces must be trimmed, and the fields must follow in the
            // asserted order; the line break in the message turns into a + like the spaces: button
            // 1 CR LF scene 2 becomes button+1+scene+2.
            var registro = new RegistroUsoVELDAREX("perseo", "inst-1", " 1.7.5 ", "NOLICENSE", "beta") { language = "es-ES" };
            registro.setCategory("cat2");
            string line = Capture(registro);
            Assert.Equal("GET http://update.example/registrodeuso.php?id=perseo&version=1.7.5&language=es-ES&installationid=inst-1"
                + "&licence=NOLICENSE&channel=beta&category=cat2&msgtype=click&msg=button+1+scene+2 HTTP/1.1", line);
        }

        [Fact]
        public void NotOptedInSendsNothing()
        {
            // With registrar false, Save must open no connection at all.
            Assert.Null(Capture(new RegistroUso("perseo", "inst-1", "1.7.5") { registrar = false }));
        }
    }
}
