/*
 * Keeps one Ably realtime connection for the logged-in account, with three kinds of channel: a
 * per-user channel, a shared broadcast channel, and one channel for each project entered. Connect
 * builds the client lazily through Initialize and opens it. Each Connected event then runs
 * OnRealtimeConnected, which attaches the user and broadcast channels; their state changes decide
 * the Cloud connectivity state published through AblyConnectivity. "Send" messages on the user and
 * project channels are JSON string dictionaries, routed by their "Label" through ProcessMessage to
 * GenericSignalRCallbackFactory callbacks, while broadcast-channel messages raise the Broadcast
 * event. One semaphore serializes Connect, entering and closing project channels, and logout; the
 * Ably connection and channel callbacks run without it.
 */
using IO.Ably;
using IO.Ably.Realtime;
using IO.Ably.Transport;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WebSocket4NetTransport;

namespace ZenlaNia.Citavi
{
  public sealed class AblyClient
  {
    /// <summary>
    /// Null until Initialize succeeds and again after CloseAndLogoutAsync; while it is null,
    /// IsConnected reports false and ConnectionId reports null.
    /// </summary>
    private AblyRealtime _realtime;

    /// <summary>
    /// Binary lock over _realtime and the channel fields. It is not reentrant, so code already
    /// holding it calls CloseProjectChannelCoreAsync, never the locking wrappers, which would
    /// deadlock.
    /// </summary>
    private readonly SemaphoreSlim _semaphore = new(1, 1);
    /// <summary>
    /// Holds a project only after its channel attached, entered presence and got its message
    /// handler; the entry is removed when the channel is closed.
    /// </summary>
    private readonly Dictionary<Project, IRealtimeChannel> _projectChannels = new();
    private IRealtimeChannel _userChannel;
    private IRealtimeChannel _broadcastChannel;

    /// <summary>
    /// Incremented atomically for every user-channel message before any filtering, so dropped
    /// echoes are counted too; it is read through Interlocked so the 64-bit value is never torn.
    /// </summary>
    private long _userChannelMessagesReceived;

    public event EventHandler<AblyBroadcastEventArgs> Broadcast;
    /// <summary>
    /// Called from the broadcast channel's "Send" handler with the message data's ToString() as the
    /// text.
    /// </summary>
    private void OnBroadcast(string message) => Broadcast?.Invoke(this, new AblyBroadcastEventArgs(message));

    /// <summary>
    /// Lightweight live-trace helper for diagnosing Cloud connectivity transitions.
    /// </summary>
    static void DiagTrace(
        string             message,
        SeverityLevel      severityLevel = SeverityLevel.Information,
        (string K, object V)? property1  = null,
        (string K, object V)? property2  = null,
        [System.Runtime.CompilerServices.CallerFilePath]   string callerFilePath   = null,
        [System.Runtime.CompilerServices.CallerMemberName] string callerMemberName = null)
      => Telemetry.TrackTrace(
           message,
           severityLevel,
           property1: property1 ?? default,
           property2: property2 ?? default,
           callerFilePath: callerFilePath,
           callerMemberName: callerMemberName);

    internal ChannelState? UserChannelState      => _userChannel?.State;
    internal long          UserChannelMessagesReceived => Interlocked.Read(ref _userChannelMessagesReceived);

    /// <summary>
    /// Only the Connected state counts; a connection that is connecting, disconnected, or has no
    /// client yields false.
    /// </summary>
    internal bool IsConnected      => _realtime?.Connection?.State == ConnectionState.Connected;
    internal string ConnectionId   => _realtime?.Connection?.Id;

    /// <summary>
    /// Takes no lock, detaches no channels and keeps _realtime, so a later Connect reuses this
    /// client instead of building a new one; it throws NullReferenceException when no client was
    /// created.
    /// </summary>
    internal void Close() => _realtime.Close();

