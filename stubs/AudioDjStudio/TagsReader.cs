// Part of the AudioDjStudio stand-in (see AudioDjStudio.cs): reads the tags of the sound on a
// player with TagLibSharp.
using System;
using TagLib;

namespace AudioDjStudio
{
    public enum enumTagFields
    {
        TAG_FIELD_TITLE,
        TAG_FIELD_ARTIST,
        TAG_FIELD_ALBUM
    }

    [Flags]
    public enum enumTagAvailable
    {
        TAG_FLAG_NONE = 0,
        TAG_FLAG_ID3V1 = 1,
        TAG_FLAG_ID3V2 = 2,
        TAG_FLAG_OTHER = 4
    }

    public sealed class TagsReader
    {
        private readonly AudioDjStudio engine;

        private string artist = string.Empty;

        private string album = string.Empty;

        private string title = string.Empty;

        internal TagsReader(AudioDjStudio engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// Reads the tags of the file on the player for ALL_CommonFrameGet and says which kinds the
        /// file holds.
        /// </summary>
        public enumTagAvailable ALL_AnalyzeSoundOnPlayer(short nPlayerIndex)
        {
            this.artist = this.album = this.title = string.Empty;
            Player player = this.engine.Get(nPlayerIndex);
            string path = player == null ? null : player.Path;
            if (path == null)
            {
                return enumTagAvailable.TAG_FLAG_NONE;
            }
            try
            {
                using (File file = File.Create(path))
                {
                    this.artist = file.Tag.FirstPerformer ?? string.Empty;
                    this.album = file.Tag.Album ?? string.Empty;
                    this.title = file.Tag.Title ?? string.Empty;
                    TagTypes types = file.TagTypesOnDisk;
                    enumTagAvailable found = enumTagAvailable.TAG_FLAG_NONE;
                    found |= (types & TagTypes.Id3v1) != 0 ? enumTagAvailable.TAG_FLAG_ID3V1 : 0;
                    found |= (types & TagTypes.Id3v2) != 0 ? enumTagAvailable.TAG_FLAG_ID3V2 : 0;
                    found |= (types & ~(TagTypes.Id3v1 | TagTypes.Id3v2)) != 0 ? enumTagAvailable.TAG_FLAG_OTHER : 0;
                    return found;
                }
            }
            catch (Exception)
            {
                return enumTagAvailable.TAG_FLAG_NONE;
            }
        }

        public string ALL_CommonFrameGet(enumTagFields nField)
        {
            return nField == enumTagFields.TAG_FIELD_ARTIST ? this.artist : nField == enumTagFields.TAG_FIELD_ALBUM ? this.album : this.title;
        }
    }
}
