/*
 * Maps input codes 0–8 onto the PerseoButtons inside the first control of the selected tab, for
 * both press and release. Press and Release are called in pairs. A press is ignored while an
 * earlier one has not been released, so at most one button is held down. Codes 0–5 act on the
 * child with that index. Code 6 drives the ScanningManager. Code 7 picks a random child, and code
 * 8 steps through the children in turn. The random and stepped indices are stored between press
 * and release, so that Release acts on the same button that Press did. Refresh and the tab-change
 * handler both rebuild the scanning element list from the tab that is showing.
 */
using NORDEREN.libUtil;
using NORDEREN.Perseo2.PerseoGui.src;
using System;
using System.Windows.Forms;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class Access
    {
        /// <summary>
        /// Has the same signature as Press and Release, so either can re-enter itself through
        /// Control.Invoke on the UI thread.
        /// </summary>
        private delegate void EventInvoker(int button);
        //Botones 

        private const int BUT_DIR0 = 0;
        private const int BUT_DIR1 = 1;
        private const int BUT_DIR2 = 2;
        private const int BUT_DIR3 = 3;
        private const int BUT_DIR4 = 4;
        private const int BUT_DIR5 = 5;
        /// <summary>
        /// Codes below BUT_SCAN are used directly as child indices in PressOK and ReleaseOK.
        /// </summary>
        private const int BUT_SCAN = 6;
        private const int BUT_RAND = 7;
        private const int BUT_NEXT = 8;

        /// <summary>
        /// Child index chosen when BUT_RAND is pressed, kept so that the release raises that same
        /// button.
        /// </summary>
        private int rand;
        /// <summary>
        /// Position in the stepped sequence; it advances only when BUT_NEXT is released.
        /// </summary>
        private int next;
        private TabControl tabControl;
        private ScanningManager scanningManager;
        /// <summary>
        /// Set by Press and cleared by Release; while it is set, further presses are dropped.
        /// </summary>
        private bool isPressed;
        /// <summary>
        /// When false, Press and Release return at once and isPressed is left unchanged.
        /// </summary>
        public bool Enabled { get; set; }
        
        Random dado = new Random();
        public Access(TabControl tabControl)
        {
            Enabled = true;
            Refresh(tabControl);
        }
        /// <summary>
        /// Each call replaces the ScanningManager with a new instance and rebinds the tab control;
        /// Init runs only after the element list has been filled.
        /// </summary>
        public void Refresh(TabControl tabControl)
        {
            scanningManager = new ScanningManager();
            this.tabControl = tabControl;
            // As on a change of tab, the step sequence restarts at the first button.
            next = 0;
            this.tabControl.SelectedIndexChanged -= tabControl_SelectedIndexChanged;//to avoid duplicate handlers
            this.tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
            // With no tab selected, or no tab at all (Mono then still reports index 0), the
            // scanning list stays empty. Every child must be a PerseoButton, or the cast throws.
            if (tabControl.SelectedIndex != -1 && tabControl.TabCount > 0)
                for (int i = 0; i < tabControl.SelectedTab.Controls[0].Controls.Count; i++)
                {
                    scanningManager.Elements.Add((PerseoButton)tabControl.SelectedTab.Controls[0].Controls[i]);
                }
            scanningManager.Init();
        }
        public void Press(int button)
        {
            if (!Enabled) return;
            Logger.GetInstance().Debug("In");
            // When called off the UI thread, the method re-runs itself synchronously there, and
            // the gate and the action run only in that second call.
            if (tabControl.InvokeRequired)
            {
                tabControl.Invoke(new EventInvoker(Press), new object[] { button });
                Logger.GetInstance().Debug("Out - InvokeRequired");
                return;
            }
            if (isPressed)
            {
                Logger.GetInstance().Debug("Out - isPressed");
                return;
            }
            // The flag is set before PressOK, so it stays set even if the action throws and is
            // swallowed.
            isPressed = true;
            PressOK(button);
            Logger.GetInstance().Debug("Out");
        }
        public void Release(int button)
        {
            if (!Enabled) return;
            Logger.GetInstance().Debug("In");
            if (tabControl.InvokeRequired)
            {
                tabControl.Invoke(new EventInvoker(Release), new object[] { button });
                Logger.GetInstance().Debug("Out - InvokeRequired");
                return;
            }
            // The flag is cleared after the action, and also when no matching press was recorded.
            ReleaseOK(button);
            isPressed = false;
            Logger.GetInstance().Debug("Out");
        }
        private void PressOK(int button)
        {
            Logger.GetInstance().Debug("In");
            // Failures are ignored: for example, BUT_DIR5 on a tab with four children throws an
            // index error here and nothing happens.
            try
            {
                switch (button)
                {
                    case BUT_DIR0:
                    case BUT_DIR1:
                    case BUT_DIR2:
                    case BUT_DIR3:
                    case BUT_DIR4:
                    case BUT_DIR5: ((PerseoButton)tabControl.SelectedTab.Controls[0].Controls[button]).Down(); break; 
                    case BUT_SCAN:
                        ScanningTCPController.SendScanningPush();
                        scanningManager.SwitchPressed();
                        break; 
                    case BUT_RAND:
                        // The upper bound is exclusive: with six children this yields 0 to 5.
                        rand = dado.Next(0, tabControl.SelectedTab.Controls[0].Controls.Count);
                        ((PerseoButton)tabControl.SelectedTab.Controls[0].Controls[rand]).Down(); 
                        break; 
                    case BUT_NEXT:
                        ((PerseoButton)tabControl.SelectedTab.Controls[0].Controls[next]).Down(); 
                  break;

                }
            }
            catch (Exception) { }
            Logger.GetInstance().Debug("Out");

        }
        private void ReleaseOK(int button)
        {
            Logger.GetInstance().Debug("In");

            // The same index errors are caught here, but their message is written to the console.
            try {
                switch (button)
                {
                    case BUT_DIR0:
                    case BUT_DIR1:
                    case BUT_DIR2:
                    case BUT_DIR3:
                    case BUT_DIR4:
                    case BUT_DIR5: ((PerseoButton)tabControl.SelectedTab.Controls[0].Controls[button]).Up();break;
                    case BUT_SCAN: scanningManager.SwitchReleased(); break;
                    case BUT_RAND: ((PerseoButton)tabControl.SelectedTab.Controls[0].Controls[rand]).Up();break;
                    case BUT_NEXT:
                        // The button is taken before next advances, so the one pressed is the one
                        // raised. With 3 children and next = 2, button 2 goes up and next becomes
                        // (2 + 1) % 3 = 0.
                        PerseoButton nextButton = (PerseoButton)tabControl.SelectedTab.Controls[0].Controls[next];
                        next = (next + 1) % tabControl.SelectedTab.Controls[0].Controls.Count;

                    nextButton.Up();
                    break; 
                }
            }catch(Exception ex) { Console.Write(ex.Message); }
            Logger.GetInstance().Debug("Out");

        }

        /// <summary>
        /// Resets the step, stops scanning, unhighlights and drops the old elements, then loads the
        /// new tab's buttons. Unlike Refresh, it does not call Init.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            next = 0;
            scanningManager.Stop();
            if (scanningManager.Elements != null)
            {
                foreach (var element in scanningManager.Elements)
                    element.Highlighted = false;
                scanningManager.Elements.Clear();
            }
            if (tabControl.SelectedIndex != -1 && tabControl.TabCount > 0)
                for (int i = 0; i < tabControl.SelectedTab.Controls[0].Controls.Count; i++)
                {
                    scanningManager.Elements.Add((PerseoButton)tabControl.SelectedTab.Controls[0].Controls[i]);
                }
        }

    }
}
