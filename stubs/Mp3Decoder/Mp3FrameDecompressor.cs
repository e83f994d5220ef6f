// Stand-in for Windows' ACM MP3 codec (Msacm32.dll), which NAudio's default MP3 frame decoder calls
// and Linux lacks. It implements only NAudio's IMp3FrameDecompressor: each frame is decoded by NLayer,
// a fully managed MPEG decoder, and given back as 16-bit PCM.
using System;
using NAudio.Wave;
using NLayer;

namespace Mp3Decoder
{
    /// <summary>
    /// The decompressor for Mp3FileReader's FrameDecompressorBuilder; outputs 16-bit PCM at the
    /// mp3's sample rate and channels.
    /// </summary>
    public sealed class Mp3FrameDecompressor : IMp3FrameDecompressor
    {
        private readonly MpegFrameDecoder _decoder = new MpegFrameDecoder();
        private readonly float[] _samples = new float[1152 * 2];

        public Mp3FrameDecompressor(WaveFormat mp3Format)
        {
            OutputFormat = new WaveFormat(mp3Format.SampleRate, 16, mp3Format.Channels);
        }

        public WaveFormat OutputFormat { get; }

        public int DecompressFrame(Mp3Frame frame, byte[] dest, int destOffset)
        {
            int count = _decoder.DecodeFrame(new Frame(frame), _samples, 0);
            for (int i = 0; i < count; i++)
            {
                var sample = (short)(Math.Max(-1f, Math.Min(1f, _samples[i])) * short.MaxValue);
                dest[destOffset + 2 * i] = (byte)sample;
                dest[destOffset + 2 * i + 1] = (byte)(sample >> 8);
            }

            return count * 2;
        }

        public void Reset() => _decoder.Reset();

        public void Dispose()
        {
        }

        /// <summary>
        /// NAudio's frame as NLayer reads it: the header's fields, and the bits after the header
        /// (and its CRC).
        /// </summary>
        private sealed class Frame : IMpegFrame
        {
            private readonly Mp3Frame _frame;
            private int _bitPosition;

            public Frame(Mp3Frame frame)
            {
                _frame = frame;
                Reset();
            }

            public int SampleRate => _frame.SampleRate;

            public int SampleRateIndex => (_frame.RawData[2] >> 2) & 3;

            public int FrameLength => _frame.FrameLength;

            public int BitRate => _frame.BitRate;

            public NLayer.MpegVersion Version => _frame.MpegVersion switch
            {
                NAudio.Wave.MpegVersion.Version1 => NLayer.MpegVersion.Version1,
                NAudio.Wave.MpegVersion.Version2 => NLayer.MpegVersion.Version2,
                NAudio.Wave.MpegVersion.Version25 => NLayer.MpegVersion.Version25,
                _ => NLayer.MpegVersion.Unknown
            };

            public NLayer.MpegLayer Layer => _frame.MpegLayer switch
            {
                NAudio.Wave.MpegLayer.Layer1 => NLayer.MpegLayer.LayerI,
                NAudio.Wave.MpegLayer.Layer2 => NLayer.MpegLayer.LayerII,
                NAudio.Wave.MpegLayer.Layer3 => NLayer.MpegLayer.LayerIII,
                _ => NLayer.MpegLayer.Unknown
            };

            // Both enums list Stereo, JointStereo, DualChannel, Mono in the header's order.
            public MpegChannelMode ChannelMode => (MpegChannelMode)_frame.ChannelMode;

            public int ChannelModeExtension => _frame.ChannelExtension;

            public int SampleCount => _frame.SampleCount;

            public int BitRateIndex => _frame.BitRateIndex;

            public bool IsCopyrighted => _frame.Copyright;

            public bool HasCrc => _frame.CrcPresent;

            public bool IsCorrupted => false;

            public void Reset() => _bitPosition = (HasCrc ? 6 : 4) * 8;

            public int ReadBits(int bitCount)
            {
                int value = 0;
                for (int i = 0; i < bitCount; i++, _bitPosition++)
                    value = (value << 1) | ((_frame.RawData[_bitPosition / 8] >> (7 - _bitPosition % 8)) & 1);
                return value;
            }
        }
    }
}
