/*
 * Declares an XML-serialized playlist: key-value Data entries for file and playlist info, plus
 * tracks that hold indexed items, each carrying its own Data entries. ObmenoPlaylistImporter has
 * only an empty constructor.
 */
using System;
using System.Xml.Serialization;

namespace MLIntegration.Playlist
{
    public class ObmenoPlaylistImporter
    {
        public ObmenoPlaylistImporter()
        {
        }
    }

    [XmlRoot("Playlist")]
    public class ObmenoMLPlaylist
    {
        [XmlAttribute] public string FormatVersion;
        [XmlAttribute] public string Generator;
        public Data[] FileInfo;
        public Data[] PlaylistInfo;
        /// <summary>
        /// XmlElement makes each track a repeated Track element directly under Playlist, while
        /// FileInfo and PlaylistInfo each get a wrapper element around their Data entries.
        /// </summary>
        [XmlElement("Track")] public Track[] Tracks;

        public class Data
        {
            [XmlAttribute] public string Key;
            [XmlAttribute] public string Type;
            [XmlText] public string Value;

            /// <summary>
            /// Parses by splitting on the dot rather than with culture-aware double parsing: 29.970
            /// gives 29 + 970/1000 = 29.97, 12 gives 12, and empty gives 0. Text after a second dot
            /// is ignored, and non-numeric parts throw.
            /// </summary>
            public double GetDouble()
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return 0;
                }
                else
                {
                    string[] vals = Value.Split('.');
                    double val = int.Parse(vals[0]);
                    int decpart = vals.Length > 1 && vals[1].Length > 0 ? int.Parse(vals[1]) : 0;
                    if (decpart > 0)
                    {
                        val += (double)decpart / Math.Pow(10, vals[1].Length);
                    }

                    return val;
                }
            }
        }

        public class Track
        {
            [XmlAttribute] public int Index;
            [XmlAttribute] public string Type;
            [XmlAttribute] public string Title;
            [XmlElement("Item")] public TrackItem[] Items;
        }

        public class TrackItem
        {
            [XmlAttribute] public int Index;
            [XmlAttribute] public string Type;
            [XmlElement("Data")] public Data[] Info;

            /// <summary>
            /// Returns the first entry whose key matches exactly, using ordinal case-sensitive
            /// comparison, or null when there are no entries or no match.
            /// </summary>
            public Data GetData(string key)
            {
                if (Info == null)
                {
                    return null;
                }
                for (int i = 0; i < Info.Length; i++)
                {
                    if (Info[i].Key == key)
                    {
                        return Info[i];
                    }
                }

                return null;
            }
        }
    }
}   
