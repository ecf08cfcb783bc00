// Stand-in for the maker's v2 controller (a device) in NORDEREN.CentralDeviceV2. It is connected only
// while the environment variable CDV2_STANDIN is set; its serial is empty. Each output call prints one
// line. IR learning completes with the timings written, comma-separated, in the file CDV2_STANDIN
// names, or with null (an error) when that file holds none.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace NORDEREN.CentralDeviceV2
{
    public class CDv2 : CDvX
    {
        public delegate void InputEventHandler(int input);

        public static CDv2 Instance { get; } = new CDv2();

        private readonly BackgroundWorker learner = new BackgroundWorker { WorkerSupportsCancellation = true };
        private IrRecCompletedEventHandler irRecCompleted;
        private InputEventHandler inputEvent;

        private CDv2()
        {
            learner.DoWork += Learn;
            learner.RunWorkerCompleted += (s, e) =>
                irRecCompleted?.Invoke(e.Error != null ? null : e.Cancelled ? new List<int>() : (List<int>)e.Result);
        }

        private static string StandIn => Environment.GetEnvironmentVariable("CDV2_STANDIN");

        public bool isConnected => !string.IsNullOrEmpty(StandIn);

        /// <summary>The stand-in has no switches, so the handler is kept and never called.</summary>
        public void SetInputEvent(InputEventHandler handler) { inputEvent = handler; }

        public override int GetVersion() { return 2; }
        public override string GetSerial() { return ""; }

        public override void Dmx(int channel, byte value) { Dmx(channel, new[] { value }); }

        public override void Dmx(int channel, byte[] raw) { Print("DMX channel " + channel + ": " + BitConverter.ToString(raw)); }

        public override void Rf(byte code) { Print("RF code " + code); }

        public override void RfStop() { Print("RF stop"); }

        public override void Ir(List<int> data) { Print("IR " + string.Join(",", data)); }

        public override bool IsRecording => learner.IsBusy;

        public override void IrRecAsync(IrRecCompletedEventHandler irRecCompleted)
        {
            this.irRecCompleted = irRecCompleted;
            Print("IR learning");
            learner.RunWorkerAsync();
        }

        public override void IrRecCancelAsync() { learner.CancelAsync(); }

        /// <summary>Waits a second for the remote's key (a cancel ends it), then reads the timings.</summary>
        private void Learn(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < 20 && !learner.CancellationPending; i++) System.Threading.Thread.Sleep(50);
            if (learner.CancellationPending) { e.Cancel = true; return; }
            string text = isConnected && File.Exists(StandIn) ? File.ReadAllText(StandIn) : "";
            List<int> data = text.Split(new[] { ',', ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            if (data.Count == 0) throw new IOException("No IR code was received.");
            e.Result = data;
        }

        private void Print(string line)
        {
            if (isConnected) Console.WriteLine("CDv2 stand-in: " + line);
        }
    }
}
