using Un4seen.Bass;
using Un4seen.Bass.AddOn.Fx;

namespace voxMod_Fm
{
    /// <summary>
    /// Ten peaking EQ bands, one BASS effect each, on the live output channel. The gains are kept
    /// here, so the channel of a later recording gets the same ones.
    /// </summary>
    public class EqualizerManager
    {
        public static readonly float[] Centers = { 31, 62, 125, 250, 500, 1000, 2000, 4000, 8000, 16000 };
        private readonly float[] gains = new float[Centers.Length];
        private readonly int[] bandHandles = new int[Centers.Length];
        private int channel;

        /// <summary>
        /// The bands leave the channel they were on, so activating twice doesn't stack them.
        /// </summary>
        public void Activate(int channel)
        {
            for (int band = 0; band < Centers.Length; band++)
            {
                if (bandHandles[band] != 0)
                    Bass.BASS_ChannelRemoveFX(this.channel, bandHandles[band]);
                bandHandles[band] = Bass.BASS_ChannelSetFX(channel, BASSFXType.BASS_FX_BFX_PEAKEQ, 0);
                SetGain(band, gains[band]);
            }
            this.channel = channel;
        }

        public float GetGain(int band) => gains[band];

        /// <summary>
        /// The gain is in dB; 0 leaves the band as it is.
        /// </summary>
        public void SetGain(int band, float gain)
        {
            gains[band] = gain;
            var parameters = new BASS_BFX_PEAKEQ
            {
                fCenter = Centers[band],
                fBandwidth = 1,
                fGain = gain
            };
            Bass.BASS_FXSetParameters(bandHandles[band], parameters);
        }
    }
}
