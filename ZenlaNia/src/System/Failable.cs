namespace System
{
	/// <summary>
	/// A value got by a function that may fail: the function runs once, on the first access; <see cref="HasValue"/> is false when it threw.
	/// </summary>
	public class Failable<T>
	{
		#region Fields

		readonly Lazy<(bool HasValue, T Value, Exception Exception)> _result;

		#endregion

		#region Constructors

		public Failable(Func<T> function)
		{
			_result = new Lazy<(bool, T, Exception)>(() =>
			{
				try
				{
					return (true, function(), null);
				}
				catch (Exception exception)
				{
					return (false, default(T), exception);
				}
			});
		}

		#endregion

		#region Properties

		public bool HasValue => _result.Value.HasValue;

		/// <summary>
		/// The result; default when the function threw.
		/// </summary>
		public T Value => _result.Value.Value;

		public Exception Exception => _result.Value.Exception;

		#endregion
	}
}
