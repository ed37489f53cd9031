/*
 * Holds megabyte size limits, an RTF length limit, and two channel namespace strings that share a
 * "citavi:" prefix.
 */
namespace ZenlaNia
{
	public static class CitaviConstants
	{
		public const int MaxPdfSizeInMbBeforeCompression = 1024;
		public const int ImageMaxFileSizeInMbBeforeCompression = 2;
		public const int UploadFileMaxSizeInMb = 1024;
		public const int MaxRtfLength = 64000;
		public const string AblyGroupChannelNamespace = "citavi:group";
		public const string AblyUserChannelNamespace = "citavi:user";
	}
}
