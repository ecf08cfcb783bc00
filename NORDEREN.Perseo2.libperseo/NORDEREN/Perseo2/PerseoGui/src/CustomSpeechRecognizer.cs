/*
 * Drives Windows speech recognition through static state that lives across all instances. Start
 * stops any running engines, stores language, threshold, mode and the wake and sleep words, copies
 * the general commands into the user command list and builds a new engine. Each engine first loads
 * a grammar holding only the wake or sleep word. When awake, it also loads the user command
 * phrases asynchronously, and it begins listening once they are loaded. A recognized result at or
 * above the threshold either switches mode by replacing the engine or passes the text to
 * Perseo.Instance.Jumper.RunText. The remaining handlers only log.
 */
namespace NORDEREN.Perseo2.PerseoGui.src
{
    using NORDEREN.Perseo2.libperseo;
    using NORDEREN.libUtil;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Media;
    using System.Speech.Recognition;

    public class CustomSpeechRecognizer
    {
        /// <summary>
        /// Engines that StartRecognizing has created; StopAll disposes them and clears the list.
        /// Engines disposed in sre_SpeechRecognized stay here until then, so StopAll can meet
        /// disposed engines.
        /// </summary>
        private static List<SpeechRecognitionEngine> sreList = new List<SpeechRecognitionEngine>();
        /// <summary>
        /// A separate list rebuilt from the general commands by Start, so clearing it never empties
        /// commandsGeneral.
        /// </summary>
        private static List<Command> commandsUser = new List<Command>();
        private static List<Command> commandsGeneral = new List<Command>();
        private static Mode mode = Mode.off;
        private static string DESPIERTA;
        private static string DUERME;
        /// <summary>
        /// A percentage; for example 70 becomes a minimum confidence of 0.7 in
        /// sre_SpeechRecognized.
        /// </summary>
        private static int threshold;
        private static string language;

        public static Mode getMode()
        {
            return mode;
        }

        /// <summary>
        /// Takes no action and ignores its argument; all settings come through the static Start.
        /// </summary>
        public CustomSpeechRecognizer(string language)
        {
        }

        /// <summary>
        /// Creates a fresh engine each time rather than reusing one, so its grammars always match
        /// the current mode.
        /// </summary>
        private static void StartRecognizing()
        {
            SpeechRecognitionEngine engine;
            if (mode == Mode.off)
            {
                return;
            }
            bool asleep = mode == Mode.sleep;
            // A null or empty language uses the default recognizer's culture.
            if (!string.IsNullOrEmpty(language))
            {
                engine = new SpeechRecognitionEngine(new CultureInfo(language));
            }
            else
            {
                engine = new SpeechRecognitionEngine();
            }
            try
            {
                // Fails when no audio input is available; the engine is then disposed and not
                // stored, so nothing listens until Start runs again.
                engine.SetInputToDefaultAudioDevice();
            }
            catch (InvalidOperationException exception)
            {
                Console.WriteLine("SR: InvalidOperationException " + exception.Message);
                engine.Dispose();
                return;
            }
            engine.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(CustomSpeechRecognizer.sre_SpeechRecognized);
            engine.LoadGrammarCompleted += new EventHandler<LoadGrammarCompletedEventArgs>(CustomSpeechRecognizer.GrammarCompleted);
            engine.SpeechDetected += new EventHandler<SpeechDetectedEventArgs>(CustomSpeechRecognizer.sre_SpeechDetected);
            engine.SpeechHypothesized += new EventHandler<SpeechHypothesizedEventArgs>(CustomSpeechRecognizer.sre_SpeechHypothesized);
            engine.SpeechRecognitionRejected += new EventHandler<SpeechRecognitionRejectedEventArgs>(CustomSpeechRecognizer.sre_SpeechRecognitionRejected);
            engine.AudioStateChanged += new EventHandler<AudioStateChangedEventArgs>(CustomSpeechRecognizer.sre_AudioStateChanged);
            engine.AudioSignalProblemOccurred += new EventHandler<AudioSignalProblemOccurredEventArgs>(CustomSpeechRecognizer.sre_AudioSignalProblemOccurred);
            engine.LoadGrammar(SleepingGramar(engine.RecognizerInfo.Culture));
            // When awake, listening starts from GrammarCompleted once the async user grammar has
            // loaded. If there are no user phrases, nothing is loaded asynchronously, so listening
            // starts here for the sleep word alone.
            if (!asleep)
            {
                Grammar g = UserGramar(engine.RecognizerInfo.Culture);
                if (g != null)
                {
                    engine.LoadGrammarAsync(g);
                }
                else
                {
                    engine.RecognizeAsync(RecognizeMode.Multiple);
                }
            }
            else
            {
                engine.RecognizeAsync(RecognizeMode.Multiple);
            }
            sreList.Add(engine);
        }

        /// <summary>
        /// Restarts with the stored settings and a new mode number, reusing the stored general
        /// command list.
        /// </summary>
        public static void accionCambiarModo(int modetmp)
        {
            Start(language, modetmp, threshold, DUERME, DESPIERTA, commandsGeneral);
        }

        /// <summary>
        /// StopAll runs first so old engines stop listening before new settings take effect.
        /// modetmp maps to Mode as 0 off, 1 on, 2 sleep.
        /// </summary>
        public static void Start(string lang, int modetmp, int th, string duermeCom, string despiertaCom, List<Command> general)
        {
            StopAll();
            language = lang;
            threshold = th;
            mode = (Mode)modetmp;
            DUERME = duermeCom;
            DESPIERTA = despiertaCom;
            commandsGeneral = general;
            commandsUser.Clear();
            if (general.Count > 0)
            {
                commandsUser.AddRange(general);
            }
            StartRecognizing();
        }