    /// <summary>
    /// Tears down the user and broadcast channels, then every project channel, then the connection,
    /// all under the lock, and clears _realtime so the next Connect builds a client with the
    /// account's current credentials. If no client exists, it returns at once.
    /// </summary>
    public async Task CloseAndLogoutAsync()
    {
      await _semaphore.WaitAsync();
      try
      {
        if (_realtime == null)
          return;

        // Unsubscribe from and detach personal and broadcast channels.
        _userChannel?.Unsubscribe();
        _userChannel?.Detach();
        // Clearing the fields makes OnRealtimeConnected create the channels and register their
        // handlers again on the next client.
        _userChannel = null;
        _broadcastChannel?.Unsubscribe();
        _broadcastChannel?.Detach();
        _broadcastChannel = null;

        // ToList snapshots the entries because CloseProjectChannelCoreAsync removes from the
        // dictionary; iterating it directly would throw.
        foreach (var projectChannel in _projectChannels.ToList())
          await CloseProjectChannelCoreAsync(projectChannel.Key);

        _realtime.Close();
        _realtime = null;
      }
      finally
      {
        _semaphore.Release();
      }
    }

    /// <summary>
    /// Blocking counterpart of CloseProjectChannelAsync that waits on the lock synchronously and
    /// uses the non-async Ably calls; a project that was never entered is ignored.
    /// </summary>
    internal void CloseProjectChannel(Project project)
    {
      _semaphore.Wait();
      try
      {
        if (_projectChannels.TryGetValue(project, out IRealtimeChannel channel))
        {
          // Presence is left only while attached; in any other state the channel is just
          // unsubscribed and detached.
          if (channel.State == ChannelState.Attached)
            channel.Presence.Leave();

          channel.Presence.Unsubscribe();
          channel.Unsubscribe();
          channel.Detach();

          _projectChannels.Remove(project);
        }
      }
      finally
      {
        _semaphore.Release();
      }
    }

    internal async Task CloseProjectChannelAsync(Project project)
    {
      await _semaphore.WaitAsync();
      try
      {
        await CloseProjectChannelCoreAsync(project);
      }
      finally
      {
        _semaphore.Release();
      }
    }

    /// <summary>
    /// Caller must hold the lock. It leaves presence if the channel is attached, drops all message
    /// and presence handlers, detaches, and then removes the entry, so a later
    /// EnterProjectChannelAsync creates and subscribes the channel afresh.
    /// </summary>
    private async Task CloseProjectChannelCoreAsync(Project project)
    {
      if (_projectChannels.TryGetValue(project, out IRealtimeChannel channel))
      {
        if (channel.State == ChannelState.Attached)
          await channel.Presence.LeaveAsync();

        channel.Presence.Unsubscribe();
        channel.Unsubscribe();
        await channel.DetachAsync();

        _projectChannels.Remove(project);
      }
    }

    /// <summary>
    /// Returns without action when no account is logged in, when already connected, or in offline
    /// mode. The channels are not set up here but by the Connected event handler.
    /// </summary>
    internal void Connect()
    {
      _semaphore.Wait();
      try
      {
        if (!CitaviAccount.IsLoggedIn || this.IsConnected || CitaviEngine.IsOfflineModeActive)
          return;

        this.Initialize();

        // Required because Initialize turns AutoConnect off; the call starts connecting and
        // returns before the connection is established.
        _realtime.Connect();
      }
      finally
      {
        _semaphore.Release();
      }
    }

