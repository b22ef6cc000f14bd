using System;
using System.Collections.Generic;
using Elnenor.Communication;
using Engine.Collections;

namespace Engine.Extensibility.Switchers
{
    /// <summary>
    /// A saved set-up of one switcher device: its matrix, how to reach it and its own
    /// parameters. Every part is created, so callers fill them in place.
    /// </summary>
    [Serializable]
    public class DevicePreset
    {
        public string ID { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; }
        public MatrixSettings MatrixSettings { get; set; } = new MatrixSettings();
        public DeviceConnectionSettings ConnectionSettings { get; set; } = new DeviceConnectionSettings();
        public ObmenoCustomParameterList DeviceSettings { get; set; } = new ObmenoCustomParameterList();

        public DevicePreset Clone()
        {
            DevicePreset copy = new DevicePreset();
            CopyTo(copy);
            return copy;
        }

        /// <summary>
        /// Copies every value, the ID included, into target.
        /// </summary>
        public void CopyTo(DevicePreset target)
        {
            target.ID = ID;
            target.Name = Name;
            target.MatrixSettings = MatrixSettings?.Clone();
            target.ConnectionSettings = ConnectionSettings?.Clone();
            target.DeviceSettings = DeviceSettings?.Clone();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The sources and destinations of a matrix, for each side either a count (1..N), a range
    /// (start..end, both included) or a list of chosen points.
    /// </summary>
    [Serializable]
    public class MatrixSettings
    {
        public MatrixRangeOption SourceRangeOption { get; set; }
        public int SourceCount { get; set; }
        public int SourceStart { get; set; }
        public int SourceEnd { get; set; }
        public List<MatrixIOPoint> SourcePoints { get; set; }

        public MatrixRangeOption DestinationRangeOption { get; set; }
        public int DestCount { get; set; }
        public int DestStart { get; set; }
        public int DestEnd { get; set; }
        public List<MatrixIOPoint> DestinationPoints { get; set; }

        /// <summary>
        /// The 0-based place of source number in the matrix, or -1 when it is not in it.
        /// </summary>
        public int GetSourcePosition(int number)
        {
            return getPosition(number, SourceRangeOption, SourceCount, SourceStart, SourceEnd, SourcePoints);
        }

        /// <summary>
        /// The 0-based place of destination number in the matrix, or -1 when it is not in it.
        /// </summary>
        public int GetDestinationPosition(int number)
        {
            return getPosition(number, DestinationRangeOption, DestCount, DestStart, DestEnd, DestinationPoints);
        }

        private static int getPosition(int number, MatrixRangeOption option, int count, int start, int end, List<MatrixIOPoint> points)
        {
            switch (option)
            {
                case MatrixRangeOption.FixedNumber:
                    return number >= 1 && number <= count ? number - 1 : -1;
                case MatrixRangeOption.Range:
                    return number >= start && number <= end ? number - start : -1;
                default:
                    return points == null ? -1 : points.FindIndex(p => p.Number == number);
            }
        }

        public MatrixSettings Clone()
        {
            MatrixSettings copy = (MatrixSettings)MemberwiseClone();
            copy.SourcePoints = SourcePoints?.ConvertAll(p => new MatrixIOPoint(p.Number, p.Name));
            copy.DestinationPoints = DestinationPoints?.ConvertAll(p => new MatrixIOPoint(p.Number, p.Name));
            return copy;
        }
    }

    /// <summary>
    /// One input or output of a matrix: its number and, when known, its name.
    /// </summary>
    [Serializable]
    public class MatrixIOPoint
    {
        public int Number { get; set; }
        public string Name { get; set; }

        public MatrixIOPoint()
        {
        }

        public MatrixIOPoint(int number, string name)
        {
            Number = number;
            Name = name;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Name) ? Number.ToString() : "(" + Number.ToString() + ") " + Name;
        }
    }

    /// <summary>
    /// What a switcher plug-in runs: the commands, sent over the preset's connection.
    /// </summary>
    [Serializable]
    public class SwitcherOperation
    {
        public string PresetID { get; set; }
        public string PresetName { get; set; }
        public DeviceConnectionSettings ConnectionSettings { get; set; }
        public List<SwitcherCommand> Commands { get; set; } = new List<SwitcherCommand>();
    }

    /// <summary>
    /// One switcher command: its kind, the source and destination numbers, whether to wait for
    /// the device's answer and the device parameters it carries.
    /// </summary>
    [Serializable]
    public class SwitcherCommand
    {
        public SwitcherCommandType CmdType { get; set; }
        public int Source { get; set; }
        public int Destination { get; set; }
        public bool WaitResponse { get; set; }
        public ObmenoCustomParameterList Parameters { get; set; }

        public SwitcherCommand Clone()
        {
            SwitcherCommand copy = (SwitcherCommand)MemberwiseClone();
            copy.Parameters = Parameters?.Clone();
            return copy;
        }
    }
}
