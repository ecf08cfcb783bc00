// Stand-in for an ACS ACR1252 proximity reader (a device) behind the pcsc-sharp API. The reader is
// attached when the environment variable PCSC_STANDIN_CARD names a file path; a card lies on it while
// that file exists, and the file's bytes are the card's memory: a MIFARE Classic 1K image, 16 bytes a
// block from block 0, key A in bytes 0-5 and key B in bytes 10-15 of each sector's last block.
using System;
using System.IO;

namespace PCSC
{
    internal static class StandInReader
    {
        public const string Name = "ACS ACR1252 1S CL Reader PICC 0";

        public static string CardPath => Environment.GetEnvironmentVariable("PCSC_STANDIN_CARD");

        public static bool Attached => !string.IsNullOrEmpty(CardPath);

        public static bool CardPresent => Attached && File.Exists(CardPath);

        private static readonly byte[][] keys = new byte[256][];
        private static int authenticatedSector = -1;

        private static readonly byte[] Ok = { 0x90, 0x00 };
        private static readonly byte[] Failed = { 0x63, 0x00 };

        /// <summary>Answers an escape command sent with SCardControl.</summary>
        public static byte[] Control(byte[] command)
        {
            Console.WriteLine("PCSC stand-in: control " + BitConverter.ToString(command));
            if (command.Length >= 4 && command[0] == 0xE0 && command[3] == 0x20)
            {
                // Read PICC operating parameter: the reader is in proximity mode.
                return new byte[] { 0xE1, 0x00, 0x00, 0x00, 0x01, 0x03 };
            }
            return Ok;
        }

        /// <summary>Carries out a card APDU on the card file.</summary>
        public static byte[] Transmit(byte[] apdu)
        {
            Console.WriteLine("PCSC stand-in: transmit " + BitConverter.ToString(apdu));
            if (!CardPresent) throw new InvalidOperationException("No card on the reader");
            byte[] card = File.ReadAllBytes(CardPath);
            if (apdu.Length < 4 || apdu[0] != 0xFF) return Failed;
            int block = (apdu[2] << 8) | apdu[3];
            switch (apdu[1])
            {
                case 0x82: // load key
                    if (apdu.Length != 11 || apdu[4] != 6) return Failed;
                    keys[apdu[3]] = new byte[6];
                    Array.Copy(apdu, 5, keys[apdu[3]], 0, 6);
                    return Ok;
                case 0x86: // general authenticate
                    {
                        if (apdu.Length != 10) return Failed;
                        block = (apdu[6] << 8) | apdu[7];
                        byte[] key = keys[apdu[9]];
                        int trailer = (block / 4 * 4 + 3) * 16 + (apdu[8] == 0x61 ? 10 : 0);
                        authenticatedSector = -1;
                        if (key == null || trailer + 6 > card.Length) return Failed;
                        for (int i = 0; i < 6; i++)
                        {
                            if (card[trailer + i] != key[i]) return Failed;
                        }
                        authenticatedSector = block / 4;
                        return Ok;
                    }
                case 0xB0: // read binary
                    {
                        int length = apdu.Length > 4 ? apdu[4] : 16;
                        if (block / 4 != authenticatedSector || block * 16 + length > card.Length) return Failed;
                        byte[] answer = new byte[length + 2];
                        Array.Copy(card, block * 16, answer, 0, length);
                        answer[length] = 0x90;
                        return answer;
                    }
                case 0xD6: // update binary
                    if (block / 4 != authenticatedSector || apdu.Length != 5 + apdu[4] || block * 16 + apdu[4] > card.Length) return Failed;
                    Array.Copy(apdu, 5, card, block * 16, apdu[4]);
                    File.WriteAllBytes(CardPath, card);
                    return Ok;
            }
            return Failed;
        }
    }
}
