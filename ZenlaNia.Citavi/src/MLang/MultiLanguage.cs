using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// COM interop declarations of Windows' MLang (mlang.dll, "MultiLanguage Object"), as the type
// library import of the original program had them; only the members the engine calls are usable:
// FileImportSupport detects the code page of an import file with DetectInputCodepage. Where the
// component is missing (not Windows) creating CMultiLanguageClass throws, and the caller falls back.
namespace MLang
{
	/// <summary>
	/// Detection flags of DetectInputCodepage.
	/// </summary>
	public enum MLDETECTCP : uint
	{
		MLDETECTCP_NONE = 0,
		MLDETECTCP_7BIT = 1,
		MLDETECTCP_8BIT = 2,
		MLDETECTCP_DBCS = 4,
		MLDETECTCP_HTML = 8,
		MLDETECTCP_NUMBER = 16
	}

	/// <summary>
	/// One result of DetectInputCodepage: a code page, the share of the text it covers and how
	/// sure the detection is (0–100).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct DetectEncodingInfo
	{
		public uint nLangID;
		public uint nCodePage;
		public int nDocPercent;
		public int nConfidence;
	}

	/// <summary>
	/// IMultiLanguage2. The slots before DetectInputCodepage are declared in their vtable order so
	/// that it lands on its own slot; they are not called by the program.
	/// </summary>
	[ComImport, Guid("DCCFC164-2B38-11D2-B7EC-00C04F8F5D9A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMultiLanguage2
	{
		void GetNumberOfCodePageInfo();
		void GetCodePageInfo();
		void GetFamilyCodePage();
		void EnumCodePages();
		void GetCharsetInfo();
		void IsConvertible();
		void ConvertString();
		void ConvertStringToUnicode();
		void ConvertStringFromUnicode();
		void ConvertStringReset();
		void GetRfc1766FromLcid();
		void GetLcidFromRfc1766();
		void EnumRfc1766();
		void GetRfc1766Info();
		void CreateConvertCharset();
		void ConvertStringInIStream();
		void ConvertStringToUnicodeEx();
		void ConvertStringFromUnicodeEx();
		void DetectCodepageInIStream();

		/// <summary>
		/// Detects the code pages of <paramref name="pSrcStr"/> (<paramref name="pcSrcSize"/> bytes);
		/// writes up to <paramref name="pnScores"/> results starting at <paramref name="lpEncoding"/>
		/// and sets both counts to what was used.
		/// </summary>
		void DetectInputCodepage(MLDETECTCP dwFlag, uint dwPrefWinCodePage, ref byte pSrcStr, ref int pcSrcSize, ref DetectEncodingInfo lpEncoding, ref int pnScores);
	}

	/// <summary>
	/// The MultiLanguage object (CLSID_CMultiLanguage).
	/// </summary>
	[ComImport, Guid("275C23E2-3747-11D0-9FEA-00AA003F8646"), ClassInterface(ClassInterfaceType.None)]
	public class CMultiLanguageClass : IMultiLanguage2
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetNumberOfCodePageInfo();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetCodePageInfo();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetFamilyCodePage();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void EnumCodePages();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetCharsetInfo();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void IsConvertible();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ConvertString();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ConvertStringToUnicode();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ConvertStringFromUnicode();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ConvertStringReset();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetRfc1766FromLcid();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetLcidFromRfc1766();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void EnumRfc1766();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetRfc1766Info();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void CreateConvertCharset();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ConvertStringInIStream();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ConvertStringToUnicodeEx();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void ConvertStringFromUnicodeEx();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void DetectCodepageInIStream();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void DetectInputCodepage(MLDETECTCP dwFlag, uint dwPrefWinCodePage, ref byte pSrcStr, ref int pcSrcSize, ref DetectEncodingInfo lpEncoding, ref int pnScores);
	}
}
