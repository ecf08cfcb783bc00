/*
 * Edits an infrared action in a dialog: on load it copies the inherited action's name, signal
 * mode, signals and duration into the controls. The user can record signals through the shared
 * central device instance and play them back. OK builds a new action from the controls. Recording
 * is a three-step exchange: Rec disables the buttons of the active mode and remembers that mode in
 * elQue, then starts an asynchronous recording. Its completion callback, bj254_IrRecCompleted,
 * stores the result by elQue and restores the buttons. Cancel restores the buttons and asks the
 * device to stop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORDEREN.Perseo2.PerseoGui.Properties;
using NORDEREN.Perseo2.libperseo;
using NORDEREN.libUtil;
using NORDEREN.CentralDeviceV2;

namespace NORDEREN.Perseo2.PerseoGui
{
    public partial class FormEditAccionIR : FormEditAccion
    {
        /// <summary>
        /// Holds the signal of standard mode and also the Par signal of par/impar mode, so a signal
        /// recorded in one mode is still there after switching to the other; null until loaded or
        /// recorded.
        /// </summary>
        private List<int> IRPar;
        private List<int> IRImpar;
        /// <summary>
        /// Names the mode of the recording in progress ("STANDARD", "PAR" or "IMPAR") so the
        /// completion callback knows which list to fill; null when no recording is pending.
        /// </summary>
        private string elQue;

        public FormEditAccionIR()
        {
            InitializeComponent();
            // While hidden, nothing in this form checks the option, so buttonOK_Click never takes
            // its -1 branch.
            radioButtonMantenerIR.Visible = false;
        }
        private void FormEditAccion_Load(object sender, EventArgs e)
        {
            // Reads the action held by the base form, which has to be set before the form loads.
            textBoxName.Text = accion.Name;
            llenarIR();
        }
        /// <summary>
        /// Sets the mode radios and button states from the loaded action. Test buttons are enabled
        /// only when the matching signal exists.
        /// </summary>
        private void llenarIR()
        {
            if (accion.Code == Accion.CODE_IR_PAR_IMPAR)
            {
                // This assignment raises radioButtonsTipoIR_CheckedChanged before the lists are
                // filled, so the handler leaves the test buttons disabled; the lines below enable
                // them once the signals are known.
                radioButtonParImparIR.Checked = true;
                buttonGrabarImpar.Enabled = buttonGrabarPar.Enabled = labelImpar.Enabled = labelPar.Enabled =
                    true;
                buttonProbarImpar.Enabled = buttonProbarPar.Enabled = false;
                if (accion.Ir != null && accion.Ir.Par != null && accion.Ir.Par.Count != 0)
                {
                    // Builds a new list from the stored signal, so the form works on its own list
                    // and the action is only replaced on OK.
                    IRPar = new List<int>(accion.Ir.Par.ToArray());
                    buttonProbarPar.Enabled = true;
                }
                if (accion.Ir != null && accion.Ir.Impar != null && accion.Ir.Impar.Count != 0)
                {
                    IRImpar = new List<int>(accion.Ir.Impar.ToArray());
                    buttonProbarImpar.Enabled = true;
                }
                radioButtonEstandardIR.Checked = false;
                buttonGrabar.Enabled = buttonProbar.Enabled = false;
            }
            else
            {
                // This radio starts checked from the designer, so this assignment raises no
                // CheckedChanged when the form first loads.
                radioButtonEstandardIR.Checked = true;
                buttonGrabar.Enabled = true;
                buttonProbar.Enabled = false;
                // In standard mode only the Par list of the action is read.
                if (accion.Ir != null && accion.Ir.Par != null && accion.Ir.Par.Count != 0)
                {
                    IRPar = new List<int>(accion.Ir.Par.ToArray());
                    buttonProbar.Enabled = true;
                }
                radioButtonParImparIR.Checked = false;
                buttonGrabarImpar.Enabled = buttonGrabarPar.Enabled = labelImpar.Enabled = labelPar.Enabled = 
                    buttonProbarImpar.Enabled = buttonProbarPar.Enabled = false;
            }
            radioButtonMantenerIR.Enabled = MantenerEnabled;

            // Duration is in milliseconds: -1 and 0 both select the once option, and any other
            // value selects the timed option, e.g. 2500 shows 2.5 seconds. Setting Value throws if
            // the result lies outside the control's Minimum and Maximum.
            switch (accion.Duration)
            {
                case -1:
                    radioButtonMantenerIR.Checked = false;
                    radioButtonUnaVezIR.Checked = true;
                    radioButtonDuracionIR.Checked = false;
                    break;
                case 0:
                    radioButtonUnaVezIR.Checked = true;
                    radioButtonMantenerIR.Checked = radioButtonDuracionIR.Checked = false;
                    break;
                default:
                    radioButtonDuracionIR.Checked = true;
                    radioButtonMantenerIR.Checked = radioButtonUnaVezIR.Checked = false;
                    numericUpDownTIR.Value = ((decimal)accion.Duration) / 1000;
                    break;
            }
            // Repeats what radioButtonsIR_CheckedChanged does, for the case where no radio
            // actually changed state and the handler did not run.
            numericUpDownTIR.Enabled = radioButtonDuracionIR.Checked;
            labelSegundosIR.Enabled = radioButtonDuracionIR.Checked;
        }       
        /// <summary>
        /// Shared by the three duration radios; only the timed option enables the seconds input.
        /// </summary>
        private void radioButtonsIR_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownTIR.Enabled = radioButtonDuracionIR.Checked;
            labelSegundosIR.Enabled = radioButtonDuracionIR.Checked;
        }
        /// <summary>
        /// Shared by both mode radios, so it runs once for the radio being unchecked and once for
        /// the one being checked. The result depends only on the current state, so running it twice
        /// is harmless.
        /// </summary>
        private void radioButtonsTipoIR_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonParImparIR.Checked)
            {
                buttonGrabarImpar.Enabled = buttonGrabarPar.Enabled = labelImpar.Enabled = labelPar.Enabled = true;
                buttonProbarImpar.Enabled = buttonProbarPar.Enabled = false;
                if (IRPar != null && IRPar.Count != 0)
                {
                    buttonProbarPar.Enabled = true;
                }
                if (IRImpar != null && IRImpar.Count != 0)
                {
                    buttonProbarImpar.Enabled = true;
                }
                buttonGrabar.Enabled = buttonProbar.Enabled = false;
            }
            else
            {
                buttonGrabar.Enabled = true;
                buttonProbar.Enabled = false;
                if (IRPar != null && IRPar.Count != 0)
                {
                    buttonProbar.Enabled = true;
                }
                buttonGrabarImpar.Enabled = buttonGrabarPar.Enabled = labelImpar.Enabled = labelPar.Enabled =
                    buttonProbarImpar.Enabled = buttonProbarPar.Enabled = false;
            }
        }
        /// <summary>
        /// Standard mode keeps its signal in IRPar, so this and buttonProbarPar_Click play the same
        /// list.
        /// </summary>
        private void buttonProbar_Click(object sender, EventArgs e)
        {
            Play(IRPar);
        }
        private void buttonProbarPar_Click(object sender, EventArgs e)
        {
            Play(IRPar);
        }
        private void buttonProbarImpar_Click(object sender, EventArgs e)
        {
            Play(IRImpar);
        }
        private void buttonGrabar_Click(object sender, EventArgs e)
        {
            Rec("STANDARD");
        }
        private void buttonGrabarPar_Click(object sender, EventArgs e)
        {
            Rec("PAR");
        }
        private void buttonGrabarImpar_Click(object sender, EventArgs e)
        {
            Rec("IMPAR");
        }
        private void buttonCancelRec_Click(object sender, EventArgs e)
        {
            Cancel("STANDARD");
        }
        private void buttonCancelRecPar_Click(object sender, EventArgs e)
        {
            Cancel("PAR");
        }
        private void buttonCancelRecImpar_Click(object sender, EventArgs e)
        {
            Cancel("IMPAR");
        }
        /// <summary>
        /// An empty or missing signal is ignored. The whole form is disabled during the synchronous
        /// send so nothing else can be clicked, and it is enabled again after success or a logged
        /// and reported error.
        /// </summary>
        private void Play(List<int> ir)
        {
            if(ir == null || ir.Count == 0)
            {
                return;
            }
            Enabled = false;
            try
            {
                cdv2.Ir(ir);
            }
            catch (Exception error)
            {
                Logger.GetInstance().Error(error.ToString());
                Program.ShowError(error);
            }
            Enabled = true;
        }
        /// <summary>
        /// Disables the test and record buttons of the active mode and OK, then raises that mode's
        /// cancel button above its siblings in z-order. A string matching no case changes no
        /// buttons but still starts a recording.
        /// </summary>
        private void Rec(string que)
        {
            switch (que)
            {
                case "STANDARD":
                    buttonProbar.Enabled = false;
                    buttonGrabar.Enabled = false;
                    buttonCancelRec.Enabled = true;
                    buttonCancelRec.BringToFront();
                    buttonOK.Enabled = false;
                    break;
                case "PAR":
                    buttonProbarPar.Enabled = false;
                    buttonGrabarPar.Enabled = false;
                    buttonProbarImpar.Enabled = false;
                    buttonGrabarImpar.Enabled = false;
                    buttonCancelRecPar.Enabled = true;
                    buttonCancelRecPar.BringToFront();
                    buttonOK.Enabled = false;
                    break;
                case "IMPAR":
                    buttonProbarPar.Enabled = false;
                    buttonGrabarPar.Enabled = false;
                    buttonProbarImpar.Enabled = false;
                    buttonGrabarImpar.Enabled = false;
                    buttonCancelRecImpar.Enabled = true;
                    buttonCancelRecImpar.BringToFront();
                    buttonOK.Enabled = false;
                    break;
            }

            // Must be set before the recording starts, because the completion callback reads it.
            elQue = que;
            try
            {
                cdv2.IrRecAsync(bj254_IrRecCompleted);
            }
            catch (Exception error)
            {
                Logger.GetInstance().Error(error.ToString());
                Program.ShowError(error);
            }
        }
        private void Cancel(string que)
        {
            // The device is told to cancel only while it is recording. The buttons are reset
            // either way, the test buttons to whether their signal exists.
            if (cdv2.IsRecording)
            {
                cdv2.IrRecCancelAsync();
            }
            switch(que)
            {
                case "STANDARD":
                    // Undoes the BringToFront done in Rec for the same mode.
                    buttonCancelRec.SendToBack();
                    buttonProbar.Enabled = IRPar != null && IRPar.Count != 0;
                    buttonGrabar.Enabled = true;
                    buttonOK.Enabled = true;
                    break;
                case "PAR":
                    buttonCancelRecPar.SendToBack();
                    // In par/impar mode Rec disabled both test buttons, so both are restored here
                    // whichever half was recording.
                    buttonProbarPar.Enabled = IRPar != null && IRPar.Count != 0;
                    buttonProbarImpar.Enabled = IRImpar != null && IRImpar.Count != 0;
                    buttonGrabarPar.Enabled = true;
                    buttonGrabarImpar.Enabled = true;
                    buttonOK.Enabled = true;
                    break;
                case "IMPAR":
                    buttonCancelRecImpar.SendToBack();
                    buttonProbarImpar.Enabled = IRImpar != null && IRImpar.Count != 0;
                    buttonProbarPar.Enabled = IRPar != null && IRPar.Count != 0;
                    buttonGrabarImpar.Enabled = true;
                    buttonGrabarPar.Enabled = true;
                    buttonOK.Enabled = true;
                    break;
            }
        }
        private void bj254_IrRecCompleted(List<int> matriz)
        {
            // A null list means the recording failed. In that case no stored signal is replaced,
            // and the switch below restores the buttons of the mode that was recording.
            if(matriz == null)
            {
                MessageBox.Show(Properties.Resources.MsgBoxErrorGrabarIR, Properties.Resources.AppName,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // STANDARD and PAR both write IRPar and IMPAR writes IRImpar. An empty or null result
            // keeps the previous signal, so a failed recording loses nothing.
            switch (elQue)
            {
                case "STANDARD":
                    if (matriz != null && matriz.Count != 0)
                    {
                        IRPar = matriz;
                    }
                    buttonProbar.Enabled = IRPar != null && IRPar.Count != 0;
                    buttonGrabar.Enabled = true;
                    buttonCancelRec.SendToBack();
                    buttonOK.Enabled = true;
                    break;
                case "PAR":
                    if (matriz != null && matriz.Count != 0)
                    {
                        IRPar = matriz;
                    }
                    buttonProbarPar.Enabled = IRPar != null && IRPar.Count != 0;
                    if (IRImpar != null && IRImpar.Count != 0)
                    {
                        buttonProbarImpar.Enabled = true;
                    }
                    buttonGrabarPar.Enabled = true;
                    buttonGrabarImpar.Enabled = true;
                    buttonCancelRecPar.SendToBack();
                    buttonOK.Enabled = true;
                    break;
                case "IMPAR":
                    if (matriz != null && matriz.Count != 0)
                    {
                        IRImpar = matriz;
                    }
                    buttonProbarImpar.Enabled = IRImpar != null && IRImpar.Count != 0;
                    if (IRPar != null && IRPar.Count != 0)
                    {
                        buttonProbarPar.Enabled = true;
                    }
                    buttonGrabarPar.Enabled = true;
                    buttonGrabarImpar.Enabled = true;
                    buttonCancelRecImpar.SendToBack();
                    buttonOK.Enabled = true;
                    break;
            }
            // Cleared so a later callback without a new Rec matches no case and changes nothing.
            elQue = null;
        }
        /// <summary>
        /// Builds a fresh action instead of editing the loaded one, then hands it to the base form.
        /// In standard mode Ir is set only when IRPar exists. In par/impar mode it is set only when
        /// both lists exist; otherwise it stays as a new Accion leaves it. Both lists are copied
        /// again, so later recordings cannot change the returned action.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Accion accion = new Accion();
            accion.Name = textBoxName.Text;
            if (radioButtonEstandardIR.Checked)
            {
                accion.Code = Accion.CODE_IR;
                if(IRPar != null)
                {
                    accion.Ir = new IR(new List<int>(IRPar.ToArray()), null);
                }
            }
            else
            {
                accion.Code = Accion.CODE_IR_PAR_IMPAR;
                if (IRPar != null && IRImpar != null)
                {
                    accion.Ir = new IR(new List<int>(IRPar.ToArray()), new List<int>(IRImpar.ToArray()));
                }
            }
            if (radioButtonMantenerIR.Checked)
            {
                accion.Duration = -1;
            }
            else if (radioButtonUnaVezIR.Checked)
            {
                accion.Duration = 0;
            }
            else
            {
                // Converts seconds to milliseconds and truncates, e.g. 2.5 becomes 2500; with one
                // decimal place the product is already whole.
                accion.Duration = (int)(1000*numericUpDownTIR.Value);
            }
            base.accion = accion;
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
