/*
 * Packs a version byte, block address, key type and key number into the five-byte data of the
 * authenticate command.
 */
namespace NORDEREN.libMiFare
{
    internal class GeneralAuthenticate
    {
        public byte Version { get; } = 0x01;
        public byte Msb { get; set; }
        public byte Lsb { get; set; }
        public KeyType KeyType { get; set; }
        public byte KeyNumber { get; set; }

        public byte[] ToArray() =>
            new byte[] { Version, Msb, Lsb, (byte)KeyType, KeyNumber };
    }
}
