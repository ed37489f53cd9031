/*
 * Turns a raw record byte array into text. Three-byte EACC sequences on marked lines become
 * two-byte UTF-16 characters, and every other byte is read as Latin-1. GetString drives the pass
 * and calls TranslateFromEACC for each three-byte window; that method fills the shared static
 * table from the EACCCharSet resource on first use. Once any marked line is seen, GetString also
 * strips escape characters and filters lines by the SubEncoding's required tag and value.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
	internal static class EACCEncoding
	{
		/// <summary>
		/// Byte-array keys compare by reference, so lookups scan every key and match on the first
		/// three bytes instead of hashing.
		/// </summary>
		private static Dictionary<byte[], byte[]> _eaccDic = new Dictionary<byte[], byte[]>();

		static byte[] ToByteArray(String hexString)
		{
			int NumberChars = hexString.Length;
			byte[] bytes = new byte[NumberChars / 2];
			for (int i = 0; i < NumberChars; i += 2)
			{
				bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
			}
			return bytes;
		}

		static byte[] TranslateFromEACC(byte[] b)
		{
			if (!_eaccDic.Any())
			{
				string[] tableContents = Properties.Resources.EACCCharSet.Split('\n');
				foreach (string s in tableContents)
				{
					if (s.Trim().Length > 0)
					{
						byte[] temp = ToByteArray(s.Trim().Split(',')[1]);
						byte[] value = new byte[2];
						// The two value bytes are swapped so that Encoding.Unicode, which is
						// little-endian UTF-16, decodes them in GetString.
						value[0] = temp[1];
						value[1] = temp[0];
						_eaccDic.Add(ToByteArray(s.Trim().Split(',')[0]), value);
					}
				}
			}

			try
			{
				foreach (byte[] key in _eaccDic.Keys)
				{
					if (key != null && key[0] == b[0] && key[1] == b[1] && key[2] == b[2])
						return _eaccDic[key];
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
			return b;
		}

		/// <summary>
		/// Writes back into the caller's array: for each translated window the two result bytes
		/// replace the first two, and the third is set to zero.
		/// </summary>
		internal static string GetString(byte[] bytes, SubEncoding subEncoding)
		{
			string result = string.Empty;
			bool eaccMode = false;
			bool defaultMode = false;
			try
			{
				for (int i = 0; i < bytes.Length - 2; i++)
				{
					if (i < bytes.Length - 2)
					{
						// Each newline byte ends the current mode. The bytes up to the next
						// newline are scanned for a marker, and translation covers that line only
						// if one is found.
						if (bytes[i] == 10)
						{
							eaccMode = false;
							for (int j = i + 1; j < bytes.Length - 3; j++)
							{
								if (bytes[j] == 10)
									break;

								if ((bytes[j] == 36 && bytes[j + 1] == 56 && bytes[j + 2] == 49 && bytes[j + 3] == 49) || // "$811"
									(bytes[j] == 36 && bytes[j + 1] == 56 && bytes[j + 2] == 49 && bytes[j + 3] == 50) || // "$812"
									(bytes[j - 1] == Convert.ToByte('\n') && bytes[j] == 56 && bytes[j + 1] == 56 && bytes[j + 2] == 48)) // "\n880"
								{
									eaccMode = true;
									// defaultMode stays set for the rest of the call once any line
									// was marked, which enables the cleanup below.
									defaultMode = true;
									break;
								}
							}
						}

						if (eaccMode)
						{
							byte[] translatedBytes = TranslateFromEACC(new byte[] { bytes[i], bytes[i + 1], bytes[i + 2] });
							if (translatedBytes.Length == 2)
							{
								result += Encoding.Unicode.GetString(translatedBytes);
								bytes[i] = translatedBytes[0];
								bytes[i + 1] = translatedBytes[1];
								bytes[i + 2] = 0x00;
								i += 2;
							}
							else
							{
								// An unmatched window comes back as the three input bytes, so only
								// bytes[i] is emitted and the next window starts one byte later.
								result += Encoding.GetEncoding("Latin1").GetString(new byte[] { bytes[i] });
							}

						}
						else
						{
							result += Encoding.GetEncoding("Latin1").GetString(new byte[] { bytes[i] });
						}
					}
				}

				if (defaultMode)
				{
					result = result.Replace("\u001B(B", string.Empty);
					result = result.Replace("\u001B", string.Empty);

					var stringBuilder = new StringBuilder();
					foreach (string s in result.Split('\n'))
					{
						// A line containing the required tag is kept only when the tag is directly
						// followed by the required value, and then every "$1" is removed from it;
						// lines without the tag are kept unchanged.
						if (s.IndexOf(subEncoding.RequieredFieldTag) != -1)
						{
							if (s.IndexOf(subEncoding.RequieredFieldTag + subEncoding.RequieredFieldValue) != -1)
								stringBuilder.AppendLine(s.Replace("$1", string.Empty));
						}
						else
						{
							stringBuilder.AppendLine(s);
						}
					}
					return stringBuilder.ToString();
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
			}
			return result;
		}
	}
}
