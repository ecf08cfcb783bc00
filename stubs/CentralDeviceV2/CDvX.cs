// Stand-in for the maker's controller library NORDEREN.CentralDeviceV2 (a device), not in this commit:
// the common base of the controllers, and CDv0, the no-controller object.
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORDEREN.CentralDeviceV2
{
    /// <summary>Reports a learned IR code: null is an error, an empty list a cancelled learning.</summary>
    public delegate void IrRecCompletedEventHandler(List<int> data);

    public abstract class CDvX
    {
        public abstract int GetVersion();
        public abstract string GetSerial();
        public abstract void Dmx(int channel, byte value);
        public abstract void Dmx(int channel, byte[] raw);
        public abstract void Rf(byte code);
        public abstract void RfStop();
        public abstract bool IsRecording { get; }
        public abstract void Ir(List<int> data);
        public abstract void IrRecAsync(IrRecCompletedEventHandler irRecCompleted);
        public abstract void IrRecCancelAsync();

        /// <summary>No controller is plugged in or out here, so there is nothing to notify.</summary>
        public virtual void SetDeviceChangeNotificationContainer(Form container) { }
    }

    /// <summary>No controller: version 0, no serial, output goes nowhere and IR learning fails.</summary>
    public class CDv0 : CDvX
    {
        public override int GetVersion() { return 0; }
        public override string GetSerial() { return null; }
        public override void Dmx(int channel, byte value) { }
        public override void Dmx(int channel, byte[] raw) { }
        public override void Rf(byte code) { }
        public override void RfStop() { }
        public override bool IsRecording { get { return false; } }
        public override void Ir(List<int> data) { }
        public override void IrRecAsync(IrRecCompletedEventHandler irRecCompleted) { irRecCompleted(null); }
        public override void IrRecCancelAsync() { }
    }
}
