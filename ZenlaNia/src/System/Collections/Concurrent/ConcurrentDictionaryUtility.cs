namespace System.Collections.Concurrent
{
	/// <summary>
	/// Remove for <see cref="ConcurrentDictionary{TKey, TValue}"/>, which .NET Framework offers only through IDictionary.
	/// </summary>
	public static class ConcurrentDictionaryUtility
	{
		public static bool Remove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key) => dictionary.TryRemove(key, out _);
	}
}
