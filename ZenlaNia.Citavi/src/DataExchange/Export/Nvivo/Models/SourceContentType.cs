/*
 * Names the content formats a source can carry, with values running from RichText at 0 to Unknown
 * at 21, so a default value reads as RichText rather than None.
 */
namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models
{
    public enum SourceContentType
    {
        RichText,
        MP3,
        WMA,
        WAV,
        MPG,
        WMV,
        AVI,
        BMP,
        JPEG,
        GIF,
        TIFF,
        PDF,
        MOV,
        MP4,
        THREEGP,
        MTS,
        M2TS,
        M4A,
        YouTube,
        PNG,
        None,
        Unknown
    }
}