    /// <summary>
    /// Returns silently when not connected. The first entry for a project attaches "citavi:group:"
    /// + project.Key and enters presence with no data. If the attach fails as unauthorized, it
    /// re-authorizes and tries once more, and a second failure throws AblyException. Entering an
    /// already stored project only re-attaches its channel.
    /// </summary>
    public async Task EnterProjectChannelAsync(Project project)
    {
      await _semaphore.WaitAsync();
      try
      {
        if (!IsConnected)
          return;

        if (!_projectChannels.ContainsKey(project))
        {
          var projectChannel = this._realtime.Channels.Get("citavi:group:" + project.Key);

          await projectChannel.AttachAsync();
          // A failed attach is retried only once, and only for an unauthorized error; any other
          // failure falls straight through to the throw below.
          if (projectChannel.State == ChannelState.Failed && projectChannel.ErrorReason.IsUnAuthorizedError)
          {
            await this._realtime.Auth.AuthorizeAsync();
            await projectChannel.AttachAsync();
          }

          if (projectChannel.State == ChannelState.Failed)
            throw new AblyException(projectChannel.ErrorReason);

          await projectChannel.Presence.UpdateAsync(null);

          // Skips messages whose ExcludeConnectionId matches this connection's id and dispatches
          // the rest by "Label"; a message without Label throws KeyNotFoundException inside the
          // callback.
          projectChannel.Subscribe("Send", message =>
          {
            IDictionary<string, string> properties = JsonConvert.DeserializeObject<IDictionary<string, string>>(message.Data.ToString());

            if (properties.TryGetValue("ExcludeConnectionId", out string excludeConnectionId) && excludeConnectionId == this.ConnectionId)
              return;

            ProcessMessage(properties["Label"], properties);
          });
          // The channel is stored only after every step above succeeded, so a throw leaves no
          // entry and the next call starts over.
          _projectChannels.Add(project, projectChannel);
        }
        else
          await _projectChannels[project].AttachAsync();
      }
      finally
      {
        _semaphore.Release();
      }
    }

    /// <summary>
    /// Returns if we should use the WebSocket4Net transport provider for Windows versions older than Windows 8.
    /// </summary>
    private bool UseWebsocket4Net()
    {
      // Example: version 6.1 (Windows 7) passes the 6 and below-2 test and returns true, while 6.2
      // or 10.0 returns false and keeps the default transport.
      int windowsMajorVersion = System.Environment.OSVersion.Version.Major;
      int windowsMinorVersion = System.Environment.OSVersion.Version.Minor;

      if (windowsMajorVersion < 6
          || (windowsMajorVersion == 6 && windowsMinorVersion < 2)) // is Windows Vista or Windows 7?
        return true;

      return false;
    }

    /// <summary>
    /// Caller must hold the lock. It builds the client only once, and not at all when the contact
    /// key or access token is empty, in which case _realtime stays null. Tokens come from the auth
    /// URL with the bearer token and client headers, the client id is the contact key, and the
    /// connection handler is registered exactly once here.
    /// </summary>
    private void Initialize()
    {
      if (_realtime != null)
        return;

      if (string.IsNullOrEmpty(CitaviAccount.ContactKey) || string.IsNullOrEmpty(CitaviAccount.AccessToken))
      {
        Telemetry.TrackTrace("AblyClient.Initialize: Cannot initialize - user not logged in");
        return;
      }

      var clientOptions = new ClientOptions();
      if (UseWebsocket4Net())
        clientOptions.TransportFactory = new WebSocketTransportFactory();

      // With AutoConnect off, the connection opens only when Connect calls _realtime.Connect.
      clientOptions.AutoConnect = false;
      clientOptions.ClientId = CitaviAccount.ContactKey;
      clientOptions.AuthUrl = new Uri(UrlBuilder.Combine(CitaviWebApiClient.GetAblyAuthUrl(), "api/ablyauth"));
      // The header holds the token current at this call, and these options are built once per
      // client.
      clientOptions.AuthHeaders["Authorization"] = "Bearer " + CitaviAccount.AccessToken;
      clientOptions.AuthHeaders.Add("ClientVersion", Environment.InformationalVersion.ToString());
      clientOptions.AuthHeaders.Add("SessionId", Telemetry.GetCurrentSessionId());
      clientOptions.AuthHeaders.Add("UserAgent", "Citavi/" + Environment.InformationalVersion.ToString());
      clientOptions.AuthHeaders.Add("Accept", "application/json");

      _realtime = new AblyRealtime(clientOptions);

      // Connected triggers channel setup. Failed, disconnected, suspended or closed publishes
      // Disconnected at once, without waiting for channel states, and all other events change
      // nothing.
      _realtime.Connection.On(stateChange =>
        {
          switch (stateChange.Event)
          {
            case ConnectionEvent.Connected:
              OnRealtimeConnected();
              break;
            case ConnectionEvent.Failed:
            case ConnectionEvent.Disconnected:
            case ConnectionEvent.Suspended:
            case ConnectionEvent.Closed:
              AblyConnectivity.CurrentConnectivityState = CloudConnectivityState.Disconnected;
              break;
          }
        });
    }

