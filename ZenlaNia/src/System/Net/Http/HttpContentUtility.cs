/*
 * Deserializes a JSON response body into T with Json.NET's default serializer, reading straight
 * from the content stream rather than from a string.
 */
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace System
{
	/// <summary>
	/// Reads a JSON response body as an object.
	/// </summary>
	public static class HttpContentUtility
	{
		public static async Task<T> ReadAsAsync<T>(this HttpContent content, CancellationToken cancellationToken = default(CancellationToken))
		{
			// Null content gives default(T). Cancellation is checked once, before the body is
			// read.
			if (content == null) return default(T);
			cancellationToken.ThrowIfCancellationRequested();
			using (var stream = await content.ReadAsStreamAsync().ConfigureAwait(false))
			using (var streamReader = new StreamReader(stream))
			using (var jsonReader = new JsonTextReader(streamReader))
			{
				return JsonSerializer.CreateDefault().Deserialize<T>(jsonReader);
			}
		}
	}
}
