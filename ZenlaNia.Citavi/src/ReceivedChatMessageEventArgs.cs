using System;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Gets his data from <see cref="ChatMessage"/> class
    /// </summary>
    public class ReceivedChatMessageEventArgs : EventArgs
	{
		#region Properties

		public ChatMessage ChatMessage { get; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Carries a received message to event handlers; the reference is stored as passed.
		/// </summary>
		public ReceivedChatMessageEventArgs(ChatMessage message)
		{
			ChatMessage = message;
		}

		#endregion Constructors
	}
}
