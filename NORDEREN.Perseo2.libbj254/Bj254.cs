/*
 * Drives a USB infrared and RF remote-control device through the FTDI D2XX driver. Bj254 is a
 * singleton that builds the command byte frames, and the static USB class sends them over one
 * shared device handle, which it opens on demand. An IR recording runs on a BackgroundWorker: it
 * sends the record command, collects raw sample bytes until 102400 have arrived, stops the device
 * and drains its output. It then turns the bytes into alternating run lengths, adjusts them and
 * raises IrRecCompleted. Playback expands run lengths back into sample bytes. Rf and Version
 * reopen the device explicitly, while the other calls rely on USB opening it lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using NORDEREN.libUtil;

namespace NORDEREN.Perseo2.libbj254
{
    //
    // NORDEREN-254.
    // Sencillo dispositivo para interacción genérica de comunicación por USB con IR y RF
    //
    public class Bj254
    {
        public const byte MANTENER = 0x80; //para marcar si se deja pulsado el RFO de nuevo, debe empezar con este bit a 1
        public const byte ACK = 0x00; //Bj254 responde un 0x00 al comando en RFO de mantener.

        /// <summary>
        /// Sent as a single byte by RfStop, with no frame header.
        /// </summary>
        public const byte RF_STOP = 0xFF;
        /// <summary>
        /// First byte of the record, play, user and version frames; the second byte selects the
        /// command.
        /// </summary>
        public const byte IR_OR_USER=0x00; 
        public const byte IR_REC=0x01;
        public const byte IR_PLAY=0x02;
        /// <summary>
        /// Sent alone as a one-byte frame to end playback or recording.
        /// </summary>
        public const byte IR_STOP=0x05;
        public const byte USER_WRITE=0x07;
        public const byte USER_READ=0x08;
        public const byte VERSION_READ=0x0B;
        /// <summary>
        /// Milliseconds UserWrite waits for the device's one-byte reply.
        /// </summary>
        private const int USER_WRITE_TIMEOUT = 1000;
        public const int IR_0 = 0x01;
        public const int IR_1 = 0x00;
        /// <summary>
        /// Loop flag for bwRec_DoWork, cleared once the capture buffer is full.
        /// </summary>
        private bool isGrabando;
        private BackgroundWorker bwRec;
        /// <summary>
        /// Built when the class loads; the constructor is private, so Instance is the only way to
        /// reach it.
        /// </summary>
        static Bj254 bj254 = new Bj254();

        #region UI
        public static Bj254 Instance { get { return bj254; } }

        /// <summary>
        /// The handler receives null if recording failed, an empty list if it was cancelled, and
        /// the adjusted run lengths otherwise.
        /// </summary>
        public delegate void IrRecCompletedEventHandler(List<int> matriz);
        public event IrRecCompletedEventHandler IrRecCompleted;
        /// <summary>
        /// Wires the worker once. Cancellation support is what lets IrRecCancelAsync work.
        /// </summary>
        private Bj254()
        {
            bwRec = new BackgroundWorker();

            bwRec.WorkerSupportsCancellation = true;

            bwRec.DoWork += new DoWorkEventHandler(bwRec_DoWork);
            bwRec.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwRec_RunWorkerCompleted);

        }

        #endregion

        #region INFRARROJOS
        /// <summary>
        /// Open closes and reopens the handle on every call, and pending input is drained so later
        /// single-byte reads are not polluted. Then the one code byte is written.
        /// </summary>
        public void Rf(byte code)
        {
            USB.Open();
            USB.CleanReadBuffer();

            Logger.GetInstance().Debug("In");
            USB.Write(new byte[] { code }, 1);
            Logger.GetInstance().Debug("Out");
        }

        /// <summary>
        /// Does not open the device; Write reopens it if the handle is missing or closed.
        /// </summary>
        public void RfStop()
        {
            Logger.GetInstance().Debug("In");
            byte[] d = new byte[] { RF_STOP };
            
            USB.Write(d, d.Length);
            Logger.GetInstance().Debug("Out");
        }

        /// <summary>
        /// The list is expanded into bytes, with the first run as 0s. For example, [2,3] becomes
        /// 0,0,1,1,1. The header, the samples and a one-byte stop are written in that order.
        /// </summary>
        public void IrPlay(List<int> matriz)
        {
            List<byte> l = decodifica(matriz);
            byte[] d = new byte[] { IR_OR_USER, IR_PLAY };

            USB.Write(d, d.Length);
            USB.Write(l.ToArray(), l.Count);
            // The array is reused, and only its first byte is sent.
            d[0] = IR_STOP;
            USB.Write(d, 1);
        }

        public bool IsRecording
        {
            get
            {
                // Stays true through the drain and encoding steps, not just while samples arrive.
                return bwRec.IsBusy;
            }
        }

        public void IrRecCancelAsync()
        {
            // Only sets a flag. DoWork checks it on each polling pass, sends IR_STOP and ends with
            // an empty result.
            bwRec.CancelAsync();
        }
        
        protected void OnIrRecCompleted(List<int> matriz)
        {
            // With no subscribers the result is dropped.
            if (IrRecCompleted != null)
                IrRecCompleted(matriz);
        }

        public void IrRecAsync()
        {
            // BackgroundWorker throws InvalidOperationException if a recording is already running,
            // so check IsRecording first.
            bwRec.RunWorkerAsync();
        }



        private void bwRec_DoWork(object sender, DoWorkEventArgs e)
        {
            // Discards anything queued in the driver, so the capture starts only with data sent
            // after the record command.
            USB.Purge();
            byte[] data;
            // 102400 is both the initial capacity and the hard cap on captured bytes.
            List<byte> acumulado = new List<byte>(102400);
            int retrieved;
            int leido;

            data = new byte[] { IR_OR_USER, IR_REC };
            USB.Write(data, data.Length);

            isGrabando = true;
            while (isGrabando)
            {
                if (bwRec.CancellationPending == true)
                {
                    data = new byte[] { IR_STOP };
                    USB.Write(data, data.Length);
                    USB.CleanReadBuffer();
                    e.Cancel = true;
                    return;
                }
                // Polls without sleeping. A receive error reads as 0, so the loop just keeps
                // spinning until data or cancellation.
                retrieved = USB.GetReadBufferStatus();
                if (retrieved != 0)
                {
                    data = new byte[4096];
                    leido = USB.Read(data, Math.Min(retrieved, 4096));
                    // Trims the buffer to the bytes actually read and to the room left. For
                    // example, with 101000 held and 4096 read it keeps 1400, reaching exactly
                    // 102400.
                    Array.Resize(ref data, Math.Min(leido, 102400 - acumulado.Count));
                    acumulado.AddRange(data);
                }
                if (acumulado.Count >= 102400)
                {
                    isGrabando = false;
                }
            }
            // Stops capture, then drains everything the device still sends so later commands do
            // not read stale samples.
            data = new byte[] { IR_STOP };
            USB.Write(data, data.Length);

            USB.CleanReadBuffer();
            do
            {
                retrieved = USB.GetReadBufferStatus();
                if (retrieved != 0)
                {
                    data = new byte[retrieved];
                    USB.Read(data, retrieved);
                }
            }
            while (retrieved != 0);
            
            List<int> lArray;
            // Here acumulado always holds 102400 bytes, because the cancel path returns earlier,
            // so codifica never sees an empty list.
            lArray = codifica(acumulado);
            mochiliza(lArray);
            e.Result = lArray;
        }

        void bwRec_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because reading e.Result throws when the work failed or was
            // cancelled.
            if (e.Error != null)
            {
                OnIrRecCompleted(null);
                return;
            }
            if (e.Cancelled == true)
            {
                OnIrRecCompleted(new List<int>());
                return;
            }
            // BackgroundWorker raises this on the synchronization context of the thread that
            // called IrRecAsync.
            OnIrRecCompleted((List<int>)e.Result);
        }

        #endregion

        #region USER

        /// <summary>
        /// Unlike Version, it does not open the device, but it clears stale input first, so a
        /// leftover byte (such as an Rf hold's acknowledgement) is not returned as the user number.
        /// </summary>
        public byte UserRead()
        {
            byte[] data = new byte[] { IR_OR_USER, USER_READ };
            
            // Drained before writing the request.
            USB.CleanReadBuffer();
            USB.Write(data, data.Length);
            // The reply byte overwrites data[0], which is returned.
            USB.Read(data, 1);

            return data[0];
        }

        /// <summary>
        /// The user byte is sent twice, as the protocol frame expects. The loop then busy-waits
        /// up to USER_WRITE_TIMEOUT ms for the one-byte reply, which is read into data and
        /// discarded; with no reply (no device) it gives up.
        /// </summary>
        public void UserWrite(byte user)
        {
            byte[] data = new byte[] { IR_OR_USER, USER_WRITE, user, user };
            
            USB.Write(data, data.Length);
            DateTime limit = DateTime.Now.AddMilliseconds(USER_WRITE_TIMEOUT);
            do
            {
            } while (USB.GetReadBufferStatus() == 0 && DateTime.Now < limit);
            // Reads the reply only if one arrived within the wait.
            if (USB.GetReadBufferStatus() != 0)
                USB.Read(data, 1);
        }


        #endregion

        #region VERSION
        /// <summary>
        /// Reopens the device, drains stale input, sends the request and returns the single reply
        /// byte.
        /// </summary>
        public byte Version()
        {
            USB.Open();
            USB.CleanReadBuffer();
            byte[] data = new byte[] { IR_OR_USER, VERSION_READ };
            USB.Write(data, data.Length);
            USB.Read(data, 1);
            
            return data[0];
        }
        #endregion 

        #region PRIVADO
        /// <summary>
        /// Even indices are shortened by 3 and odd ones lengthened by 3; for example, [100,50,200]
        /// becomes [97,53,197]. A final run at an odd index is capped at 4096. An even-index run of
        /// 3 or less ends at 0 or below, and decodifica then emits nothing for it. For an empty
        /// list i is -1, and -1 % 2 is -1 in C#, so nothing is indexed.
        /// </summary>
        private void mochiliza(List<int> matriz)
        {
            int mochila = 3; //Este número influye directamente en la precisión de nuestros comandos IR. Hemos de meter una mochila, para que no den error los comandos IR por exceso de rigidez (mayor margen de error)
            int maxHigh = 4096; //Cuando el último valor es High (1) ha de rellenar la mochila hasta el máximo
            int i;

            for (i = 0; i < matriz.Count; i++)
            {
                if (i % 2 == 0)
                    matriz[i] -= mochila;
                else
                    matriz[i] += mochila;
            }

            i = matriz.Count - 1;
            if (i % 2 == 1 && matriz[i] > maxHigh)
                matriz[i] = maxHigh;
        }

        /// <summary>
        /// Realiza un RLE (Run Length Encoding) para la transmisión por la voz de Bj-254
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private List<int> codifica(List<byte> buffer)
        {
            // Counts consecutive equal bytes and keeps only the counts, so [0,0,1,1,1,0] gives
            // [2,3,1]. Whole bytes are compared, and an empty buffer throws at buffer[0].
            int leds = 0;
            byte valor = buffer[0];
            List<int> listaLeds = new List<int>();

            foreach (byte b in buffer)
            {
                if (b == valor)
                {
                    leds = leds + 1;
                }
                else
                {
                    listaLeds.Add(leds);
                    leds = 1;
                }
                valor = b;
            }
            listaLeds.Add(leds);

            return listaLeds;
        }

        private List<byte> decodifica(List<int> matriz)
        {
            // Runs alternate 0,1,0,… starting from 0, whatever value the recorded data started
            // with. A zero or negative count emits nothing but still toggles the value.
            byte valor = 0;
            List<byte> salida = new List<byte>();
            foreach (int i in matriz)
            {
                for (int ii = 0; ii < i; ii++)
                {
                    salida.Add(valor);
                }
                valor = (byte)((valor + 1) % 2);
            }

            return salida;
        }

        #endregion

    }

    /// <summary>
    /// Holds one device handle shared by all callers. Each operation opens the device when the
    /// handle is null or closed, and swallows exceptions, returning 0.
    /// </summary>
    internal static class USB
    {
        /// <summary>
        /// Descripción del dispositivo USB interno
        /// </summary>
        private const string DESC = "NORDEREN-254 - Mando para PC";
        /// <summary>
        /// Descripción del dispositivo USB externo
        /// </summary>
        private const string DESC_INT = "NORDEREN-254";
        /// <summary>
        /// driver
        /// </summary>
        private static bool driver = false;
        /// <summary>
        /// Null until Open runs. It stays an unopened object when no device matches, so IsOpen is
        /// false and the next call tries Open again.
        /// </summary>
        private static FTD2XX_NET.FTDI ftdiDevice;

        /// <summary>
        /// Returns silently if the driver DLL is missing or no device matches; callers then see 0
        /// from Write, Read and the status calls.
        /// </summary>
        public static void Open()
        {
            Logger.GetInstance().Debug("In");
            try
            {
                if (!CheckDriver()) return;
                
                // Releases any previous handle before enumerating, so each Open starts fresh.
                USB.Close();
                ftdiDevice = new FTD2XX_NET.FTDI();
                uint dispositivos=0;
                ftdiDevice.GetNumberOfDevices(ref dispositivos);
                FTD2XX_NET.FTDI.FT_STATUS ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND;
                FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] listaDispositivos = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[dispositivos];
                ftdiDevice.GetDeviceList(listaDispositivos);
                for (int ii = 0; ii < dispositivos; ii++)
                {
                    // The first device whose description equals either constant is opened.
                    if (listaDispositivos[ii].Description == USB.DESC || listaDispositivos[ii].Description == USB.DESC_INT)
                    {
                        //Después de comprobar la descipción abrimos por el índice
                        ftStatus = ftdiDevice.OpenByIndex((uint)ii);
                        break;
                    }
                }
                // Leaves without logging "Out" when nothing was opened.
                if (ftStatus != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return;
                }
            }
            catch
            {
            }
            Logger.GetInstance().Debug("Out");
        }

        /// <summary>
        /// Envía la información por USB del NORDEREN-254
        /// </summary>
        /// <param name="data">datos a enviar</param>
        /// <param name="size">número de bytes</param>
        /// <returns>número de bytes escritos</returns>
        public static int Write(byte[] data, int size)
        {
            // Returns the number of bytes the driver accepted: 0 on a failure status or an
            // exception, including a null handle after a failed Open.
            Logger.GetInstance().Debug("In");
                uint written = 0;
            try
            {
                try
                {
                    // The probe opens the device itself when the handle is missing or closed.
                    USB.GetWriteBufferStatus();
                }
                catch
                {
                    USB.Open();
                }
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                {
                    USB.Open();
                }
                if (ftdiDevice.Write(data, size, ref written) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return 0;
                }
            }
            catch
            {
            }
            Logger.GetInstance().Debug("Out - Written: " + written.ToString());
            return (int)written;
        }

        /// <summary>
        /// Recibe un array de datos por USB del NORDEREN-254
        /// </summary>
        /// <param name="data">información recibida</param>
        /// <param name="size">número de datos a recibir</param>
        /// <returns>número de datos efectivamente recibidos</returns>
        public static int Read(byte[] data, int size)
        {
            // Returns the number of bytes actually read, or 0 on error.
            uint read = 0;
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                {
                    USB.Open();
                }
                if (ftdiDevice.Read(data, (uint)size, ref read) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return 0;
                }
            }
            catch
            {
            }
            return (int)read;
        }

        public static int GetReadBufferStatus()
        {
            // Reports bytes waiting in the receive queue. Errors return 0, so polling callers
            // treat them as "nothing waiting".
            uint waiting = 0;
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                {
                    USB.Open();
                }
                if (ftdiDevice.GetRxBytesAvailable(ref waiting) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return 0;
                }
            }
            catch
            {
            }
            return (int)waiting;
        }      

        public static int GetWriteBufferStatus()
        {
            Logger.GetInstance().Debug("In");
            // Reports bytes still queued for sending, 0 on error.
            uint waiting = 0;
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                {
                    USB.Open();
                }
                if (ftdiDevice.GetTxBytesWaiting(ref waiting) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    return 0;
                }
            }
            catch
            {
            }
            Logger.GetInstance().Debug("Out - Queue: " + waiting.ToString());
            return (int)waiting;
        }

        public static void CleanReadBuffer()
        {
            // Reads and discards until the queue reports empty. It keeps going while the device
            // keeps sending, and stops at the first error, since that reads as 0.
            int retrieved = 0;
            try
            {
                do
                {
                    retrieved = USB.GetReadBufferStatus();
                    if (retrieved != 0)
                    {
                        USB.Read(new byte[retrieved], retrieved);
                    }
                } while (retrieved != 0);
            }
            catch
            {
            }
        }

        public static void Purge()
        {
            // Clears the driver's receive and transmit buffers without reading, unlike
            // CleanReadBuffer.
            try
            {
                if (ftdiDevice == null || !ftdiDevice.IsOpen)
                {
                    USB.Open();
                }

                ftdiDevice.Purge(FTD2XX_NET.FTDI.FT_PURGE.FT_PURGE_RX);
                ftdiDevice.Purge(FTD2XX_NET.FTDI.FT_PURGE.FT_PURGE_TX);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cierra el dispositivo FTDI. Es necesario invocar a este método. Si no quedan "sockets" abiertos del mismo dispositivo.
        /// </summary>
        private static void Close()
        {
            // Nulling the handle makes the next operation call Open.
            if (ftdiDevice != null && ftdiDevice.IsOpen)
            {
                ftdiDevice.Close();
            }
            ftdiDevice = null;
        }

        private static bool CheckDriver()
        {
            // Only a found driver is cached; a missing one is looked for again on every Open.
            if (driver)
            {
                return true;
            }
            // Checks for FTD2XX.DLL in the Windows system folder.
            driver = System.IO.File.Exists(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "FTD2XX.DLL"));
            return driver;
        }
    }
}
