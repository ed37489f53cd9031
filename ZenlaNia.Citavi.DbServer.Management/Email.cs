/*
 * Sends a backup report by mail, either through an SMTP server or, when a pickup directory is set,
 * by writing it into that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;

namespace ZenlaNia.Citavi.DbServer.Management
{
	public static class Email
	{
		#region Methods

		/// <summary>
		/// Sends <paramref name="body"/> to the provider's targets. A missing or empty attachment path
		/// sends the mail without attachment.
		/// </summary>
		public static void Send(EmailProvider provider, string body, string subject, string attachmentPath)
		{
			if (provider == null) throw new ArgumentNullException(nameof(provider));

			// Receivers are split on ';' and ',', trimmed, and empty ones dropped: "a; b,," gives
			// a and b.
			var targets = (provider.Targets ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
												 .Select(target => target.Trim())
												 .Where(target => target.Length != 0)
												 .ToList();
			if (!targets.Any()) throw new InvalidOperationException("No e-mail receiver is configured.");

			using (var message = new MailMessage())
			{
				// The account name is the sender when it is an address; otherwise the first receiver.
				message.From = new MailAddress(!string.IsNullOrEmpty(provider.UserName) && provider.UserName.Contains("@") ? provider.UserName : targets[0]);
				targets.ForEach(target => message.To.Add(target));
				message.Subject = subject;
				message.Body = body;

				// A path to a file that does not exist is skipped, so the mail goes out without an
				// attachment.
				if (!string.IsNullOrEmpty(attachmentPath) && File.Exists(attachmentPath))
					message.Attachments.Add(new Attachment(attachmentPath));

				using (var client = new SmtpClient())
				{
					// Host, port, SSL and credentials apply only without a pickup directory;
					// credentials are set only when a user name is given.
					if (string.IsNullOrEmpty(provider.PickupDirectory))
					{
						client.Host = provider.Host;
						client.Port = provider.Port;
						client.EnableSsl = provider.EnableSSL;
						client.DeliveryMethod = SmtpDeliveryMethod.Network;
						if (!string.IsNullOrEmpty(provider.UserName))
							client.Credentials = new NetworkCredential(provider.UserName, provider.Password);
					}
					else
					{
						client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
						// A relative pickup folder is resolved against the current directory.
						client.PickupDirectoryLocation = Path.GetFullPath(provider.PickupDirectory);
					}
					client.Send(message);
				}
			}
		}

		#endregion
	}
}
