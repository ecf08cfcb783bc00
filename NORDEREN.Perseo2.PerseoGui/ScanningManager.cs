/*
 * Drives single-switch scanning: a UI timer moves a highlight across Elements, and a switch press
 * picks the highlighted element. Press and release events feed a three-state machine. A press then
 * release from OFF starts scanning, a press while scanning stops the timer and starts the
 * highlighted element's action, and the next release stops that action. Init must run once to
 * attach the tick handler, and Elements must not be empty when scanning starts.
 */
using NORDEREN.Perseo2.libperseo;
using NORDEREN.Perseo2.PerseoGui.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class ScanningManager : IDisposable
    {
        /// <summary>
        /// Number of full passes over the list before scanning stops; with 4 elements, the timer
        /// stops on the 12th tick with nothing highlighted.
        /// </summary>
        private static readonly int maxVueltasBarrido = 3;

        // A UI timer: its ticks run on the UI thread, as the switch handlers and the highlighted
        // buttons do.
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private EstadosBarrido estado;
        private int vueltaBarrido;
        private int celdaBarrido;
        /// <summary>
        /// Index of the element whose action is running, or -1 for none.
        /// </summary>
        private int celdaAccion = -1;

        public List<IScanningElement> Elements { get; set; }

        public ScanningManager()
        {
            Elements = new List<IScanningElement>();
        }

        public void Init()
        {
            timer.Tick += new EventHandler(timer_Tick);
        }

        public void Stop()
        {
            ScanningStop();
        }


        /// <summary>
        /// The setting is read on every event, so turning scanning off makes both presses and
        /// releases be ignored at once.
        /// </summary>
        public void SwitchPressed()
        {
            if (!Settings.Default.ScanningEnabled)
                return;

            BarridoAutoPressed();        
        }

        public void SwitchReleased()
        {
            if (!Settings.Default.ScanningEnabled)
                return;

            BarridoAutoReleased();
        }


        private void timer_Tick(object sender, EventArgs e)
        {
            ScanningNext();
        }



        /// <summary>
        /// A press in WAIT changes nothing: the first press only arms the scan, which begins on its
        /// release.
        /// </summary>
        private void BarridoAutoPressed()
        {
            switch (estado)
            {
                case EstadosBarrido.OFF: 
                    estado = EstadosBarrido.WAIT;
                    break;
                case EstadosBarrido.ON: 
                    estado = EstadosBarrido.OFF;
                    ActionStart();
                    break;
            }
        }


        /// <summary>
        /// A release while ON changes nothing; only the WAIT and OFF states react.
        /// </summary>
        private void BarridoAutoReleased()
        {
            switch (estado)
            {
                case EstadosBarrido.OFF: 
                    ActionEnd();
                    break;
                case EstadosBarrido.WAIT: 
                    estado = EstadosBarrido.ON;
                    ScanningStart();
                    break;
            }
        }


        private void ScanningStart()
        {
            // Forms timer interval in milliseconds; it must be at least 1.
            timer.Interval = Perseo.Instance.User.Interval;

            vueltaBarrido = 0;
            celdaBarrido = 0;

            // The first element is lit at once, before the first tick.
            Elements[celdaBarrido].Highlighted = true;

            timer.Start();
        }



        private void ScanningNext()
        {
            Elements[celdaBarrido].Highlighted = false;
            celdaBarrido++;
            if (celdaBarrido >= Elements.Count)
            {
                vueltaBarrido++;
                celdaBarrido = 0;
                // Each wrap counts one pass; on the last pass nothing is lit again before scanning
                // stops.
                if (vueltaBarrido >= maxVueltasBarrido)
                {
                    ScanningStop();
                    return;
                }
                else
                {
                    Elements[celdaBarrido].Highlighted = true;
                }
            }
            else
            {
                Elements[celdaBarrido].Highlighted = true;
            }
        }



        /// <summary>
        /// Leaves the current highlight as it is and returns the state to OFF.
        /// </summary>
        private void ScanningStop()
        {
            timer.Stop();

            celdaBarrido = 0;
            estado = EstadosBarrido.OFF;
        }



        private void ActionStart()
        {
            // Saved first, because ScanningStop resets celdaBarrido to 0; the chosen element stays
            // highlighted while its action runs.
            celdaAccion = celdaBarrido;
            ScanningStop();

            Elements[celdaAccion].Start();
        }



        private void ActionEnd()
        {
            // A release with no action started (a repeated one, or one after the scan was
            // stopped) stops nothing.
            if (celdaAccion != -1)
                Elements[celdaAccion].Stop();
            celdaAccion = -1;
        }


        /// <summary>
        /// Un-highlights every element and drops the timer and the list, so the manager cannot be
        /// used afterwards.
        /// </summary>
        public void Dispose()
        {
            if (timer != null)
                timer.Dispose();

            if (Elements != null)
            {
                foreach (IScanningElement element in Elements)
                {
                    element.Highlighted = false;
                }
            }

            timer = null;
            Elements = null;
        }



        private enum EstadosBarrido
        {
            OFF = 0,
            WAIT = 1,
            ON = 2
        }

    }
}
