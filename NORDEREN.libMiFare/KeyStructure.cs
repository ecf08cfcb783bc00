/*
 * Where the reader stores a loaded key; the byte becomes the load command's P1.
 */
namespace NORDEREN.libMiFare
{
    internal enum KeyStructure : byte
    {
        VolatileMemory = 0x00,
        NonVolatileMemory = 0x20,
    }
}