    /// <summary>
    /// Runs on every Connected event, reconnects included. If the contact key became empty in the
    /// meantime, it closes the connection and reports Disconnected. Otherwise it creates the two
    /// channels and their handlers only the first time and calls the non-blocking Attach on every
    /// connect. Connected is published later by the channel state handlers once both channels reach
    /// Attached.
    /// </summary>
    private void OnRealtimeConnected()
    {
      if (string.IsNullOrEmpty(CitaviAccount.ContactKey))
      {
        Telemetry.TrackTrace("AblyClient: Cannot create channels - user not logged in (ContactKey is null)");

        try
        {
          // A failure to close is sent to telemetry and not rethrown, so the Disconnected state
          // below is still published.
          _realtime?.Close();
        }
        catch(Exception ex)
        {
          Telemetry.TrackException(new ApplicationException("AblyClient: Failed to close connection after logout", ex));
        }

        AblyConnectivity.CurrentConnectivityState = CloudConnectivityState.Disconnected;
        return;
      }

      if (_userChannel == null)
      {
        this._userChannel = this._realtime.Channels.Get("citavi:group:" + CitaviAccount.ContactKey + ":broadcast");
        DiagTrace($"_userChannel created '{_userChannel.Name}', state={_userChannel.State}");

        _userChannel.On(channelStateChange =>
        {
          DiagTrace(
            $"_userChannel state {channelStateChange.Previous}->{channelStateChange.Current}.",
            channelStateChange.Error is null ? SeverityLevel.Information : SeverityLevel.Warning,
            property1: ("ChannelState", channelStateChange.Current),
            property2: ("ChannelError", channelStateChange.Error?.Message));
          UpdateConnectivityFromChannelStates();
        });

        _userChannel.Subscribe("Send", OnUserChannelMessage);
      }

      _userChannel.Attach();
      DiagTrace($"_userChannel.Attach() called, state={_userChannel.State}");

      if (_broadcastChannel == null)
      {
        _broadcastChannel = this._realtime.Channels.Get("citavi:user:broadcast");
        DiagTrace($"_broadcastChannel created '{_broadcastChannel.Name}', state={_broadcastChannel.State}");

        _broadcastChannel.On(channelStateChange =>
        {
          DiagTrace(
            $"_broadcastChannel state {channelStateChange.Previous}->{channelStateChange.Current}.",
            channelStateChange.Error is null ? SeverityLevel.Information : SeverityLevel.Warning,
            property1: ("ChannelState", channelStateChange.Current),
            property2: ("ChannelError", channelStateChange.Error?.Message));
          UpdateConnectivityFromChannelStates();
        });

        _broadcastChannel.Subscribe("Send", message => OnBroadcast(message.Data.ToString()));
      }

      _broadcastChannel.Attach();
      DiagTrace($"_broadcastChannel.Attach() called, state={_broadcastChannel.State}");

      // Evaluates once directly, since a channel that is already attached may raise no new state
      // change after Attach.
      UpdateConnectivityFromChannelStates();
    }

