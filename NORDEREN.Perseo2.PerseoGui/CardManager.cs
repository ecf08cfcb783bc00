/*
 * Turns values read from MiFare cards into application actions. The reader is built with a key
 * taken from settings. If building it fails, the reader is left null and Start and Stop do
 * nothing. Values defined in SpecialCards stop the user, step the volume, or act as switch inputs
 * 0–8. Any other value is looked up by Rfid, first among the current scenes and then among all of
 * the user's scenes. A matching scene is jumped to, and a matching cell is played briefly. Every
 * action except volume is wrapped in Parent.Invoke.
 */
using NORDEREN.libMiFare;
using NORDEREN.Perseo2.libperseo;
using System;
using System.Threading;

namespace NORDEREN.Perseo2.PerseoGui
{
    public class CardManager
    {

        /// <summary>
        /// The underlying type must stay ulong, because CardReader_CardRead passes a ulong to
        /// Enum.IsDefined, which rejects a value of a different integral type.
        /// </summary>
        public enum SpecialCards : ulong
        {
            Empty = 0,
            Stop = 1,
            VolUp = 2,
            VolDown = 3,
            /// <summary>
            /// Leading zeros are plain decimal in C#, so Switch1 to Switch9 are the contiguous
            /// values 4 to 12 that ProcessSpecialCard's subtraction relies on.
            /// </summary>
            Switch1 = 04,
            Switch2 = 05,
            Switch3 = 06,
            Switch4 = 07,
            Switch5 = 08,
            Switch6 = 09,
            Switch7 = 10,
            Switch8 = 11,
            Switch9 = 12,
        }

        /// <summary>
        /// Number of single volume steps applied for each VolUp or VolDown card.
        /// </summary>
        private const int VOLUME_STEPS = 5;

        readonly FormPpal Parent;
        readonly NORDEREN.libMiFare.MiFareCardReader CardReader;
        readonly Volume volume;
        readonly Perseo perseo = Perseo.Instance;

        public CardManager(FormPpal parent)
        {
            this.Parent = parent;
            volume = new Volume(Parent.Handle);
            // If the reader cannot be built, CardReader stays null, and the null-conditional calls
            // in Start and Stop skip it.
            try
            {
                CardReader = new NORDEREN.libMiFare.MiFareCardReader(Properties.Settings.Default.CardKey);
                CardReader.CardRead += CardReader_CardRead;
            }
            catch
            {
                CardReader = null;
            }
        }
        public void Start()
        {
            CardReader?.Start();
        }
        public void Stop()
        {
            CardReader?.Stop();
        }
        private void CardReader_CardRead(ulong value)
        {
            // Value 0 is defined as Empty, so it is routed here and does nothing.
            if (Enum.IsDefined(typeof(SpecialCards), value))//es una tarjeta especial
            {
                ProcessSpecialCard((SpecialCards)value);
            }
            else
            {
                ProcessNormalCard(value);
            }

        }
        private void ProcessSpecialCard(SpecialCards card)
        {
            switch (card)
            {
                case SpecialCards.Empty: break;
                case SpecialCards.Stop: Parent.Invoke(new Action(() => { perseo.User.Stop(true); })); break;
                case SpecialCards.VolUp:
                    for (int i = 0; i < VOLUME_STEPS; i++)
                    {
                        volume.Up();
                    }
                    break;
                case SpecialCards.VolDown:
                    for (int i = 0; i < VOLUME_STEPS; i++)
                    {
                        volume.Down();
                    }
                    break;
                case SpecialCards.Switch1:
                case SpecialCards.Switch2:
                case SpecialCards.Switch3:
                case SpecialCards.Switch4:
                case SpecialCards.Switch5:
                case SpecialCards.Switch6:
                case SpecialCards.Switch7:
                case SpecialCards.Switch8:
                case SpecialCards.Switch9:
                    // Converts the card into a zero-based input index: Switch3 (6) minus Switch1
                    // (4) gives input 2.
                    Parent.Invoke(new Action(() => { Parent.input.InputPressed((int)card - (int)SpecialCards.Switch1); })); break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Stops at the first match. The found flag ends the inner and outer loops, and it also
        /// skips the second pass over all of the user's scenes.
        /// </summary>
        private void ProcessNormalCard(ulong value)
        {
            bool found = false;
            for (int i = 0; i < Parent.getCurrentEscenas().Count && !found; i++)
            {
                Escena esc = Parent.getCurrentEscenas()[i];
                if (esc.Rfid == value)
                {
                    //es una escena
                    found = true;
                    // The index is looked up in the user's full scene list rather than the current
                    // list, so Jump receives a position in perseo.User.Escenas.
                    Parent.Invoke(new Action(() => { Parent.Jump(perseo.User.Escenas.IndexOf(esc)); }));
                }
                else
                {
                    for (int j = 0; j < esc.Celdas.Count && !found; j++)
                    {
                        Celda cel = esc.Celdas[j];
                        if (cel.Rfid == value)
                        {
                            //es una celda
                            found = true;

                            // Play, a 100 ms sleep and Stop all run on the UI thread, so the form
                            // is blocked for that time.
                            Parent.Invoke(new Action(() =>
                            {
                                cel.Play();
                                Thread.Sleep(100);
                                cel.Stop();
                            }));
                        }
                    }
                }
            }
            if (!found)
            {
                //no está en la escena actual
                int i = 0;
                while (i < perseo.User.Escenas.Count && !found)
                {
                    Escena esc = perseo.User.Escenas[i];
                    if (esc.Rfid == value)
                    {
                        //es una escena
                        found = true;
                        // The lambda captures i, but Invoke runs it before i++ below, so Jump gets
                        // the matching scene's index.
                        Parent.Invoke(new Action(() => { Parent.Jump(i); }));
                    }
                    else
                    {
                        for (int j = 0; j < esc.Celdas.Count && !found; j++)
                        {
                            Celda cel = esc.Celdas[j];
                            if (cel.Rfid == value)
                            {
                                //es una celda
                                found = true;

                                Parent.Invoke(new Action(() =>
                                {
                                    cel.Play();
                                    Thread.Sleep(100);
                                    cel.Stop();
                                }));

                            }
                        }
                    }
                    i++;
                }
            }
        }

    }
}
