/*
 * Writes a ulong to the card in the first reader: it authenticates block 1 with the configured key
 * A, then overwrites that 16-byte block. Failures come back as false rather than as exceptions.
 */
using PCSC;
using PCSC.Iso7816;
using System;

namespace NORDEREN.libMiFare
{
    public class MiFareCardWriter
    {
        private const byte MSB = 0;
        private const byte LSB = 1;

        private readonly byte[] key;

        /// <param name="key">The card's key A, as 12 hex digits.</param>
        public MiFareCardWriter(string key)
        {
            this.key = MifareCard.ParseKey(key);
        }

        /// <summary>
        /// BitConverter gives 8 bytes in machine byte order; for example, 1 on a little-endian host
        /// becomes 01 followed by seven zero bytes.
        /// </summary>
        public bool Write(ulong value) => Write(BitConverter.GetBytes(value));

        private bool Write(byte[] data)
        {
            var readers = MiFareCardReader.GetReaders();
            if (readers == null || readers.Length < 1) return false;

            try
            {
                using (var context = ContextFactory.Instance.Establish(SCardScope.System))
                {
                    using (var isoReader = new IsoReader(context, readers[0], SCardShareMode.Shared, SCardProtocol.Any, false))
                    {
                        var card = new MifareCard(isoReader);
                        card.LoadKey(KeyStructure.VolatileMemory, 0x00, key);
                        card.Authenticate(MSB, LSB, KeyType.KeyA, 0x00);

                        // The whole block is always written: the 8 value bytes go first and bytes
                        // 8 to 15 stay zero, so anything stored there before is cleared.
                        var bytes = new byte[16];
                        data.CopyTo(bytes, 0);

                        var result = card.UpdateBinary(MSB, LSB, bytes);
                        isoReader.Disconnect(SCardReaderDisposition.Leave);
                        // Authenticate's result is not checked; a refused write shows up as false
                        // from UpdateBinary.
                        return result;
                    }
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }
    }
}
