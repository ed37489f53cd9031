// Stands in for the Ably realtime client (IO.Ably, IO.Ably.Realtime, IO.Ably.Transport and the
// WebSocket4Net transport). The realtime service is a host these machines lack: connecting asks the
// configured AuthUrl for a token as the client does (so sign-in errors surface), and then joins an
// in-process broker, so channels and presence are shared in this process only; no messages arrive.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using IO.Ably.Realtime;
using IO.Ably.Transport;

namespace IO.Ably
{
	public enum LogLevel { Debug = 0, Warning = 1, Error = 2, None = 99 }

	public interface ILoggerSink
	{
		void LogEvent(LogLevel level, string message);
	}

	public enum ConnectionState { Initialized, Connecting, Connected, Disconnected, Suspended, Closing, Closed, Failed }
	public enum ConnectionEvent { Initialized, Connecting, Connected, Disconnected, Suspended, Closing, Closed, Failed, Update }

	public class ErrorInfo
	{
		public ErrorInfo(string message, int code, HttpStatusCode? statusCode = null) { Message = message; Code = code; StatusCode = statusCode; }
		public string Message { get; }
		public int Code { get; }
		public HttpStatusCode? StatusCode { get; }
		public bool IsUnAuthorizedError => StatusCode == HttpStatusCode.Unauthorized;
		public override string ToString() => $"[ErrorInfo Code: {Code}; StatusCode: {StatusCode}; Message: {Message}]";
	}

	public class AblyException : Exception
	{
		public AblyException(ErrorInfo errorInfo) : base(errorInfo?.Message) { ErrorInfo = errorInfo; }
		public AblyException(string message) : this(new ErrorInfo(message, 50000)) { }
		public ErrorInfo ErrorInfo { get; }
	}

	public class Message
	{
		public Message() { }
		public string Id { get; set; }
		public string Name { get; set; }
		public object Data { get; set; }
		public string ClientId { get; set; }
		public string ConnectionId { get; set; }
		public DateTimeOffset? Timestamp { get; set; }
	}

	public class ClientOptions
	{
		public ClientOptions() { }
		public ClientOptions(string key) { Key = key; }
		public string Key { get; set; }
		public string ClientId { get; set; }
		public Uri AuthUrl { get; set; }
		public Dictionary<string, string> AuthHeaders { get; set; } = new Dictionary<string, string>();
		public bool AutoConnect { get; set; } = true;
		public ITransportFactory TransportFactory { get; set; }
		public LogLevel? LogLevel { get; set; }
		public ILoggerSink LogHandler { get; set; }
	}

	public class ConnectionStateChange : EventArgs
	{
		internal ConnectionStateChange(ConnectionState previous, ConnectionState current, ErrorInfo reason)
		{
			Previous = previous; Current = current; Reason = reason;
			Event = (ConnectionEvent)Enum.Parse(typeof(ConnectionEvent), current.ToString());
		}

		public ConnectionState Previous { get; }
		public ConnectionState Current { get; }
		public ConnectionEvent Event { get; }
		public ErrorInfo Reason { get; }
	}

	public class Connection
	{
		readonly List<Action<ConnectionStateChange>> _handlers = new List<Action<ConnectionStateChange>>();
		public ConnectionState State { get; private set; } = ConnectionState.Initialized;
		public string Id { get; private set; }
		/// <summary>
		/// The connection key is the connection id in this stub, whereas Ably issues a separate
		/// connection key, used for recovering the connection, that differs from its id.
		/// </summary>
		public string Key => Id;
		public ErrorInfo ErrorReason { get; private set; }

		public void On(Action<ConnectionStateChange> handler) { lock (_handlers) _handlers.Add(handler); }
		public void Off() { lock (_handlers) _handlers.Clear(); }

		internal void Set(ConnectionState state, ErrorInfo reason = null)
		{
			var previous = State;
			State = state;
			ErrorReason = reason;
			Id = state == ConnectionState.Connected ? Id ?? Guid.NewGuid().ToString("N").Substring(0, 10) : state == ConnectionState.Closed || state == ConnectionState.Failed ? null : Id;
			Action<ConnectionStateChange>[] handlers;
			lock (_handlers) handlers = _handlers.ToArray();
			foreach (var handler in handlers)
				handler(new ConnectionStateChange(previous, state, reason));
		}
	}

	/// <summary>Token requests to the AuthUrl, with the configured headers.</summary>
	public class AblyAuth
	{
		readonly ClientOptions _options;
		static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal AblyAuth(ClientOptions options) { _options = options; }
		public string CurrentToken { get; private set; }

