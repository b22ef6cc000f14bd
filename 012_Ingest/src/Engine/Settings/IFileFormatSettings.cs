namespace Engine.Settings
{
    /// <summary>
    /// Marks the format-specific part of a compression preset (MI2EncoderCompressionSettings
    /// .FormatSettings).
    /// </summary>
    public interface IFileFormatSettings
    {
    }
}
