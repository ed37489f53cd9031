/*
 * Wraps the text of a broadcast-channel message for handlers of the AblyClient.Broadcast event.
 */
using System;

namespace ZenlaNia.Citavi
{
  public class AblyBroadcastEventArgs : EventArgs
  {
    public string Message { get; set; }

    public AblyBroadcastEventArgs(string message)
    {
      Message = message;
    }
  }
}
