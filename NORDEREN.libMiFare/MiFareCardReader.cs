/*
 * Watches the first PC/SC reader for inserted MIFARE cards. For each card it authenticates block 1
 * with the configured key A, reads 16 bytes from that block, and raises CardRead with the first
 * eight bytes as a ulong. Start creates a card monitor only when the first reader passes the
 * proximity check. A five-second timer keeps polling after that: it retries Start when a reader is
 * present and no monitor exists, and tears the monitor down when no reader is connected. The
 * monitor and its context are shared by the timer thread and the insertion handler, and polling
 * continues until Stop is called.
 */
using PCSC;
using PCSC.Monitoring;
using PCSC.Iso7816;
using System.Timers;
using System;

namespace NORDEREN.libMiFare
{
    /// <summary>
    /// Receives the first eight bytes of the read block as one ulong, in BitConverter's byte order.
    /// </summary>
    public delegate void CardReadEvent(ulong value);

    public class MiFareCardReader
    {
        /// <summary>
        /// High and low bytes of the block address, so every read targets block 0x0001.
        /// </summary>
        private const byte MSB = 0;
        private const byte LSB = 1;
        private const int BYTES_TO_READ = 16;

        /// <summary>
        /// Value that byte 5 of the proximity check reply must hold for a reader to be monitored.
        /// </summary>
        private const int PICC_PARAMS_PROXIMITY = 3;

        /// <summary>
        /// Raised on the monitor's thread; with no subscribers, inserted cards are not read at all.
        /// </summary>
        public event CardReadEvent CardRead;

        /// <param name="key">The cards' key A, as 12 hex digits.</param>
        public MiFareCardReader(string key)
        {
            // ParseKey throws if the string is shorter than 12 characters or not hex, so a bad key
            // fails here rather than on each card.
            this.key = MifareCard.ParseKey(key);
            // The timer is wired here but only runs once Start is called.
            timer.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// Releases the monitor, context and timer if the object is collected without Stop.
        /// </summary>
        ~MiFareCardReader()
        {
            monitor?.Dispose();
            readerContext?.Dispose();
            timer?.Dispose();
        }

        /// <summary>
        /// Opens a fresh context on each read, so it reflects whether a reader is attached right
        /// now; a null from GetReaders counts as not connected.
        /// </summary>
        public static bool Connected
        {
            get
            {
                var readers = GetReaders();
                return !(readers == null || readers.Length == 0);
            }
        }

        /// <summary>
        /// Only the first reader is considered. The timer starts on both paths, so after a false
        /// return polling still runs and a later tick retries.
        /// </summary>
        public bool Start()
        {
            var readers = GetReaders();
            if (readers != null && readers.Length > 0 && CheckProximity(readers[0]))
            {
                CreateMonitor(readers[0]);
                timer.Start();
                return true;
            }

            timer.Start();
            return false;
        }

        public void Stop()
        {
            // Under the tick's lock, so a tick under way cannot start the monitor again.
            lock (timer) timer.Stop();
            DestroyMonitor();
        }

        /// <summary>
        /// Runs every 5000 ms on a pool thread. With a reader present and no monitor, it retries
        /// Start, but only if Stop has not already disabled the timer. With no reader and a live
        /// monitor, it releases the monitor.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Connected)
            {
                if (monitor == null)
                {
                    lock (timer) if (timer.Enabled) Start();
                    return;
                }
            }
            else
            {
                if (monitor != null)
                {
                    DestroyMonitor();
                }
            }            
        }

        private void CreateMonitor(string readerName)
        {
            // Kept in a field because the insertion handler opens its IsoReader on this context,
            // so it must live as long as the monitor.
            readerContext = ContextFactory.Instance.Establish(SCardScope.System);
            monitor = MonitorFactory.Instance.Create(SCardScope.System);

            monitor.CardInserted += Monitor_CardInserted;
            monitor.Start(readerName);
        }

        private void DestroyMonitor()
        {
            // Unsubscribing first keeps a late insertion event from using the context released
            // below. Each step tolerates null, so a second call does nothing.
            if (monitor != null) monitor.CardInserted -= Monitor_CardInserted;

            monitor?.Cancel();
            monitor?.Dispose();
            monitor = null;

            readerContext?.Cancel();
            readerContext?.Dispose();
            readerContext = null;
        }

