/*
 * Adapts the first-version central device to CDvX as one shared instance built by the static
 * constructor: DMX writes go to DmxPro, while RF codes and IR playback and recording go to the
 * Bj254 singleton.
 */
using NORDEREN.CentralDeviceV2;
using NORDEREN.Perseo2.libbj254;
using NORDEREN.Perseo2.libDMX;
using System.Collections.Generic;

namespace NORDEREN.Perseo2.libperseo
{
    public class CDv1 : CDvX
    {
        public static CDv1 Instance { get { return cdv1; } }
        private static CDv1 cdv1;
        private Bj254 bj254 = Bj254.Instance;
        private Bj254.IrRecCompletedEventHandler irRecHandler;

        static CDv1()
        {
            cdv1 = new CDv1();
        }

        public override int GetVersion()
        {
            return 1;
        }
        public override string GetSerial()
        {
            // No serial is reported for this version.
            return null;
        }
        public bool isConnected
        {
            // Connected means Bj254 reports a nonzero version.
            get { return (Bj254.Instance.Version() != 0); }
        }
        public void ReOpen()
        {
            DmxPro.ReOpen();
        }
        public override void Dmx(int channel, byte value)
        {
            // A single value is sent as a one-byte block starting at channel.
            DmxPro.RGB(channel, new byte[] { value });
        }

        public override void Dmx(int channel, byte[] raw)
        {
            DmxPro.RGB(channel, raw);
        }
        public override void Rf(byte code)
        {
            bj254.Rf(code);
        }

        public override void RfStop()
        {
            bj254.RfStop();
        }

        public override bool IsRecording
        {
            get
            {
                return bj254.IsRecording;
            }
        }

        public override void Ir(List<int> matriz)
        {
            bj254.IrPlay(matriz);
        }

        public override void IrRecAsync(IrRecCompletedEventHandler irRecCompleted)
        {
            // The previous call's handler is removed first, so only this call's callback gets the
            // recording.
            bj254.IrRecCompleted -= irRecHandler;
            irRecHandler = (List<int> data) => irRecCompleted(data);
            bj254.IrRecCompleted += irRecHandler;
            bj254.IrRecAsync();
        }

        public override void IrRecCancelAsync()
        {
            bj254.IrRecCancelAsync();
        }
    }
}
