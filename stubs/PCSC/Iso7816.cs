// Stand-in for pcsc-sharp's PCSC.Iso7816 namespace: only the members the card library calls.
using System;
using System.Collections.Generic;

namespace PCSC.Iso7816
{
    public enum IsoCase { Case1, Case2Short, Case3Short, Case4Short }

    public enum InstructionCode : byte
    {
        ExternalAuthenticate = 0x82,
        GeneralAuthenticate = 0x86,
        ReadBinary = 0xB0,
        UpdateBinary = 0xD6,
    }

    public class CommandApdu
    {
        /// <summary>
        /// The protocol argument is dropped here; pcsc-sharp keeps it on the command as its
        /// Protocol property.
        /// </summary>
        public CommandApdu(IsoCase isoCase, SCardProtocol protocol)
        {
            Case = isoCase;
        }

        public IsoCase Case { get; }
        public byte CLA { get; set; }
        public InstructionCode Instruction { get; set; }
        public byte P1 { get; set; }
        public byte P2 { get; set; }
        public byte[] Data { get; set; }
        public int Le { get; set; }

        public byte[] ToArray()
        {
            var bytes = new List<byte> { CLA, (byte)Instruction, P1, P2 };
            if (Case == IsoCase.Case3Short || Case == IsoCase.Case4Short)
            {
                bytes.Add((byte)Data.Length);
                bytes.AddRange(Data);
            }
            if (Case == IsoCase.Case2Short || Case == IsoCase.Case4Short)
            {
                bytes.Add((byte)Le);
            }
            return bytes.ToArray();
        }
    }

    public class Response
    {
        private readonly byte[] answer;

        public Response(byte[] answer)
        {
            this.answer = answer;
        }

        public byte SW1 => answer[answer.Length - 2];
        public byte SW2 => answer[answer.Length - 1];

        public byte[] GetData()
        {
            if (answer.Length <= 2) return null;
            byte[] data = new byte[answer.Length - 2];
            Array.Copy(answer, data, data.Length);
            return data;
        }
    }

    public interface IIsoReader : IDisposable
    {
        Response Transmit(CommandApdu command);
    }

    public class IsoReader : IIsoReader
    {
        private readonly CardHandle handle;

        public IsoReader(ISCardContext context, string readerName, SCardShareMode mode, SCardProtocol protocol, bool releaseContextOnDispose)
        {
            handle = new CardHandle(context);
            handle.Connect(readerName, mode, protocol);
        }

        public Response Transmit(CommandApdu command) => new Response(StandInReader.Transmit(command.ToArray()));

        public void Disconnect(SCardReaderDisposition disposition) => handle.Disconnect(disposition);

        /// <summary>
        /// Disposing does nothing in this stub, so the context is kept even with
        /// releaseContextOnDispose set, whereas pcsc-sharp's IsoReader then releases it.
        /// </summary>
        public void Dispose() { }
    }
}