        public static void StopAll()
        {
            Logger.GetInstance().Info("SR: Stop");
            foreach (SpeechRecognitionEngine engine in sreList)
            {
                try
                {
                    engine.RecognizeAsyncStop();
                    engine.Dispose();
                }
                catch (ObjectDisposedException)
                {
                }
            }
            sreList.Clear();
        }

        /// <summary>
        /// Raised after LoadGrammarAsync finishes, and starts continuous recognition on the engine
        /// that raised it.
        /// </summary>
        private static void GrammarCompleted(object sender, LoadGrammarCompletedEventArgs e)
        {
            Logger.GetInstance().Info("SR: Gramática completa.");
            (sender as SpeechRecognitionEngine).RecognizeAsync(RecognizeMode.Multiple);
        }

        /// <summary>
        /// In on mode, only the sleep word is listened for here, and in sleep mode only the wake
        /// word. Priority 10 makes this grammar preferred over the user grammar when both could
        /// match.
        /// </summary>
        private static Grammar SleepingGramar(CultureInfo culture)
        {
            Choices choices = new Choices();
            if (mode == Mode.on)
            {
                choices.Add(new string[] { DUERME });
            }
            else if (mode == Mode.sleep)
            {
                choices.Add(new string[] { DESPIERTA });
            }
            return new Grammar(new GrammarBuilder(choices) {
                Culture = culture
            }) {
                Priority = 10
            };
        }

        /// <summary>
        /// Puts every phrase of every command into one set of choices, and returns null when there
        /// are none so the caller starts listening at once.
        /// </summary>
        private static Grammar UserGramar(CultureInfo culture)
        {
            Choices choices = new Choices();
            bool hasPhrases = false;
            foreach (Command command in commandsUser)
            {
                foreach (string phrase in command.commands)
                {
                    choices.Add(new string[] { phrase });
                    hasPhrases = true;
                }
            }
            if (hasPhrases)
            {
                GrammarBuilder gramarBuilder = new GrammarBuilder {
                    Culture = culture
                };
                gramarBuilder.Append(choices);
                return new Grammar(gramarBuilder);
            }
            return null;
        }

        private static void sre_SpeechRecognized(object sender, SpeechRecognizedEventArgs e)
        {
            SpeechRecognitionEngine engine = sender as SpeechRecognitionEngine;
            string text = e.Result.Text;
            double minConfidence = threshold / 100.0;
            // Results below the threshold are ignored but still logged below.
            if (e.Result.Confidence >= minConfidence)
            {
                // The wake word is checked before the sleep word, so if both are the same text it
                // always wakes. The current engine is cancelled and disposed before a new one is
                // built for the new mode. Sound playback errors are swallowed so a missing file
                // cannot stop the switch.
                if (text == DESPIERTA)
                {
                    engine.RecognizeAsyncCancel();
                    engine.Dispose();
                    mode = Mode.on;
                    StartRecognizing();
                    try
                    {
                        new SoundPlayer(@"C:\Windows\Media\Speech On.wav").Play();
                    }
                    catch
                    {
                    }
                }
                else if (text == DUERME)
                {
                    engine.RecognizeAsyncCancel();
                    engine.Dispose();
                    mode = Mode.sleep;
                    StartRecognizing();
                    try
                    {
                        new SoundPlayer(@"C:\Windows\Media\Speech Off.wav").Play();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    recognizeText(text);
                }
            }
            Logger.GetInstance().Info("SR: SpeechRecognized - Confidence: " + e.Result.Confidence.ToString() + " ,texto:" + text);
        }

        private static void recognizeText(string txt)
        {
            Perseo.Instance.Jumper.RunText(txt);
        }

        private static void sre_SpeechHypothesized(object sender, SpeechHypothesizedEventArgs e)
        {
            string text = (e.Result == null) ? null : e.Result.Text;
            Logger.GetInstance().Info("SR: SpeechHypothesized " + text);
        }

        private static void sre_SpeechDetected(object sender, SpeechDetectedEventArgs e)
        {
            Logger.GetInstance().Info("SR: SpeechDetected ");
        }

        private static void sre_SpeechRecognitionRejected(object sender, SpeechRecognitionRejectedEventArgs e)
        {
            string text = (e.Result == null) ? null : e.Result.Text;
            Logger.GetInstance().Info("SR: SpeecjReconitionRejected " + text);
        }

        private static void sre_AudioStateChanged(object sender, AudioStateChangedEventArgs e)
        {
            SpeechRecognitionEngine engine = sender as SpeechRecognitionEngine;
            Logger.GetInstance().Info("SR: AudioStateChanged -> State: " + engine.AudioState.ToString());
        }

        private static void sre_AudioSignalProblemOccurred(object sender, AudioSignalProblemOccurredEventArgs e)
        {
            Logger.GetInstance().Info("SR: AudioSignalProblemOccured " + e.AudioSignalProblem.ToString());
        }

        /// <summary>
        /// The numeric values are the integers passed to Start and accionCambiarModo.
        /// </summary>
        public enum Mode
        {
            off = 0,
            on = 1,
            sleep = 2
        }
    }
}
