// Stand-in for pcsc-sharp's PCSC namespace: only the members the card library calls, over the
// stand-in ACR1252 reader (StandInReader.cs).
using System;

namespace PCSC
{
    public enum SCardScope { User, Terminal, System }

    public enum SCardShareMode { Exclusive = 1, Shared = 2, Direct = 3 }

    public enum SCardProtocol { Unset = 0, T0 = 1, T1 = 2, Any = 3 }

    public enum SCardReaderDisposition { Leave, Reset, Unpower, Eject }

    public interface ISCardContext : IDisposable
    {
        string[] GetReaders();
        void Cancel();
    }

    public class ContextFactory
    {
        public static ContextFactory Instance { get; } = new ContextFactory();

        public ISCardContext Establish(SCardScope scope)
        {
            // With no reader attached, this stub throws InvalidOperationException; pcsc-sharp
            // reports a failed establish with its own PCSCException types instead.
            if (!StandInReader.Attached) throw new InvalidOperationException("The smart card service is not running");
            return new SCardContext();
        }

        private class SCardContext : ISCardContext
        {
            public string[] GetReaders() => new[] { StandInReader.Name };

            public void Cancel() { }

            public void Dispose() { }
        }
    }

    public class CardHandle
    {
        private readonly ISCardContext context;

        public CardHandle(ISCardContext context)
        {
            this.context = context;
        }

        public string ReaderName { get; private set; }

        public void Connect(string readerName, SCardShareMode mode, SCardProtocol protocol)
        {
            if (readerName != StandInReader.Name) throw new InvalidOperationException("Unknown reader " + readerName);
            if (mode != SCardShareMode.Direct && !StandInReader.CardPresent) throw new InvalidOperationException("No card on the reader");
            ReaderName = readerName;
        }

        public void Disconnect(SCardReaderDisposition disposition)
        {
            ReaderName = null;
        }
    }

    public class CardReader
    {
        private readonly CardHandle handle;

        public CardReader(CardHandle handle)
        {
            this.handle = handle;
        }

        public int Control(IntPtr controlCode, byte[] sendBuffer, byte[] receiveBuffer)
        {
            byte[] answer = StandInReader.Control(sendBuffer);
            Array.Copy(answer, receiveBuffer, Math.Min(answer.Length, receiveBuffer.Length));
            return answer.Length;
        }
    }
}
