// Stand-in for pcsc-sharp's PCSC.Monitoring namespace: a monitor that raises CardInserted when the
// stand-in reader's card file appears.
using System;
using System.Threading;

namespace PCSC.Monitoring
{
    public class CardStatusEventArgs : EventArgs
    {
        public CardStatusEventArgs(string readerName)
        {
            ReaderName = readerName;
        }

        public string ReaderName { get; }
    }

    public delegate void CardInsertedEvent(object sender, CardStatusEventArgs e);

    public interface ISCardMonitor : IDisposable
    {
        /// <summary>
        /// Only CardInserted is offered here; pcsc-sharp's monitor also reports card removal,
        /// status changes and monitoring errors.
        /// </summary>
        event CardInsertedEvent CardInserted;
        void Start(string readerName);
        void Cancel();
    }

    public class MonitorFactory
    {
        public static MonitorFactory Instance { get; } = new MonitorFactory();

        public ISCardMonitor Create(SCardScope scope) => new SCardMonitor();

        private class SCardMonitor : ISCardMonitor
        {
            private Timer timer;
            private bool present;

            public event CardInsertedEvent CardInserted;

            public void Start(string readerName)
            {
                present = StandInReader.CardPresent;
                timer = new Timer(_ =>
                {
                    bool was = present;
                    present = StandInReader.CardPresent;
                    if (present && !was) CardInserted?.Invoke(this, new CardStatusEventArgs(readerName));
                }, null, 100, 100);
            }

            public void Cancel()
            {
                timer?.Dispose();
                timer = null;
            }

            public void Dispose() => Cancel();
        }
    }
}
