// Stands in for the generated gRPC client of the NVivo connector's message service (protobuf package
// qsrmessage): QueryRequest, QueryReply and MessageService.MessageServiceClient, with the protobuf
// wire format written and read by hand for the one field the program sets.
using System;
using System.IO;
using System.Text;
using Grpc.Core;

namespace Qsrmessage
{
	/// <summary>A SQL statement for the connector (field 1: message).</summary>
	public sealed class QueryRequest
	{
		public string Message { get; set; } = string.Empty;

		internal byte[] ToByteArray()
		{
			var text = Encoding.UTF8.GetBytes(Message ?? string.Empty);
			var output = new MemoryStream();
			if (text.Length > 0)
			{
				output.WriteByte(0x0A);
				for (uint length = (uint)text.Length; ; length >>= 7)
				{
					if (length < 0x80) { output.WriteByte((byte)length); break; }
					output.WriteByte((byte)(length | 0x80));
				}
				output.Write(text, 0, text.Length);
			}
			return output.ToArray();
		}
	}

	/// <summary>The connector's reply; the program only tells a reply from a failed call (null).</summary>
	public sealed class QueryReply
	{
		internal static QueryReply Parse(byte[] bytes) => new QueryReply { Size = bytes?.Length ?? 0 };

		/// <summary>The size of the reply on the wire, in bytes.</summary>
		public int Size { get; private set; }
	}

	public static class MessageService
	{
		const string ServiceName = "qsrmessage.MessageService";

		static readonly Method<QueryRequest, QueryReply> ExecStatementMethod = new Method<QueryRequest, QueryReply>(
			MethodType.Unary, ServiceName, "ExecStatement",
			Marshallers.Create<QueryRequest>(request => request.ToByteArray(), bytes => throw new NotSupportedException("The client does not read requests.")),
			Marshallers.Create<QueryReply>(reply => throw new NotSupportedException("The client does not write replies."), QueryReply.Parse));

		public class MessageServiceClient : ClientBase<MessageServiceClient>
		{
			public MessageServiceClient(ChannelBase channel) : base(channel) { }
			public MessageServiceClient(CallInvoker callInvoker) : base(callInvoker) { }
			protected MessageServiceClient(ClientBaseConfiguration configuration) : base(configuration) { }

			public virtual AsyncUnaryCall<QueryReply> ExecStatementAsync(QueryRequest request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default)
				=> CallInvoker.AsyncUnaryCall(ExecStatementMethod, null, new CallOptions(headers, deadline, cancellationToken), request);

			protected override MessageServiceClient NewInstance(ClientBaseConfiguration configuration) => new MessageServiceClient(configuration);
		}
	}
}
