// Stand-in for System.Speech.Synthesis (the Windows speech synthesizer, not in Mono): one installed
// voice; speaking prints the text and completes.
using System;
using System.Collections.ObjectModel;

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        public string Name { get; internal set; }
    }

    public class InstalledVoice
    {
        public VoiceInfo VoiceInfo { get; internal set; }
    }

    public class SpeakCompletedEventArgs : EventArgs { }

    public class SpeechSynthesizer : IDisposable
    {
        private static readonly InstalledVoice[] voices = { new InstalledVoice { VoiceInfo = new VoiceInfo { Name = "Stand-in Voice" } } };
        private string voice = voices[0].VoiceInfo.Name;

        public event EventHandler<SpeakCompletedEventArgs> SpeakCompleted;

        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices() { return Array.AsReadOnly(voices); }

        public void SelectVoice(string name)
        {
            if (Array.Find(voices, v => v.VoiceInfo.Name == name) == null)
                throw new ArgumentException("Voice '" + name + "' is not installed.");
            voice = name;
        }

        /// <summary>
        /// SpeakCompleted is raised before this returns, on the calling thread; System.Speech
        /// raises it only once the voice has finished speaking.
        /// </summary>
        public void SpeakAsync(string textToSpeak)
        {
            Console.WriteLine("Speech stand-in: " + voice + " says \"" + textToSpeak + "\"");
            SpeakCompleted?.Invoke(this, new SpeakCompletedEventArgs());
        }

        public void SpeakAsyncCancelAll() { }

        public void Dispose() { }
    }
}
