/*
 * Builds the reader's class-0xFF commands for loading a key, authenticating a block, and reading
 * or writing it, and sends each through the wrapped IIsoReader. Callers follow a fixed order: load
 * a key into a reader slot, authenticate the block with that slot, then read or update. Each
 * result is either a success flag or the response body, and status 90 00 is the only success.
 */
using System;
using PCSC;
using PCSC.Iso7816;

namespace NORDEREN.libMiFare
{
    internal class MifareCard
    {
        private const byte CUSTOM_CLA = 0xFF;

        public MifareCard(IIsoReader isoReader)
        {
            _isoReader = isoReader ?? throw new ArgumentNullException(nameof(isoReader));
        }

        /// <summary>A 6-byte key from its 12 hex digits.</summary>
        public static byte[] ParseKey(string hex)
        {
            // Reads the first 12 characters as six hex pairs; for example, "A0A1A2A3A4A5" gives A0
            // A1 A2 A3 A4 A5. Extra characters are ignored, and a shorter or non-hex string throws
            // from Substring or Convert.
            var key = new byte[6];
            for (int i = 0; i < key.Length; i++) key[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return key;
        }

        /// <summary>
        /// Sends the key as data, with its storage location in P1 and the slot number in P2;
        /// returns true only on 90 00.
        /// </summary>
        public bool LoadKey(KeyStructure keyStructure, byte keyNumber, byte[] key)
        {
            var command = new CommandApdu(IsoCase.Case3Short, SCardProtocol.Any)
            {
                CLA = CUSTOM_CLA,
                Instruction = InstructionCode.ExternalAuthenticate,
                P1 = (byte)keyStructure,
                P2 = keyNumber,
                Data = key,
            };

            var response = _isoReader.Transmit(command);
            return IsSuccess(response);
        }

        /// <summary>
        /// The block address and key choice travel in the data built by GeneralAuthenticate, not in
        /// P1 and P2, which stay zero.
        /// </summary>
        public bool Authenticate(byte msb, byte lsb, KeyType keyType, byte keyNumber)
        {
            var data = new GeneralAuthenticate
            {
                Msb = msb,
                Lsb = lsb,
                KeyNumber = keyNumber,
                KeyType = keyType
            };

            var command = new CommandApdu(IsoCase.Case3Short, SCardProtocol.Any)
            {
                CLA = CUSTOM_CLA,
                Instruction = InstructionCode.GeneralAuthenticate,
                P1 = 0x00,
                P2 = 0x00,
                Data = data.ToArray(),
            };

            var response = _isoReader.Transmit(command);
            return response.SW1 == 0x90 && response.SW2 == 0x00;
        }

        /// <summary>
        /// Le asks for size bytes from the block. A non-success status gives null and a success
        /// with no body gives an empty array, so callers can tell the two apart.
        /// </summary>
        public byte[] ReadBinary(byte msb, byte lsb, int size)
        {
            var command = new CommandApdu(IsoCase.Case2Short, SCardProtocol.Any)
            {
                CLA = CUSTOM_CLA,
                Instruction = InstructionCode.ReadBinary,
                P1 = msb,
                P2 = lsb,
                Le = size,
            };

            var response = _isoReader.Transmit(command);
            if (!IsSuccess(response)) return null;

            return response.GetData() ?? new byte[0];
        }

        /// <summary>
        /// Sends data unchanged and leaves block size to the caller, which passes exactly 16 bytes.
        /// </summary>
        public bool UpdateBinary(byte msb, byte lsb, byte[] data)
        {
            var command = new CommandApdu(IsoCase.Case3Short, SCardProtocol.Any)
            {
                CLA = CUSTOM_CLA,
                Instruction = InstructionCode.UpdateBinary,
                P1 = msb,
                P2 = lsb,
                Data = data,
            };

            var response = _isoReader.Transmit(command);
            return IsSuccess(response);
        }

        private static bool IsSuccess(Response response) =>
            response != null && response.SW1 == 0x90 && response.SW2 == 0x00;

        private readonly IIsoReader _isoReader;
    }
}
