/*
 * Speaks text through one shared synthesizer, with the voice name, a text list and a list position
 * held in static fields. Speech hands text to SpeakAsync while the list is empty and appends it
 * otherwise. When speaking completes, the handler speaks the list entry at the current position
 * and advances, or clears the list and resets the position once it passes the end. StopAll cancels
 * speech and resets both.
 */
using System.Collections.Generic;
using System.Speech.Synthesis;

namespace NORDEREN.Perseo2.libperseo
{
    public class TextToSpeech
    {
        private static SpeechSynthesizer synthesizer = new SpeechSynthesizer();

        private static string Voice;

        private static List<string> speakList = new List<string>();
        private static int index = 0;

        public static void SetVoice(string voiceName)
        {
            Voice = voiceName;
        }

        public static void Speech(string text2speech)
        {
            // Removed first, so the handler is added once however often this is called.
            synthesizer.SpeakCompleted -= synthesizer_SpeakCompleted;
            synthesizer.SpeakCompleted += synthesizer_SpeakCompleted;
            if (!string.IsNullOrEmpty(Voice))
            {
                try
                {
                    // SelectVoice throws for a voice that is not installed or enabled; the empty
                    // catch keeps the voice already selected.
                    synthesizer.SelectVoice(Voice);
                }
                catch { }
            }

            // Null text is ignored without raising an error.
            if (text2speech != null)
            {
                if (speakList.Count == 0)
                    synthesizer.SpeakAsync(text2speech);
                else
                    speakList.Add(text2speech);
            }
        }

        private static void synthesizer_SpeakCompleted(object sender, SpeakCompletedEventArgs e)
        {

            if (index < speakList.Count)
            {
                synthesizer.SpeakAsync(speakList[index]);
                ++index;
            }
            else
            {
                speakList.Clear();
                index = 0;
            }
        }

        public static void StopAll()
        {
            synthesizer.SpeakAsyncCancelAll();
            speakList.Clear();
            index = 0;
        }

    }
}
