/*
 * Process-wide static registry that keeps callbacks in one concurrent dictionary under freshly
 * generated ids, each tagged with a message key. Register wraps a handler and an optional
 * validation function, stores them, and returns the id. ExecuteCallbacks later runs the matching
 * callbacks for a key and hands them the payload. Unregister removes one callback by id, or
 * removes all callbacks for a key that pass the same validation check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
	internal static class GenericSignalRCallbackFactory
	{
		private static ConcurrentDictionary<Guid, KeyValuePair<string, GenericSignalRCallback>> _callbacks = new ConcurrentDictionary<Guid, KeyValuePair<string, GenericSignalRCallback>>();

		internal static void ClearCallbacks()
		{
			_callbacks.Clear();
		}

		internal static int ExecuteCallbacks<T>(string messageKey, T parameter, object validationParameter = null)
		{
			int executedCount = 0;
			var source = from i in _callbacks
				where i.Value.Key == messageKey
				select i;

			if (source != null && source.Any())
				foreach (var item in source)
				{
					var callback = item.Value.Value;
					
					// A callback without a validation function always runs; otherwise the
					// validation parameter decides, so one key can reach only some of its
					// subscribers.
					if (callback.CanExecute == null || callback.CanExecute(validationParameter))
					{
						// Execute takes no arguments, so the payload has to be stored on the
						// callback first.
						callback.SetParameter(parameter);
						callback.Execute();
						executedCount++;
					}
				}

			return executedCount;
		}

		internal static Guid Register<T>(string messageKey, Action<T> callbackHandler, Func<object, bool> validationFunction = null)
		{
			Guid Id = Guid.NewGuid();
			var callback = new GenericSignalRCallback<T>(callbackHandler)
			{
				CanExecute = validationFunction
			};

			// TryAdd fails only if the new Guid is already a key.
			if (_callbacks.TryAdd(Id, new KeyValuePair<string, GenericSignalRCallback>(messageKey, callback)))
				return Id;

			throw new ApplicationException("Unable to add callback with messagekey " + messageKey);
		}

		internal static bool Unregister(Guid callbackId)
		{
			return _callbacks.TryRemove(callbackId, out _);
		}

		internal static int Unregister(string messageKey, object validationParameter = null)
		{
			int removedCount = 0;
			// The loop walks a ToList snapshot and removes entries through the id overload.
			foreach (var item in _callbacks.ToList())
			{
				if (item.Value.Key == messageKey)
				{
					// The key-based removal uses the same rule as execution: a callback is skipped
					// only when it has a validation function and that function rejects the
					// parameter.
					if (item.Value.Value.CanExecute != null)
						if (!item.Value.Value.CanExecute(validationParameter))
							continue;

					Unregister(item.Key);
					removedCount++;
				}
			}
			return removedCount;
		}
	}
}
