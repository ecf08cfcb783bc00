/*
 * Which key authenticates a block; the byte goes into the authenticate data.
 */
namespace NORDEREN.libMiFare
{
    internal enum KeyType : byte
    {
        KeyA = 0x60,
        KeyB = 0x61,
    }
}
