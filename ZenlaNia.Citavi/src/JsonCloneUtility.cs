using Newtonsoft.Json;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Deep copies of settings values (lists, dictionaries, saved searches…) by writing them to
	/// JSON and reading them back; what is not serialized is not copied.
	/// </summary>
	public static class JsonCloneUtility
	{
		#region Fields

		static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
		{
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore
		};

		#endregion

		#region Methods

		public static T JsonClone<T>(this T value)
		{
			if (value == null)
				return default;

			return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value, _settings), _settings);
		}

		#endregion
	}
}
