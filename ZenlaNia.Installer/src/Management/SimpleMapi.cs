/*
 * Marshals a MailMessage into Simple MAPI structures and calls MAPISendMail. Recipients and
 * attachments go into unmanaged arrays that a MapiMessage points to, and a finally block frees
 * them whether the call returns or throws. The flags let MAPI log on with its own UI and show the
 * message in a dialog instead of sending it directly.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenlaNia.Installer.Management
{
	/// <summary>
	/// Hands a MailMessage to the default mail program through Simple MAPI (mapi32.dll), which
	/// shows it for sending. Throws where no mail program is registered.
	/// </summary>
	public static class SimpleMapi
	{
		#region Constants

		const int MAPI_LOGON_UI = 0x1;
		const int MAPI_DIALOG = 0x8;
		const int MAPI_TO = 1;
		const int MAPI_CC = 2;
		const int MAPI_BCC = 3;

		#endregion

		#region Methods

		public static void Send(MailMessage mail)
		{
			// To, Cc and Bcc fill one array in that order; e.g. 2 To and 1 Cc give three entries
			// at indexes 0, 1 and 2.
			int recipientCount = mail.To.Count + mail.Cc.Count + mail.Bcc.Count;
			var recipients = new MapiRecipDesc[recipientCount];
			int index = 0;
			// The SMTP: prefix tells MAPI the address type along with the address.
			foreach (Recipient recipient in mail.To)
				recipients[index++] = new MapiRecipDesc { ulRecipClass = MAPI_TO, lpszName = recipient.Name, lpszAddress = "SMTP:" + recipient.Address };
			foreach (Recipient recipient in mail.Cc)
				recipients[index++] = new MapiRecipDesc { ulRecipClass = MAPI_CC, lpszName = recipient.Name, lpszAddress = "SMTP:" + recipient.Address };
			foreach (Recipient recipient in mail.Bcc)
				recipients[index++] = new MapiRecipDesc { ulRecipClass = MAPI_BCC, lpszName = recipient.Name, lpszAddress = "SMTP:" + recipient.Address };

			var files = new MapiFileDesc[mail.Attachments.Count];
			// An nPosition of -1 asks MAPI not to place the attachment at a position in the body
			// text.
			for (int i = 0; i < files.Length; i++)
				files[i] = new MapiFileDesc { nPosition = -1, lpszPathName = mail.Attachments[i].FileName };

			IntPtr recipientBuffer = ToBuffer(recipients);
			IntPtr fileBuffer = ToBuffer(files);
			try
			{
				var message = new MapiMessage
				{
					lpszSubject = mail.Subject,
					lpszNoteText = mail.Body,
					nRecipCount = recipientCount,
					lpRecips = recipientBuffer,
					nFileCount = files.Length,
					lpFiles = fileBuffer
				};

				// Zero session and window handles let MAPI open its own session with no parent
				// window.
				int error = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
				// 1 is MAPI_USER_ABORT: the user closed the mail without sending.
				if (error > 1)
					throw new InvalidOperationException("MAPISendMail failed with error " + error);
			}
			finally
			{
				FreeBuffer(recipientBuffer, typeof(MapiRecipDesc), recipients.Length);
				FreeBuffer(fileBuffer, typeof(MapiFileDesc), files.Length);
			}
		}

		static IntPtr ToBuffer<T>(T[] items)
		{
			// An empty array gives a null pointer with a count of zero, which MAPI accepts;
			// FreeBuffer skips such a pointer.
			if (items.Length == 0)
				return IntPtr.Zero;

			int size = Marshal.SizeOf(typeof(T));
			IntPtr buffer = Marshal.AllocHGlobal(size * items.Length);
			// Each element is copied at offset i * size. Its strings become new ANSI copies in
			// unmanaged memory, which DestroyStructure frees later.
			for (int i = 0; i < items.Length; i++)
				Marshal.StructureToPtr(items[i], new IntPtr(buffer.ToInt64() + i * size), false);
			return buffer;
		}

		static void FreeBuffer(IntPtr buffer, Type type, int count)
		{
			if (buffer == IntPtr.Zero)
				return;

			int size = Marshal.SizeOf(type);
			for (int i = 0; i < count; i++)
				Marshal.DestroyStructure(new IntPtr(buffer.ToInt64() + i * size), type);
			Marshal.FreeHGlobal(buffer);
		}

		#endregion

		#region Native

		[DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
		static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		/// <summary>
		/// A class, not a struct, so passing it by value marshals a pointer to the structure, as
		/// the native call expects.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		class MapiMessage
		{
			public int reserved;
			public string lpszSubject;
			public string lpszNoteText;
			public string lpszMessageType;
			public string lpszDateReceived;
			public string lpszConversationID;
			public int flags;
			public IntPtr lpOriginator;
			public int nRecipCount;
			public IntPtr lpRecips;
			public int nFileCount;
			public IntPtr lpFiles;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct MapiRecipDesc
		{
			public int reserved;
			public int ulRecipClass;
			public string lpszName;
			public string lpszAddress;
			public int ulEIDSize;
			public IntPtr lpEntryID;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		struct MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int nPosition;
			public string lpszPathName;
			public string lpszFileName;
			public IntPtr lpFileType;
		}

		#endregion
	}
}
