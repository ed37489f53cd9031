/*
 * Runs a query against a remote server through a native client library, building the connection
 * options in the constructor from the transformer's record layout and online import settings. The
 * connection is opened lazily on the first read of Connection, which happens inside FetchAsync.
 * FetchAsync builds a native prefix query, runs it, reads the connection's error code, and frees
 * the query, plus the result set on error. It then either throws a mapped exception or wraps the
 * result set in a Z3950FetchResultSet. Dispose destroys the connection, and it releases the
 * options object only when called with disposing true.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using Exception = System.Exception;

namespace ZenlaNia.Citavi.DataExchange
{
	public class Z3950Fetcher : Fetcher
	{
		#region Constructors

		public Z3950Fetcher(Transformer transformer)
		{
			Transformer = transformer;

			_options                               = new Z3950ConnectionOptions();
			_options["preferredRecordSyntax"]     = Transformer.RecordLayout.Format.ToString();
			_options["elementSetName"]            = Transformer.OnlineImportSettings.ElementSet.ToString();
			_options["databaseName"]              = Transformer.OnlineImportSettings.DatabaseName;
			_options["timeOut"]                   = Transformer.OnlineImportSettings.Timeout.ToString();

			// Group, user and password are set only when non-blank and not the literal "?".
			if (Transformer.OnlineImportSettings.Group.Trim().Length > 0 && Transformer.OnlineImportSettings.Group != "?")
			{
				_options["group"] = Transformer.OnlineImportSettings.Group;
			}

			if (Transformer.OnlineImportSettings.Username.Trim().Length > 0 && Transformer.OnlineImportSettings.Username != "?")
			{
				_options["user"] = Transformer.OnlineImportSettings.Username;
			}

			if (Transformer.OnlineImportSettings.Password.Trim().Length > 0 && Transformer.OnlineImportSettings.Password != "?")
			{
				_options["pass"] = Transformer.OnlineImportSettings.Password;
			}
		}

		#endregion

		#region Properties

		internal Z3950ConnectionOptions? _options;

		private IntPtr _connection;
		private IntPtr Connection
		{
			get
			{
				if (_connection == IntPtr.Zero)
				{
					_connection = Connect();
				}

				return _connection;
			}
		}

		internal bool HasCredentials { get; private set; }

		public override string Query
		{
			get { return base.Query; }
			// Stored trimmed, so surrounding whitespace does not reach the native query builder.
			set { base.Query = value.Trim(); }
		}

		public int Timeout
		{
			// The timeout is kept only as text in the options, so a non-numeric stored value makes
			// the getter throw FormatException.
			get { return Convert.ToInt32(_options!["timeOut"]); }
			set { _options!["timeOut"] = value.ToString(); }
		}

		#endregion

		#region Methods

		public void SetAuthentification(string user, string pass, string group)
		{
			// HasCredentials is true only when none of the three is "?". The options change only
			// in that same case, so a single "?" keeps the earlier values.
			HasCredentials = group != "?" && user != "?" && pass != "?";
			if (user == "?" || pass == "?" || group == "?")
			{
				return;
			}

			_options!["group"] = group;
			_options["user"]   = user;
			_options["pass"]   = pass;
		}

		public void Close()
		{
			Dispose();
		}

		[HandleProcessCorruptedStateExceptions]
		private IntPtr Connect()
		{
			try
			{
				// The handle is kept in the field before connecting, so if the native connect
				// throws, Dispose still destroys it.
				_connection = _options!.CreateConnection();
				if (Environment.Is64BitProcess)
				{
					NativeMethods.ConnectX64(_connection, Transformer.OnlineImportSettings.ServerAddress, Transformer.OnlineImportSettings.Port);
				}
				else
				{
					NativeMethods.ConnectX86(_connection, Transformer.OnlineImportSettings.ServerAddress, Transformer.OnlineImportSettings.Port);
				}

				return _connection;
			}
			catch
			{
				throw;
			}
		}

		private void CheckErrorCodeAndThrow(int errorCode)
		{
			// Zero means success. 236 and 10005 throw UnauthorizedAccessException, and the listed
			// connection codes put the number in an inner exception. Any other code, such as 42,
			// throws with "Z3950Error: 42" in the message. Each message starts with the
			// transformer name.
			if (errorCode == 0)
			{
				return;
			}

			switch (errorCode)
			{
				case 31:
					throw new Exception(Transformer.Name + ": Resources exhausted - valid subset of results available (Z3950Error: 31)");
				case 109:
					throw new Exception(Transformer.Name + ": Database unavailable");
				case 114:
					throw new Exception(Transformer.Name + ": Unsupported Use attribute");
				case 123:
					throw new Exception(Transformer.Name + ": Unsupported attribute combination");
				case 236:
				case 10005:
					throw new UnauthorizedAccessException(Transformer.Name + ": Access to specified database denied: Z3950Error: " + errorCode);
				case 1:
				case 2:
				case 100:
				case 235:
				case 10000:
				case 10004:
				case 10007:
					throw new Exception(Transformer.Name + ": Connection failed", new Exception("Z3950Error: " + errorCode));
				default:
					throw new Exception(Transformer.Name + ": Z3950Error: " + errorCode);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (IsDisposed)
			{
				return;
			}

			// Marked disposed before the native calls, so a failure partway is only logged as a
			// warning and never retried.
			IsDisposed = true;
			try
			{
				if (_connection != IntPtr.Zero)
				{
					if (Environment.Is64BitProcess)
					{
						NativeMethods.DestroyConnectionX64(_connection);
					}
					else
					{
						NativeMethods.DestroyConnectionX86(_connection);
					}

					_connection = IntPtr.Zero;
				}

				if (disposing && _options != null)
				{
					_options.Dispose();
				}

				base.Dispose(disposing);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public override Task<IFetchResultSet?> FetchAsync(CancellationToken token)
		{
			try
			{
				IntPtr query;
				// An ArgumentException while building the prefix query is logged with the query
				// text, and the search still runs with the query handle as it stands.
				query = Environment.Is64BitProcess ? NativeMethods.GetQueryIntPtrX64() : NativeMethods.GetQueryIntPtrX86();
				try
				{
					if (Environment.Is64BitProcess)
					{
						NativeMethods.CreateQueryPrefixX64(query, Query);
					}
					else
					{
						NativeMethods.CreateQueryPrefixX86(query, Query);
					}
				}
				catch (ArgumentException exception)
				{
					Telemetry.TrackException(exception, SeverityLevel.Warning, exceptionFlow : ExceptionFlow.Expected, ("Description", Query));
				}

				IntPtr resultSet;
				// Reading Connection connects on first use, which also fills the field the error
				// code is read from.
				resultSet = Environment.Is64BitProcess ? NativeMethods.GetResultSetX64(Connection, query) : NativeMethods.GetResultSetX86(Connection, query);
				var errorcode = Environment.Is64BitProcess ? NativeMethods.GetErrorCodeX64(_connection) : NativeMethods.GetErrorCodeX86(_connection);
				// On error the result set is destroyed here. CheckErrorCodeAndThrow below throws
				// for every non-zero code, so a destroyed set is never wrapped.
				if (errorcode != 0)
				{
					if (Environment.Is64BitProcess)
					{
						NativeMethods.DestroyResultSetX64(resultSet);
					}
					else
					{
						NativeMethods.DestroyResultSetX86(resultSet);
					}
				}

				if (Environment.Is64BitProcess)
				{
					NativeMethods.DestroyQueryX64(query);
				}
				else
				{
					NativeMethods.DestroyQueryX86(query);
				}

				query = IntPtr.Zero;
				CheckErrorCodeAndThrow(errorcode);
				// The layout encoding text is parsed as the integer text format; a non-numeric
				// value throws FormatException here.
				return Task.FromResult<IFetchResultSet?>(new Z3950FetchResultSet(resultSet, Transformer.RecordLayout.Format, Convert.ToInt32(Transformer.RecordLayout.Encoding), Transformer.SubEncoding));
			}
			catch
			{
				throw;
			}
		}

		~Z3950Fetcher()
		{
			Dispose(false);
		}

		#endregion
	}
}
