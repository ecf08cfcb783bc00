/*
 * Record builds a time-stamped file name and opens the input at 44.1 kHz mono. It streams each
 * captured buffer into a WaveFileWriter. Stop ends capture, and RecordingStopped then disposes the
 * writer. OK is enabled only after a recording has stopped. Closing the form while recording stops
 * it first, so the file is completed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NAudio.Wave;
using NORDEREN.libUtil;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Records the microphone chosen in the options (WaveInDeviceName, else the first one) into a
    /// new WAV file in the user folder; FileName names it after OK.
    /// </summary>
    public class FormEditAudioRecord : Form
    {
        private Button buttonRecord;
        private Button buttonStop;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelState;
        private WaveInEvent waveIn;
        private WaveFileWriter writer;

        public string FileName { get; private set; }

        public FormEditAudioRecord()
        {
            InitializeComponent();
        }

        private void buttonRecord_Click(object sender, EventArgs e)
        {
            // The name is "rec" followed by the 14-digit timestamp. It is set before the try block
            // so the catch can delete the file.
            FileName = Path.Combine(Perseo.PATH_USER, "rec" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".wav");
            try
            {
                waveIn = new WaveInEvent { WaveFormat = new WaveFormat(44100, 1) };
                // IndexOf gives -1 when the saved device name is not listed, and Math.Max turns
                // that into device 0.
                waveIn.DeviceNumber = Math.Max(0, AudioDMX.WaveInDevices().IndexOf(Properties.Settings.Default.WaveInDeviceName));
                writer = new WaveFileWriter(FileName, waveIn.WaveFormat);
                // Only BytesRecorded bytes of each buffer hold audio.
                waveIn.DataAvailable += (s, a) => writer.Write(a.Buffer, 0, a.BytesRecorded);
                // Disposing the WaveFileWriter writes the final sizes into the WAV header; without
                // it the file would be incomplete.
                waveIn.RecordingStopped += (s, a) => writer.Dispose();
                waveIn.StartRecording();
            }
            catch (Exception ex)
            {
                Logger.GetInstance().Error(ex.ToString());
                // Clearing waveIn keeps FormClosing from calling Stop on a failed start.
                waveIn = null;
                writer?.Dispose();
                // Removes the file that the writer may already have created.
                File.Delete(FileName);
                MessageBox.Show(ex.Message, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            buttonRecord.Enabled = buttonOK.Enabled = false;
            buttonStop.Enabled = true;
            labelState.Text = "Recording...";
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // StopRecording raises RecordingStopped, which closes the writer.
            waveIn.StopRecording();
            waveIn.Dispose();
            waveIn = null;
            buttonRecord.Enabled = buttonOK.Enabled = true;
            buttonStop.Enabled = false;
            labelState.Text = Path.GetFileName(FileName);
        }

        private void FormEditAudioRecord_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers Cancel, Escape and the close box while a recording is running.
            if (waveIn != null) buttonStop_Click(sender, e);
        }

        private void InitializeComponent()
        {
            this.buttonRecord = new Button { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(90, 25), Text = "Record" };
            this.buttonStop = new Button { Location = new System.Drawing.Point(108, 12), Size = new System.Drawing.Size(90, 25), Text = "Stop", Enabled = false };
            this.labelState = new Label { Location = new System.Drawing.Point(12, 50), Size = new System.Drawing.Size(276, 20) };
            this.buttonOK = new Button { Location = new System.Drawing.Point(132, 80), Size = new System.Drawing.Size(75, 25), Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
            this.buttonCancel = new Button { Location = new System.Drawing.Point(213, 80), Size = new System.Drawing.Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.buttonRecord.Click += new EventHandler(this.buttonRecord_Click);
            this.buttonStop.Click += new EventHandler(this.buttonStop_Click);
            this.Controls.AddRange(new Control[] { this.buttonRecord, this.buttonStop, this.labelState, this.buttonOK, this.buttonCancel });
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(300, 117);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormEditAudioRecord";
            this.Text = "Record sound";
            this.FormClosing += new FormClosingEventHandler(this.FormEditAudioRecord_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
