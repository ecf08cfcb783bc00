/*
 * Shows each colour as a button's BackColor and each time in a NumericUpDown. Clicking a colour
 * button opens a ColorDialog seeded with that colour. The read-only properties are filled only by
 * OK. After Cancel they keep their defaults. Shown times range from 1 ms, fade times from 0 ms,
 * both up to 3,600,000 ms (one hour) in steps of 100.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORDEREN.Perseo2.libperseo;

namespace NORDEREN.Perseo2.PerseoGui
{
    /// <summary>
    /// Edits the two alternating colours of a DMX intermittency: each colour, how long it stays
    /// and how long the fade into it takes, in milliseconds. The values are read back after OK.
    /// </summary>
    public class FormEditAccionDMXTwoColors : Form
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonColor1;
        private Button buttonColor2;
        private NumericUpDown numericUpDownWait1;
        private NumericUpDown numericUpDownWait2;
        private NumericUpDown numericUpDownTrans1;
        private NumericUpDown numericUpDownTrans2;

        public ColorEx TransColor1 { get; private set; }
        public ColorEx TransColor2 { get; private set; }
        public decimal TimeWaitColor1 { get; private set; }
        public decimal TimeWaitColor2 { get; private set; }
        public decimal TimeTransColor1 { get; private set; }
        public decimal TimeTransColor2 { get; private set; }

        public FormEditAccionDMXTwoColors(ColorEx color1, ColorEx color2, decimal wait1, decimal wait2, decimal trans1, decimal trans2)
        {
            InitializeComponent();
            // Relies on ColorEx converting to Color here and back again in buttonOK_Click.
            buttonColor1.BackColor = color1;
            buttonColor2.BackColor = color2;
            // Setting Value outside Minimum..Maximum throws ArgumentOutOfRangeException. The waits
            // must lie between 1 and 3,600,000 and the fades between 0 and 3,600,000.
            numericUpDownWait1.Value = wait1;
            numericUpDownWait2.Value = wait2;
            numericUpDownTrans1.Value = trans1;
            numericUpDownTrans2.Value = trans2;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            // Both colour buttons share this handler, and the sender says which one to recolour.
            Button button = (Button)sender;
            ColorDialog colorDialog = new ColorDialog { Color = button.BackColor };
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // On Cancel in the dialog the button keeps its previous colour.
                button.BackColor = colorDialog.Color;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The properties are written only here, so they hold values only after OK.
            TransColor1 = buttonColor1.BackColor;
            TransColor2 = buttonColor2.BackColor;
            TimeWaitColor1 = numericUpDownWait1.Value;
            TimeWaitColor2 = numericUpDownWait2.Value;
            TimeTransColor1 = numericUpDownTrans1.Value;
            TimeTransColor2 = numericUpDownTrans2.Value;
            DialogResult = DialogResult.OK;
        }

        private NumericUpDown NewTime(int x, int y, int minimum)
        {
            // 3,600,000 ms is one hour. The caller chooses the minimum: 1 for shown times, 0 for
            // fades.
            return new NumericUpDown { Location = new Point(x, y), Size = new Size(80, 20), Minimum = minimum, Maximum = 3600000, Increment = 100 };
        }

        private void InitializeComponent()
        {
            this.buttonColor1 = new Button { Location = new Point(12, 35), Size = new Size(80, 25), FlatStyle = FlatStyle.Flat };
            this.buttonColor2 = new Button { Location = new Point(12, 70), Size = new Size(80, 25), FlatStyle = FlatStyle.Flat };
            this.numericUpDownWait1 = NewTime(110, 38, 1);
            this.numericUpDownWait2 = NewTime(110, 73, 1);
            this.numericUpDownTrans1 = NewTime(210, 38, 0);
            this.numericUpDownTrans2 = NewTime(210, 73, 0);
            this.buttonOK = new Button { Location = new Point(134, 110), Size = new Size(75, 25), Text = "OK" };
            this.buttonCancel = new Button { Location = new Point(215, 110), Size = new Size(75, 25), Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.SuspendLayout();
            this.buttonColor1.Click += new EventHandler(this.buttonColor_Click);
            this.buttonColor2.Click += new EventHandler(this.buttonColor_Click);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.Controls.AddRange(new Control[] {
                new Label { Location = new Point(12, 12), AutoSize = true, Text = "Colour" },
                new Label { Location = new Point(110, 12), AutoSize = true, Text = "Shown (ms)" },
                new Label { Location = new Point(210, 12), AutoSize = true, Text = "Fade in (ms)" },
                this.buttonColor1, this.buttonColor2, this.numericUpDownWait1, this.numericUpDownWait2,
                this.numericUpDownTrans1, this.numericUpDownTrans2, this.buttonOK, this.buttonCancel });
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(305, 147);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "FormEditAccionDMXTwoColors";
            this.Text = "Two colours";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
