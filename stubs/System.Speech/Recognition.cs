// Stand-in for System.Speech.Recognition (the Windows speech recogniser, not in Mono): one recogniser
// for the current culture. There is no microphone here, so it listens and never recognises anything.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace System.Speech.Recognition
{
    public enum RecognizeMode { Single, Multiple }
    public enum AudioState { Stopped, Silence, Speech }
    public enum AudioSignalProblem { None, NoSignal }

    public class RecognizerInfo
    {
        public CultureInfo Culture { get; internal set; }
    }

    public class RecognitionResult
    {
        public string Text { get; internal set; }
        public float Confidence { get; internal set; }
    }

    public class SpeechRecognizedEventArgs : EventArgs { public RecognitionResult Result { get; internal set; } }
    public class SpeechHypothesizedEventArgs : EventArgs { public RecognitionResult Result { get; internal set; } }
    public class SpeechRecognitionRejectedEventArgs : EventArgs { public RecognitionResult Result { get; internal set; } }
    public class SpeechDetectedEventArgs : EventArgs { }
    public class LoadGrammarCompletedEventArgs : EventArgs { }
    public class AudioStateChangedEventArgs : EventArgs { }
    public class AudioSignalProblemOccurredEventArgs : EventArgs { public AudioSignalProblem AudioSignalProblem { get; internal set; } }

    public class Choices
    {
        internal readonly List<string> Phrases = new List<string>();

        public void Add(params string[] phrases) { Phrases.AddRange(phrases); }
    }

    public class GrammarBuilder
    {
        internal readonly List<string> Phrases = new List<string>();

        public GrammarBuilder() { }

        public GrammarBuilder(Choices alternateChoices) { Append(alternateChoices); }

        public CultureInfo Culture { get; set; }

        public void Append(Choices alternateChoices) { Phrases.AddRange(alternateChoices.Phrases); }
    }

    public class Grammar
    {
        internal readonly List<string> Phrases;

        public Grammar(GrammarBuilder builder) { Phrases = builder.Phrases; }

        public int Priority { get; set; }
    }

    public class SpeechRecognitionEngine : IDisposable
    {
        private readonly List<string> phrases = new List<string>();

        public SpeechRecognitionEngine() : this(CultureInfo.CurrentCulture) { }

        /// <summary>
        /// Any culture is accepted here; System.Speech throws ArgumentException when no recogniser
        /// for that culture is installed.
        /// </summary>
        public SpeechRecognitionEngine(CultureInfo culture) { RecognizerInfo = new RecognizerInfo { Culture = culture }; }

        /// <summary>
        /// This stub always lists exactly one recogniser, for the current culture; System.Speech
        /// lists the recognisers actually installed on the machine.
        /// </summary>
        public static ReadOnlyCollection<RecognizerInfo> InstalledRecognizers()
        {
            return Array.AsReadOnly(new[] { new RecognizerInfo { Culture = CultureInfo.CurrentCulture } });
        }

        public RecognizerInfo RecognizerInfo { get; }
        public AudioState AudioState { get; private set; }

        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;
        public event EventHandler<LoadGrammarCompletedEventArgs> LoadGrammarCompleted;
        public event EventHandler<SpeechDetectedEventArgs> SpeechDetected;
        public event EventHandler<SpeechHypothesizedEventArgs> SpeechHypothesized;
        public event EventHandler<SpeechRecognitionRejectedEventArgs> SpeechRecognitionRejected;
        public event EventHandler<AudioStateChangedEventArgs> AudioStateChanged;
        public event EventHandler<AudioSignalProblemOccurredEventArgs> AudioSignalProblemOccurred;

        public void SetInputToDefaultAudioDevice() { }

        public void LoadGrammar(Grammar grammar) { phrases.AddRange(grammar.Phrases); }

        /// <summary>
        /// LoadGrammarCompleted is raised before this returns, on the calling thread; System.Speech
        /// raises it later, once the grammar has loaded in the background.
        /// </summary>
        public void LoadGrammarAsync(Grammar grammar)
        {
            LoadGrammar(grammar);
            LoadGrammarCompleted?.Invoke(this, new LoadGrammarCompletedEventArgs());
        }

        /// <summary>
        /// The mode is ignored, and listening only sets AudioState and prints the phrases, so
        /// SpeechRecognized and the other recognition events are never raised; System.Speech raises
        /// them as it hears speech.
        /// </summary>
        public void RecognizeAsync(RecognizeMode mode)
        {
            AudioState = AudioState.Silence;
            Console.WriteLine("Speech stand-in: listening (" + RecognizerInfo.Culture.Name + ") for: " + string.Join(" | ", phrases));
        }

        public void RecognizeAsyncStop() { AudioState = AudioState.Stopped; }

        public void RecognizeAsyncCancel() { AudioState = AudioState.Stopped; }

        public void Dispose() { }
    }
}
