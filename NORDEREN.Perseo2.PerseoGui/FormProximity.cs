/*
 * Writes a proximity ID to a card and confirms it through a card reader. When the form is first
 * shown it starts a reader and subscribes to its read event. cardReader_CardRead handles each
 * read: it unsubscribes while it decides, and subscribes again when the user must present another
 * card. A card already holding the ID confirms success, special cards are refused, blank cards are
 * written at once, and cards with another ID are overwritten only after a yes. Dialogs and closing
 * run through Invoke on the form's thread, and closing the form unsubscribes from the reader.
 */
using System;
using System.Windows.Forms;
using NORDEREN.libMiFare;
using NORDEREN.libUtil;

namespace NORDEREN.Perseo2.PerseoGui
{
  /// <summary>
  /// Formulario que contendrá la lógica para la escritura de proximidad de la tarjeta.
  /// </summary>
  public class FormProximity : Form
  {
    MiFareCardReader cardReader;
    ulong IdProximity;
    /// <summary>
    /// Makes FormProximity_Shown start the reader only once. It is set only after a successful
    /// start.
    /// </summary>
    bool alreadyShown;

    /// <summary>
    /// Constructor base.
    /// </summary>
    public FormProximity(ulong idProximity, string type)
    {
      InitializeComponent();
      this.IdProximity = idProximity;
      this.labelProximity.Text = string.Format(Properties.Resources.LabelProximity, type);
    }

    private void cardReader_CardRead(ulong value)
    {
      // Unsubscribing first keeps further reads from being handled while a dialog is open. The
      // branches that wait for another card subscribe again.
      cardReader.CardRead -= cardReader_CardRead;

      if (value == IdProximity)
      {
        Invoke((Action)(() =>
        {
          MessageBox.Show(Properties.Resources.MsgProximityWritten, Properties.Resources.MsgProximityTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
          this.Close();
        }));

      }
      else if (value >= (ulong)CardManager.SpecialCards.Stop && value <= (ulong)CardManager.SpecialCards.Switch9) // Tarjetas especiales
      {
        // Special cards, with IDs from Stop to Switch9, are not overwritten: the user is warned
        // and the next read is awaited.
        Invoke((Action)(() =>
        {
          MessageBox.Show(Properties.Resources.MsgProximitySpecial, Properties.Resources.MsgProximityTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          cardReader.CardRead += cardReader_CardRead;
        }));
      }
      else if (value == (ulong)CardManager.SpecialCards.Empty) // Tarjetas en blanco
      {
        // A blank card is written without asking. WriteCard shows the outcome itself, and the form
        // then closes whatever the result.
        this.WriteCard(IdProximity);
        Invoke((Action)(() =>
        {
          this.Close();
        }));
      }
      else // Otro ID
      {
        Invoke((Action)(() =>
        {
          // Another ID is overwritten only after Yes; No leaves the card alone and waits for the
          // next read.
          if (MessageBox.Show(Properties.Resources.MsgProximityOtherID +
                      System.Environment.NewLine +
                      Properties.Resources.MsgProximityOverwrite,
                      Properties.Resources.MsgProximityTitle,
                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
          {
            this.WriteCard(IdProximity);
            this.Close();
          }
          else
          {
            cardReader.CardRead += cardReader_CardRead;
          }
        }));
      }
    }

    private void WriteCard(ulong value)
    {
      // A new writer with the configured card key is made for each write. Its boolean result
      // chooses between the success and error messages.
      MiFareCardWriter writer = new MiFareCardWriter(Properties.Settings.Default.CardKey);
      if (writer.Write(value))
      {
        Invoke((Action)(() =>
        {
          MessageBox.Show(Properties.Resources.MsgProximityWritten, Properties.Resources.MsgProximityTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }));
      }
      else
      {
        Invoke((Action)(() =>
        {
          MessageBox.Show(Properties.Resources.MsgProximityError, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }));
      }
    }

    private void FormProximity_Shown(object sender, EventArgs e)
    {
      if (alreadyShown)
      {
        return;
      }

      try
      {
        cardReader = new MiFareCardReader(Properties.Settings.Default.CardKey);
        cardReader.CardRead += cardReader_CardRead;
        // A failed start is raised as an exception so it takes the same log, message and close
        // path as creation errors.
        if (!cardReader.Start())
        {
          throw new Exception("Non VELDAREX Proximity PC/SC Card Reader detected");
        }

        alreadyShown = true;
      }
      catch (Exception ex)
      {
        // Hidden before the error message so that only the message box stays visible.
        this.Hide();
        Logger.GetInstance().Error(ex.ToString());
        MessageBox.Show(Properties.Resources.MsgProximityException, Properties.Resources.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Close();
      }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void FormProximity_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Stops reads from reaching the form after it has closed; a reader that could not be
      // created has none to stop.
      if (cardReader != null)
        cardReader.CardRead -= cardReader_CardRead;
    }

    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureBoxProximity;
    private System.Windows.Forms.Label labelProximity;
    private System.Windows.Forms.Button buttonCancel;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProximity));
      this.pictureBoxProximity = new System.Windows.Forms.PictureBox();
      this.labelProximity = new System.Windows.Forms.Label();
      this.buttonCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProximity)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureBoxProximity
      // 
      resources.ApplyResources(this.pictureBoxProximity, "pictureBoxProximity");
      this.pictureBoxProximity.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.pictureBoxProximity.BackgroundImage = Properties.Resources.rfidIlus;
      this.pictureBoxProximity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pictureBoxProximity.Name = "pictureBoxProximity";
      this.pictureBoxProximity.TabStop = false;
      // 
      // labelProximity
      // 
      resources.ApplyResources(this.labelProximity, "labelProximity");
      this.labelProximity.Name = "labelProximity";
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // FormProximity
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.labelProximity);
      this.Controls.Add(this.pictureBoxProximity);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormProximity";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.TopMost = true;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProximity_FormClosing);
      this.Shown += new System.EventHandler(this.FormProximity_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProximity)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
