// Stand-in for the Windows speech engine (System.Speech.Synthesis), which Mono and these machines lack.
// It holds only the members that Helpers/SpeechHelper.cs calls. SpeakAsync writes the text, and which
// synthesizer would have said it, to standard error instead of to an audio device.
using System.Globalization;
using System.Threading;

namespace System.Speech.Synthesis
{
    public enum VoiceGender { NotSet, Male, Female, Neutral }

    public enum VoiceAge { NotSet = 0, Child = 10, Teen = 15, Adult = 30, Senior = 65 }

    public enum SynthesizerState { Ready, Speaking, Paused }

    public sealed class SpeechSynthesizer : IDisposable
    {
        private static int _count;
        private readonly int _number = Interlocked.Increment(ref _count);
        private string _voice = "default voice";

        public int Volume { get; set; } = 100;
        public int Rate { get; set; }
        public SynthesizerState State { get; private set; } = SynthesizerState.Ready;

        public void SetOutputToDefaultAudioDevice() { }

        public void SelectVoiceByHints(VoiceGender gender, VoiceAge age, int voiceAlternate, CultureInfo culture)
        {
            _voice = $"{gender} {age} {culture?.Name}";
        }

        public void SpeakAsyncCancelAll()
        {
            State = SynthesizerState.Ready;
        }

        public void SpeakAsync(string textToSpeak)
        {
            Console.Error.WriteLine($"[speech synthesizer {_number}, {_voice}, rate {Rate}, volume {Volume}] {textToSpeak}");
        }

        public void Dispose() { }
    }
}