        private void Monitor_CardInserted(object sender, CardStatusEventArgs e)
        {
            try
            {
                if (CardRead == null) return;

                using (var isoReader = new IsoReader(readerContext, e.ReaderName, SCardShareMode.Shared, SCardProtocol.Any, false))
                {
                    var bytes = ReadUidFromCard(isoReader);
                    // A failed status gives null and an empty body gives an empty array; both skip
                    // the event. A body shorter than eight bytes makes ToUInt64 throw, and the
                    // catch reports it.
                    if (bytes != null && bytes.Length > 0)
                    {
                        CardRead(BitConverter.ToUInt64(bytes, 0));
                    }

                    // Leave disconnects without resetting or ejecting the card.
                    isoReader.Disconnect(SCardReaderDisposition.Leave);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are printed and swallowed, and no CardRead is raised for that card.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Loads the key into slot 0 of the reader's volatile memory, authenticates block 1 with it
        /// as key A, then reads 16 bytes. Authenticate's result is ignored; if it failed, the
        /// read's non-success status yields null.
        /// </summary>
        private byte[] ReadUidFromCard(IsoReader reader)
        {
            var card = new MifareCard(reader);

            card.LoadKey(KeyStructure.VolatileMemory, 0x00, key);
            card.Authenticate(MSB, LSB, KeyType.KeyA, 0x00);

            return card.ReadBinary(MSB, LSB, BYTES_TO_READ);
        }

        /// <summary>
        /// Any failure returns null instead of throwing, so callers test for both null and an empty
        /// array.
        /// </summary>
        public static string[] GetReaders()
        {
            try
            {
                using (var ctx = ContextFactory.Instance.Establish(SCardScope.System))
                {
                    return ctx.GetReaders();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a five-byte control command whose fourth byte is 0xFF when buzzer is true and 0x00
        /// otherwise. Direct mode lets the command reach the reader with no card present.
        /// </summary>
        private void SetBuzzer(string readername, bool buzzer)
        {
            using (var ctx = ContextFactory.Instance.Establish(SCardScope.System))
            {
                var hCard = new CardHandle(ctx);
                hCard.Connect(readername, SCardShareMode.Direct, SCardProtocol.Unset);

                var reader = new CardReader(hCard);
                var buffer = new byte[] { 0xFF, 0x00, 0x52, (byte)(buzzer ? 0xFF : 0x00), 0x00 };

                var receiveBuffer = new byte[0xFF];
                reader.Control(new IntPtr(0x3136B0), buffer, receiveBuffer);

                hCard.Disconnect(SCardReaderDisposition.Leave);
            }
        }

        /// <summary>
        /// A reader whose name lacks the expected model string fails at once without being
        /// contacted. Otherwise a direct control command is sent, and the check passes only when
        /// byte 5 of the reply equals PICC_PARAMS_PROXIMITY.
        /// </summary>
        public bool CheckProximity(string readername)
        {
            if (!readername.Contains("ACR1252"))
            {
                return false;
            }

            using (var ctx = ContextFactory.Instance.Establish(SCardScope.System))
            {
                var hCard = new CardHandle(ctx);
                hCard.Connect(readername, SCardShareMode.Direct, SCardProtocol.Unset);

                var reader = new CardReader(hCard);
                var buffer = new byte[] { 0xE0, 0x00, 0x00, 0x20, 0x00 };

                var receiveBuffer = new byte[0xFF];
                reader.Control(new IntPtr(0x3136B0), buffer, receiveBuffer);

                hCard.Disconnect(SCardReaderDisposition.Leave);
                return receiveBuffer[5] == PICC_PARAMS_PROXIMITY;
            }
        }

        private readonly byte[] key;
        /// <summary>
        /// Polling interval in milliseconds; the timer is also the lock object shared by Stop and
        /// the tick handler.
        /// </summary>
        private readonly System.Timers.Timer timer = new System.Timers.Timer(5000);
        /// <summary>
        /// Set and cleared together with monitor, by CreateMonitor and DestroyMonitor.
        /// </summary>
        private ISCardContext readerContext;
        private ISCardMonitor monitor;
    }
}
