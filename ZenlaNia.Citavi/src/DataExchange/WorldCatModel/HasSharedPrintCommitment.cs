/*
 * A yes/no flag that Json.NET reads and writes as the strings "Y" and "N"; its default value 0
 * names no member.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
	[JsonConverter(typeof(StringEnumConverter))]
	public enum HasSharedPrintCommitment
	{
		[EnumMember(Value = "Y")]
		Y = 1,

		[EnumMember(Value = "N")]
		N = 2
	}
}
