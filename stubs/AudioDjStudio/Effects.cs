// Part of the AudioDjStudio stand-in (see AudioDjStudio.cs): the effects of each player, kept as
// they are set, with no sound card to apply them to.
namespace AudioDjStudio
{
    public sealed class Effects
    {
        private readonly AudioDjStudio engine;

        internal Effects(AudioDjStudio engine)
        {
            this.engine = engine;
        }

        public enumErrorCodes PreAmplifierEnable(short nPlayerIndex, bool bEnable)
        {
            return this.engine.With(nPlayerIndex, player => player.PreAmplifier = bEnable);
        }

        public enumErrorCodes PreAmplifierValueSet(short nPlayerIndex, float fValue, enumVolumeScales nScaleType)
        {
            return this.engine.With(nPlayerIndex, player => player.PreAmplifierValue = fValue);
        }

        public enumErrorCodes PlaybackRateSet(short nPlayerIndex, float fValue)
        {
            return this.engine.With(nPlayerIndex, player => player.Rate = fValue);
        }

        public enumErrorCodes PlaybackPitchSet(short nPlayerIndex, float fValue)
        {
            return this.engine.With(nPlayerIndex, player => player.Pitch = fValue);
        }

        public enumErrorCodes PlaybackTempoSet(short nPlayerIndex, float fValue)
        {
            return this.engine.With(nPlayerIndex, player => player.Tempo = fValue);
        }
    }
}
