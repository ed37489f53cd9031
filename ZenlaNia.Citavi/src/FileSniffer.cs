/*
 * Guesses a file's type from its raw bytes. IsProbablyPdf skips a UTF-8 byte order mark and
 * leading whitespace. It then requires the PDF header at that point and an end-of-file marker
 * within the last 2048 bytes. IsProbablyHtml decodes at most the first 4096 bytes as UTF-8, trims
 * the start, and checks whether the text begins with a common HTML opening tag, ignoring case.
 */
using System;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi
{
	public static class FileSniffer
	{
		public static bool IsProbablyPdf(byte[] bytes)
		{
			if (bytes == null || bytes.Length < 5)
			{
				return false;
			}
			int i = 0;
			if (HasUtf8Bom(bytes))
			{
				i = 3;
			}
			// Skips space, tab, line feed and carriage return.
			for (; i < bytes.Length && (bytes[i] == 32 || bytes[i] == 9 || bytes[i] == 10 || bytes[i] == 13); i++)
			{
			}
			if (i + 5 > bytes.Length)
			{
				return false;
			}
			// These bytes are ASCII "%PDF-".
			if (bytes[i] != 37 || bytes[i + 1] != 80 || bytes[i + 2] != 68 || bytes[i + 3] != 70 || bytes[i + 4] != 45)
			{
				return false;
			}
			// For example, a 10000-byte file is searched from byte 7952 to its end, while a
			// 100-byte file is searched whole.
			int tailLength = Math.Min(bytes.Length, 2048);
			ReadOnlySpan<byte> haystack = new ReadOnlySpan<byte>(bytes, bytes.Length - tailLength, tailLength);
			byte[] needle = Encoding.ASCII.GetBytes("%%EOF");
			return LastIndexOf(haystack, needle) >= 0;
		}

		public static bool IsProbablyHtml(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0)
			{
				return false;
			}
			int count = Math.Min(bytes.Length, 4096);
			string head = Encoding.UTF8.GetString(bytes, 0, count).TrimStart();
			return new string[5] { "<!doctype html", "<html", "<head", "<body", "<title" }.Any((string m) => head.StartsWith(m, StringComparison.OrdinalIgnoreCase));
		}

		private static bool HasUtf8Bom(byte[] b)
		{
			if (b.Length >= 3 && b[0] == 239 && b[1] == 187)
			{
				return b[2] == 191;
			}
			return false;
		}

		private static int LastIndexOf(ReadOnlySpan<byte> haystack, byte[] needle)
		{
			// The scan runs backwards from the last position where the needle still fits, so the
			// last occurrence is found. A needle longer than the haystack gives -1.
			for (int start = haystack.Length - needle.Length; start >= 0; start--)
			{
				bool matches = true;
				for (int i = 0; i < needle.Length; i++)
				{
					if (haystack[start + i] != needle[i])
					{
						matches = false;
						break;
					}
				}
				if (matches)
				{
					return start;
				}
			}
			return -1;
		}
	}
}
