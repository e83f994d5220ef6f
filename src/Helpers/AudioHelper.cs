/*
 * Decodes an MP3 file and writes it to a new WAV file as PCM audio.
 */
using Mp3Decoder;
using NAudio.Wave;

namespace GenIA.Helpers
{
    public static class AudioHelper
    {
        public static void ConvertMp3ToWav(string sourceFileName, string destFileName)
        {
            // Frames are decoded by an Mp3FrameDecompressor built from the file's MP3 format.
            using var reader = new Mp3FileReader(sourceFileName, mp3Format => new Mp3FrameDecompressor(mp3Format));
            using var pcmStream = WaveFormatConversionStream.CreatePcmStream(reader);
            // Writes until the PCM stream ends; both streams are disposed when the method returns.
            WaveFileWriter.CreateWaveFile(destFileName, pcmStream);
        }
    }
}
