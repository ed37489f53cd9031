namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// A named value sent with an item, written by callers either as a tuple <c>("Key", value)</c>
	/// or as <c>new("Key", value)</c>. An entry without a key is not sent.
	/// </summary>
	public readonly struct TelemetryProperty
	{
		public TelemetryProperty(string key, object value)
		{
			Key = key;
			Value = value;
		}

		public string Key { get; }
		public object Value { get; }

		public static implicit operator TelemetryProperty((string key, object value) property) => new TelemetryProperty(property.key, property.value);

		public static implicit operator (string key, object value)(TelemetryProperty property) => (property.Key, property.Value);
	}
}
