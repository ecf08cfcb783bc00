using System;
using System.Threading;
using System.Collections.Generic;
using NORDEREN.libUtil;

namespace NORDEREN.Perseo2.libDMX
{
	/// <summary>
	/// This class implements the DMX control usiong the ENTTEC DMX PRO device.
	/// </summary>
	public static class DmxPro
	{
        /// <summary>
        /// A named mutex is shared across processes, so other processes using the same name also
        /// take turns sending packets. The lock covers only this process.
        /// </summary>
        private static Mutex mutex = new Mutex(false, "{93111329-9929-4418-BFD2-E7CE4F20898B}");

        private static Object locker = new Object();

        // DMX protocol special bytes
		private const Byte DMX_START_CODE = 0x7E;
		private const Byte DMX_END_CODE = 0xE7;
		private const Byte DMX_TX_MODE = 0x06;
		private const Byte DIMMING = 0xFF;
		
		// DMX channel states
        private static Byte[] dmx = new Byte[512];

        #region Public methods

        /// <summary>
		/// Public method to set the values of consecutive channels and send them to the device
		/// </summary>
		/// <param name="channel">(Not counting channel 0) The first channel to be set</param>
		/// <param name="raw">Values from 0 to 255 for the channels starting at the given one</param>
		public static void RGB(int channel, Byte[] raw)
		{
            lock (locker)
            {
			    // Slot 0 is the start code and must stay zero.
			    dmx[0]=0;
                for (int i = 0; i < raw.Length; i++)
                {
                    if (raw[i] >= 0)
                    {
                        // channel + raw.Length must not exceed 512, or an IndexOutOfRangeException
                        // is thrown after the earlier values have already been stored.
                        dmx[channel + i] = raw[i];
                    }
                }
			    sendDmxData();
			}
		}
		
		/// <summary>
		/// This method Reopens the DMXUSB device in case something gone wrong an cannot write to it
		/// It's hacky but works.
		/// </summary>
		public static void ReOpen()
		{
			USB.Open();
		}
		
		/// <summary>
		/// Does nothing; the usb device is left open
		/// </summary>
		public static void Exit()
		{
		}

        #endregion // Public methods

        #region Private methods

        /// <summary>
		/// Send a new data packet. Please note that this packet always contains the whole data
		///	for the DMX chain. It always starts from zero.
		/// </summary>
		private static void sendDmxData()
		{
            Logger.GetInstance().Debug("In");
            // RGB already holds this lock. Re-entering it on the same thread is allowed.
            lock (locker)
            {
                Logger.GetInstance().Debug("Locker in");

                mutex.WaitOne();
                List<Byte> dataToSend = new List<Byte>();

                dataToSend.Add(DMX_START_CODE);
                dataToSend.Add(DMX_TX_MODE);
                // Little-endian length: 512 becomes 0x00, 0x02. The whole packet is 4 + 512 + 1 =
                // 517 bytes.
                dataToSend.Add((byte)(dmx.Length & 0xFF));
                dataToSend.Add((byte)(dmx.Length >> 8));
                dataToSend.AddRange(dmx);
                dataToSend.Add(DMX_END_CODE);

                USB.Write(dataToSend.ToArray(), dataToSend.Count);

                mutex.ReleaseMutex();
                Logger.GetInstance().Debug("Locker out");
            }
            Logger.GetInstance().Debug("Out");
		}

    #endregion // Private methods

	}
}