		public async Task<string> AuthorizeAsync()
		{
			// Only AuthUrl is used here and a Key set in the options is ignored, so a client given
			// an API key alone fails with 40102, whereas the Ably client can authenticate with the
			// key itself.
			if (_options.AuthUrl == null)
				throw new AblyException(new ErrorInfo("No AuthUrl is set, so no token can be requested.", 40102, HttpStatusCode.Unauthorized));
			using (var request = new HttpRequestMessage(HttpMethod.Get, _options.AuthUrl))
			{
				foreach (var header in _options.AuthHeaders)
					request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				HttpResponseMessage response;
				try { response = await Http.SendAsync(request).ConfigureAwait(false); }
				catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
				{ throw new AblyException(new ErrorInfo("The token request failed: " + e.Message, 80000)); }
				using (response)
				{
					if (!response.IsSuccessStatusCode)
						throw new AblyException(new ErrorInfo("The token request was refused: " + (int)response.StatusCode, 40170, response.StatusCode));
					return CurrentToken = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				}
			}
		}
	}

	public class AblyRealtime : IDisposable
	{
		readonly ClientOptions _options;

		public AblyRealtime(ClientOptions options)
		{
			_options = options ?? throw new ArgumentNullException(nameof(options));
			Auth = new AblyAuth(options);
			Channels = new RealtimeChannels(this);
			if (options.AutoConnect)
				Connect();
		}

		public Connection Connection { get; } = new Connection();
		public RealtimeChannels Channels { get; }
		public AblyAuth Auth { get; }
		public string ClientId => _options.ClientId;

		public void Connect()
		{
			if (Connection.State == ConnectionState.Connecting || Connection.State == ConnectionState.Connected) return;
			Connection.Set(ConnectionState.Connecting);
			Task.Run(async () =>
			{
				try
				{
					await Auth.AuthorizeAsync().ConfigureAwait(false);
					Connection.Set(ConnectionState.Connected);
				}
				catch (AblyException e)
				{
					Log(LogLevel.Error, e.Message);
					// Nothing reconnects after this. The Ably client retries a disconnected
					// connection on its own, but in this stub a later Connect call is needed.
					Connection.Set(e.ErrorInfo.IsUnAuthorizedError ? ConnectionState.Failed : ConnectionState.Disconnected, e.ErrorInfo);
				}
			});
		}

		public void Close()
		{
			if (Connection.State == ConnectionState.Closed) return;
			Connection.Set(ConnectionState.Closing);
			foreach (var channel in Channels.ToList())
				channel.Detach();
			Connection.Set(ConnectionState.Closed);
		}

		internal void Log(LogLevel level, string message)
		{
			if (level >= (_options.LogLevel ?? LogLevel.Warning))
				_options.LogHandler?.LogEvent(level, message);
		}

		public void Dispose() => Close();
	}
}

namespace IO.Ably.Realtime
{
	public enum ChannelState { Initialized, Attaching, Attached, Detaching, Detached, Suspended, Failed }

	public class ChannelStateChange : EventArgs
	{
		internal ChannelStateChange(ChannelState previous, ChannelState current, ErrorInfo error) { Previous = previous; Current = current; Error = error; }
		public ChannelState Previous { get; }
		public ChannelState Current { get; }
		public ErrorInfo Error { get; }
	}

	public interface IRealtimeChannel
	{
		string Name { get; }
		ChannelState State { get; }
		ErrorInfo ErrorReason { get; }
		Presence Presence { get; }
		void Attach();
		Task AttachAsync();
		void Detach();
		Task DetachAsync();
		void On(Action<ChannelStateChange> handler);
		void Subscribe(Action<Message> handler);
		void Subscribe(string eventName, Action<Message> handler);
		void Unsubscribe();
	}

	/// <summary>Keeps the channels of each name in this process, for presence.</summary>
	static class Broker
	{
		internal static readonly ConcurrentDictionary<string, List<RealtimeChannel>> Channels = new ConcurrentDictionary<string, List<RealtimeChannel>>();
	}

	public class PresenceMessage
	{
		public string ClientId { get; set; }
		public string ConnectionId { get; set; }
		public object Data { get; set; }
	}

	public class Presence
	{
		readonly RealtimeChannel _channel;
		readonly List<Action<PresenceMessage>> _handlers = new List<Action<PresenceMessage>>();
		internal Presence(RealtimeChannel channel) { _channel = channel; }
		internal bool IsPresent { get; private set; }
		internal object Data { get; private set; }

		public void Enter(object data = null) => UpdateAsync(data).Wait();

		public Task UpdateAsync(object data)
		{
			// Ably attaches the channel implicitly when presence is entered. This stub does not:
			// it throws 91001 unless the channel is already attached, so callers must finish
			// AttachAsync first.
			if (_channel.State != ChannelState.Attached)
				throw new AblyException(new ErrorInfo("The channel is not attached, so presence cannot be entered.", 91001));
			IsPresent = true;
			Data = data;
			return Task.CompletedTask;
		}