    /// <summary>
    /// Counts each message, then parses it as a dictionary of strings. It drops the sender's
    /// flagged echo, and drops messages whose ConnectionId names another connection. A message
    /// without ConnectionId is handled on every connection of this user, and one without Label
    /// throws.
    /// </summary>
    private void OnUserChannelMessage(Message message)
    {
      Interlocked.Increment(ref _userChannelMessagesReceived);
      IDictionary<string, string> properties = JsonConvert.DeserializeObject<IDictionary<string, string>>(message.Data.ToString());

      if (properties.TryGetValue("ExcludeConnectionId", out string excludeConnectionId) && excludeConnectionId == this.ConnectionId)
      {
        DiagTrace($"_userChannel msg DROPPED: own echo (ExcludeConnectionId={excludeConnectionId})");
        return;
      }

      // Example: a message with ConnectionId "A" that reaches connection "B" is dropped.
      if (properties.TryGetValue("ConnectionId", out string connectionId))
      {
        string myConn = _realtime.Connection.Id;
        if (connectionId != myConn)
        {
          DiagTrace($"_userChannel msg DROPPED: ConnectionId mismatch (msg={connectionId} vs me={myConn})");
          return;
        }
      }

      ProcessMessage(properties["Label"], properties);
    }

    // Publish Cloud connectivity when both channels are attached.
    private void UpdateConnectivityFromChannelStates()
    {
      // Example: connected, user channel Attached, broadcast channel Attaching gives Disconnected;
      // only connected with both channels Attached gives Connected.
      bool isConnected      = IsConnected;
      ChannelState? p = _userChannel?.State;
      ChannelState? b = _broadcastChannel?.State;

      //   • connected and both channels attached ⇒ Connected
      //   • anything else                        ⇒ Disconnected
      CloudConnectivityState desired =
        isConnected && p == ChannelState.Attached && b == ChannelState.Attached
          ? CloudConnectivityState.Connected
          : CloudConnectivityState.Disconnected;

      // Only a real transition is traced and assigned, so repeated events with no change produce
      // neither a trace nor a setter call.
      var before = AblyConnectivity.CurrentConnectivityState;
      if (before != desired)
      {
        DiagTrace(
          $"Cloud connectivity {before}->{desired}.",
          desired == CloudConnectivityState.Connected ? SeverityLevel.Information : SeverityLevel.Warning,
          property1: ("UserChannelState",      p),
          property2: ("BroadcastChannelState", b));

        AblyConnectivity.CurrentConnectivityState = desired;
      }
    }


