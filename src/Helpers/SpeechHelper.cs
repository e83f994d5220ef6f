/*
 * Speaks text through two System.Speech synthesizers, one for each Voices value, so each voice can
 * be cut off on its own. Prepare sends both to the default audio device at full volume and then
 * calls UpdateCulture. UpdateCulture picks an adult female voice for the calling thread's UI
 * culture and uses a faster rate for pt-BR.
 */
namespace GenIA.Helpers {
    using System.Threading;
    using System.Speech;
    using System.Speech.Synthesis;

    public static class SpeechHelper {
        #region Enums

        public enum Voices : int { Genie = 0, Avatar = 1 }

        #endregion Enums

        #region Class Fields

        private static readonly SpeechSynthesizer _genieSynth = new();
        private static readonly SpeechSynthesizer _avatarSynth = new();

        #endregion Class Fields

        #region Class Methods

        public static void Prepare() {
            _genieSynth.SetOutputToDefaultAudioDevice();
            _genieSynth.Volume = 100;
            _avatarSynth.SetOutputToDefaultAudioDevice();
            _avatarSynth.Volume = 100;

            UpdateCulture();
        }

        public static void UpdateCulture() {
            _genieSynth.Rate = SettingsHelper.General_Language == "pt-BR" ? 3 : 1;
            _genieSynth.SelectVoiceByHints(VoiceGender.Female, VoiceAge.Adult, 0, Thread.CurrentThread.CurrentUICulture);
            _avatarSynth.Rate = SettingsHelper.General_Language == "pt-BR" ? 3 : 1;
            _avatarSynth.SelectVoiceByHints(VoiceGender.Female, VoiceAge.Adult, 0, Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Line breaks become spaces, and CRLF is matched first so it gives one space, not two. If
        /// the chosen voice is already speaking, its speech is cancelled so the new text starts at
        /// once instead of waiting in a queue.
        /// </summary>
        public static void Speak(string text, Voices voice) {
            string spokenText = System.Text.RegularExpressions.Regex.Replace(text, "\r\n|[\r\n\f\u0085\u2028\u2029]", " ");
            var synth = voice == Voices.Genie ? _genieSynth : _avatarSynth;

            if (synth.State == SynthesizerState.Speaking) {
                synth.SpeakAsyncCancelAll();
            }
            synth.SpeakAsync(spokenText);
        }

        #endregion Class Methods
    }
}
