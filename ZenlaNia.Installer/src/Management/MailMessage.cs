/*
 * Holds the parts of a mail message: subject, body, To, Cc and Bcc recipients, and attachments.
 * Each collection is created once per instance and exposed only through a getter, so callers add
 * to it in place rather than replacing it. Subject and Body turn null into an empty string but,
 * unlike Recipient and Attachment, do not trim.
 */
using System;

namespace ZenlaNia.Installer.Management
{
	public class MailMessage
	{
		#region Properties

		private AttachmentCollection _attachments = new AttachmentCollection();
		private String _body = String.Empty;
		private RecipientCollection _bcc = new RecipientCollection();
		private RecipientCollection _cc = new RecipientCollection();
		private String _subject = String.Empty;
		private RecipientCollection _to = new RecipientCollection();

		#endregion Properties

		#region Constructors

		public MailMessage() { }

		#endregion Constructors

		#region Methods

		public AttachmentCollection Attachments
		{
			get
			{
				return _attachments;
			}
		}

		public String Body
		{
			get
			{
				return _body;
			}
			set
			{
				// Null becomes empty, so Body never returns null.
				if (value == null)
					value = String.Empty;

				if (value != _body)
					_body = value;
			}
		}

		public RecipientCollection Bcc
		{
			get
			{
				return _bcc;
			}
		}

		public RecipientCollection Cc
		{
			get
			{
				return _cc;
			}
		}

		public String Subject
		{
			get
			{
				return _subject;
			}
			set
			{
				// Null becomes empty, so Subject never returns null.
				if (value == null)
					value = String.Empty;

				if (value != _subject)
					_subject = value;
			}
		}

		public RecipientCollection To
		{
			get
			{
				return _to;
			}
		}

		#endregion Methods
	}
}