		public Task LeaveAsync(object data = null) { IsPresent = false; Data = data; return Task.CompletedTask; }
		public void Leave(object data = null) => LeaveAsync(data).Wait();

		/// <summary>The members present on channels of this name in this process.</summary>
		public Task<IEnumerable<PresenceMessage>> GetAsync()
		{
			var channels = Broker.Channels.TryGetValue(_channel.Name, out var list) ? list : new List<RealtimeChannel>();
			lock (channels)
				return Task.FromResult<IEnumerable<PresenceMessage>>(channels.Where(c => c.Presence.IsPresent).Select(c => new PresenceMessage { ClientId = c.Client.ClientId, ConnectionId = c.Client.Connection.Id, Data = c.Presence.Data }).ToList());
		}

		/// <summary>
		/// These handlers are stored but never called, unlike in Ably, which reports members
		/// entering, updating and leaving. In this stub GetAsync is the only way to see other
		/// members.
		/// </summary>
		public void Subscribe(Action<PresenceMessage> handler) { lock (_handlers) _handlers.Add(handler); }
		public void Unsubscribe() { lock (_handlers) _handlers.Clear(); }
	}

	public class RealtimeChannel : IRealtimeChannel
	{
		readonly List<Action<ChannelStateChange>> _stateHandlers = new List<Action<ChannelStateChange>>();
		readonly List<(string Name, Action<Message> Handler)> _subscriptions = new List<(string, Action<Message>)>();

		internal RealtimeChannel(AblyRealtime client, string name)
		{
			Client = client;
			Name = name;
			Presence = new Presence(this);
			var channels = Broker.Channels.GetOrAdd(name, _ => new List<RealtimeChannel>());
			lock (channels) channels.Add(this);
		}

		internal AblyRealtime Client { get; }
		public string Name { get; }
		public ChannelState State { get; private set; } = ChannelState.Initialized;
		public ErrorInfo ErrorReason { get; private set; }
		public Presence Presence { get; }

		void Set(ChannelState state, ErrorInfo error = null)
		{
			var previous = State;
			State = state;
			ErrorReason = error;
			Action<ChannelStateChange>[] handlers;
			lock (_stateHandlers) handlers = _stateHandlers.ToArray();
			foreach (var handler in handlers)
				handler(new ChannelStateChange(previous, state, error));
		}

		/// <summary>Attaches once the connection is up; without a connection the channel fails with the connection's reason.</summary>
		public async Task AttachAsync()
		{
			if (State == ChannelState.Attached) return;
			Set(ChannelState.Attaching);
			if (Client.Connection.State == ConnectionState.Initialized) Client.Connect();
			for (int i = 0; i < 300 && Client.Connection.State == ConnectionState.Connecting; i++)
				await Task.Delay(100).ConfigureAwait(false);
			if (Client.Connection.State == ConnectionState.Connected) Set(ChannelState.Attached);
			else Set(ChannelState.Failed, Client.Connection.ErrorReason ?? new ErrorInfo("The connection is " + Client.Connection.State + ".", 80000));
		}

		public void Attach() => Task.Run(AttachAsync);
		public Task DetachAsync() { if (State != ChannelState.Detached) Set(ChannelState.Detached); return Task.CompletedTask; }
		public void Detach() => DetachAsync();
		public void On(Action<ChannelStateChange> handler) { lock (_stateHandlers) _stateHandlers.Add(handler); }
		public void Subscribe(Action<Message> handler) => Subscribe(null, handler);
		public void Subscribe(string eventName, Action<Message> handler) { lock (_subscriptions) _subscriptions.Add((eventName, handler)); }
		public void Unsubscribe() { lock (_subscriptions) _subscriptions.Clear(); }
	}

	public class RealtimeChannels : IEnumerable<IRealtimeChannel>
	{
		readonly AblyRealtime _client;
		readonly ConcurrentDictionary<string, RealtimeChannel> _channels = new ConcurrentDictionary<string, RealtimeChannel>();
		internal RealtimeChannels(AblyRealtime client) { _client = client; }
		public IRealtimeChannel Get(string name) => _channels.GetOrAdd(name, n => new RealtimeChannel(_client, n));
		public IEnumerator<IRealtimeChannel> GetEnumerator() => _channels.Values.Cast<IRealtimeChannel>().ToList().GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace IO.Ably.Transport
{
	/// <summary>Makes the transport a connection uses; the in-process broker needs none.</summary>
	public interface ITransportFactory
	{
		string Name { get; }
	}
}

namespace WebSocket4NetTransport
{
	/// <summary>The WebSocket4Net transport for older Windows versions.</summary>
	public class WebSocketTransportFactory : IO.Ably.Transport.ITransportFactory
	{
		public string Name => "WebSocket4Net";
	}
}