    /// <summary>
    /// Calls GenericSignalRCallbackFactory.ExecuteCallbacks with the label, a payload whose type
    /// depends on the label, and the project key or null. Known labels that lack a required key are
    /// ignored. Unknown labels run the callbacks registered under the message's JobId, passing the
    /// whole dictionary.
    /// </summary>
    private static void ProcessMessage(string label, IDictionary<string, string> properties)
    {
      switch (label)
      {
        case "BroadcastSettingChange":
          GenericSignalRCallbackFactory.ExecuteCallbacks(label, properties,
            properties.TryGetValue("ProjectKey", out string settingChangeProjectKey) ? settingChangeProjectKey : null);
          break;

        case "UpdateLocalRepository":
          if (properties != null && properties.TryGetValue("ProjectKey", out string updateProjectKey))
          {
            GenericSignalRCallbackFactory.ExecuteCallbacks(label,
              (properties.TryGetValue("Changeset", out string changeset) && long.TryParse(changeset, out long result)) ? result : -1,
              updateProjectKey);
          }
          break;
        case "ToggleProjectSaveEnabledDisabled":
          if (properties != null && properties.TryGetValue("ProjectKey", out string toggleProjectSaveEnabledDisabledProjectKey) &&
              properties.TryGetValue("ContactKey", out string contactKey) &&
              properties.TryGetValue("IsProjectSaveEnabled", out string isSaveEnabled))
          {
            // bool.Parse throws FormatException for any value other than "true" or "false",
            // ignoring case.
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, new KeyValuePair<string, bool>(contactKey, bool.Parse(isSaveEnabled)), toggleProjectSaveEnabledDisabledProjectKey);
          }
          break;
        case "UpdateProjectUsers":
          if (properties != null && properties.TryGetValue("ProjectKey", out string changedProjectKey) &&
            properties.TryGetValue("ProjectUsers", out string updatedProjectUsers))
          {
            // ProjectUsers is itself a JSON array string, so a second deserialization step is
            // needed.
            var projectUsers = JsonConvert.DeserializeObject<IEnumerable<DesktopCloudUserInfo>>(updatedProjectUsers);
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, projectUsers, changedProjectKey);
          }
          break;
        case "ReceivedChatMessage":
          if (properties != null && properties.TryGetValue("ProjectKey", out string chatBroadcastProjectKey) &&
            properties.TryGetValue("ChatMessage", out string chatMessage))
          {
            var message = JsonConvert.DeserializeObject<ChatMessage>(chatMessage);
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, message, chatBroadcastProjectKey);
          }
          break;
        case "ProjectDeleted":
          if (properties != null && properties.TryGetValue("ProjectKey", out string deletedProjectKey))
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, deletedProjectKey, null);
          break;

        case "ProjectProperties":
          if (properties != null && properties.TryGetValue("ProjectKey", out string projectPropertiesChangedKey))
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, properties, projectPropertiesChangedKey);
          break;

        case "ProjectRoleChanged":
          if (properties != null && properties.TryGetValue("ProjectKey", out string roleChangedProjectKey))
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, properties, roleChangedProjectKey);
          break;

        case "ProjectMemberAdded":
        case "ProjectMemberInvited":
        case "ProjectMemberRemoved":
          if (
            properties != null &&
            properties.TryGetValue("ProjectKey", out string memberChanged) &&
            properties.TryGetValue("ContactKey", out string member)
          )
          {
            // Returning here ends ProcessMessage, which has the same effect as break.
            if (string.IsNullOrEmpty(member) || string.IsNullOrEmpty(memberChanged))
              return;

            GenericSignalRCallbackFactory.ExecuteCallbacks(label, member, memberChanged);
          }
          break;

        case "OnlineUsersChanged":
          // The project key is passed both as the payload and as the scope.
          if (properties != null && properties.TryGetValue("ProjectKey", out string projectKey))
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, projectKey, projectKey);
          break;

        case "ConvertToUtc":
          if (properties != null && properties.TryGetValue("ProjectKey", out string projecUtcKey))
            GenericSignalRCallbackFactory.ExecuteCallbacks(label, properties, projecUtcKey);
          break;

        case "ExportCommon":

          string expJobId = null;

          // Runs the "ExportCommon" callbacks with TaskStatus, then unregisters by JobId parsed as
          // a Guid. A JobId that is not a Guid throws FormatException, and a missing TaskStatus
          // throws KeyNotFoundException before the unregister.
          if (properties != null && properties.TryGetValue("JobId", out expJobId) &&
              properties != null && properties.TryGetValue("ProjectKey", out string exportProjectKey))
          {
            GenericSignalRCallbackFactory.ExecuteCallbacks("ExportCommon", properties["TaskStatus"], exportProjectKey);

            GenericSignalRCallbackFactory.Unregister(new Guid(expJobId));
          }

          break;

        default:
          string jobId = null;
          if (properties != null && properties.TryGetValue("JobId", out jobId))
            GenericSignalRCallbackFactory.ExecuteCallbacks(jobId, properties, null);
          break;
      }
    }

    /// <summary>
    /// Asks the Ably client for a new token through its configured auth URL; it throws
    /// NullReferenceException when no client exists.
    /// </summary>
    internal async Task RefreshAccessTokenAsync()
      => await _realtime.Auth.AuthorizeAsync();
  }
}
