// Part of the AudioDjStudio stand-in (see AudioDjStudio.cs): the fader between two players of a
// playlist. It keeps its settings; with no sound card there is no volume to move.
namespace AudioDjStudio
{
    /// <summary>
    /// The kind of fade; the program asks for it by number.
    /// </summary>
    public enum enumFadeTypes
    {
    }

    public sealed class Fader
    {
        private bool initialized;

        private enumFadeTypes fadeType;

        private short firstPlayer;

        private short secondPlayer;

        private short playList = -1;

        public bool FadeInEnabled { get; set; }

        public int FadeInLength { get; set; }

        public bool FadeOutEnabled { get; set; }

        public int FadeStartFromEnd { get; set; }

        public int FadeOutLength { get; set; }

        public int FadeInSeekPos { get; set; }

        public int FadeOutDelayFromMixStart { get; set; }

        public int FadeInDelayFromMixStart { get; set; }

        public enumErrorCodes Init(enumFadeTypes nFadeType, short nPlayerFirst, short nPlayerSecond)
        {
            this.initialized = true;
            this.fadeType = nFadeType;
            this.firstPlayer = nPlayerFirst;
            this.secondPlayer = nPlayerSecond;
            return enumErrorCodes.ERR_NOERROR;
        }

        public enumErrorCodes PlayListUseSingle(short nPlayerIndex)
        {
            this.playList = nPlayerIndex;
            return enumErrorCodes.ERR_NOERROR;
        }

        public enumErrorCodes Exit()
        {
            this.initialized = false;
            this.playList = -1;
            return enumErrorCodes.ERR_NOERROR;
        }
    }
}
