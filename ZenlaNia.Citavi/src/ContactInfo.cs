using System;
using System.Drawing;
using System.Runtime.Serialization;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Resources;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Contains information about the project members
	/// </summary>
	[DataContract]
	public class ContactInfo
	{
		/// <summary>
		/// Key prefixes select the contact type. A key with none of them is a cloud key.
		/// </summary>
		internal const string Prefix_SQLServer_AD = "*";
		internal const string Prefix_SQLServer_SSU = "+";
		internal const string Prefix_PlainText = "_";

		[DataMember]
		private string _fullName = string.Empty;
		/// <summary>
		/// When false, FullName of a directory (AD) contact appends its principal name to tell
		/// equal names apart.
		/// </summary>
		internal bool HasUniqueName { get; set; } = true;

		//-------------------------------------------------------------------------------------
		// Constructor

		/// <summary>
		/// Returns a new instance of the <see cref="ContactInfo"/> class.
		/// </summary>
		/// <param name="key">The Key.</param>
		[JsonConstructor]
		internal ContactInfo(string key)
		{
			Key = key;
			if (string.IsNullOrEmpty(key)) { ContactInfoType = ContactInfoType.Unknown; return; }

			if (key.StartsWith(Prefix_SQLServer_AD)) { ContactInfoType = ContactInfoType.SQLServer_AD; return; }
			if (key.StartsWith(Prefix_SQLServer_SSU)) { ContactInfoType = ContactInfoType.SQLServer_SSU; return; }
			if (key.StartsWith(Prefix_PlainText)) { ContactInfoType = ContactInfoType.Desktop; return; }
			ContactInfoType = ContactInfoType.Cloud;
		}

		/// <summary>
		/// The type is taken as given and not checked against the key's prefix.
		/// </summary>
		internal ContactInfo(string key, ContactInfoType contactInfoType, string fullName = null)
		{
			Key = key;
			ContactInfoType = contactInfoType;
			FullName = fullName;
		}

		//-------------------------------------------------------------------------------------
		// Properties

		/// <summary>
		/// Gets or sets the ContactInfoType.
		/// </summary>
		internal ContactInfoType ContactInfoType { get; set; }

		/// <summary>
		/// Gets if the Contact has confirmed the invitation to be a member of the project.
		/// </summary>
		public bool Confirmed => !InvitationPending;

		/// <summary>
		/// Gets a text if the Contact has confirmed the invitation to be a member of the project. (Translated)
		/// </summary>
		public string ConfirmedText => InvitationPending ? Strings.No : Strings.Yes;

		/// <summary>
		/// Gets or sets the email.
		/// </summary>
		[DataMember]
		public string Email { get; internal set; }

		/// <summary>
		/// The firstname
		/// </summary>
		[DataMember]
		private string FirstName { get; set; }

		/// <summary>
		/// Gets or sets the full name.
		/// </summary>
		public string FullName
		{
			get
			{
				try
				{
					// Unknown contacts show the Unknown text with the key, minus its one-character
					// prefix if it has one. For example, key "_abc" gives "... (abc)".
					if (ContactInfoType == ContactInfoType.Unknown)
					{
						if (!string.IsNullOrEmpty(Key) && (Key.StartsWith(Prefix_PlainText) || Key.StartsWith(Prefix_SQLServer_AD) || Key.StartsWith(Prefix_SQLServer_SSU))) return Enums.ProjectDbPermission_Unknown + " (" + Key.Substring(1) + ")";
						else if (!string.IsNullOrEmpty(Key)) return Enums.ProjectDbPermission_Unknown + " (" + Key + ")";
						else return Enums.ProjectDbPermission_Unknown;
					}

					// Computed on each read and not stored, so _fullName keeps the plain name.
					if (ContactInfoType == ContactInfoType.SQLServer_AD && !HasUniqueName)
						return _fullName + " (" + Key.Substring(Prefix_SQLServer_AD.Length) + ")";


					// The name is built lazily. A Cloud contact with no first or last name stays
					// empty and is rebuilt on every read.
					if (string.IsNullOrEmpty(_fullName))
						BuildFullName();

					return _fullName;
				}
				catch (Exception ex)
				{
					// Any failure falls back to the Unknown text instead of throwing.
					ex.TrackException();
					return Enums.ProjectDbPermission_Unknown;
				}
			}
			internal set
			{
				_fullName = value;
			}
		}

		/// <summary>
		/// Gets or Sets the image of the contact
		/// </summary>		
		[DataMember]
		public byte[] Image { get; internal set; }

		/// <summary>
		/// Gets or Sets the Url of the image.
		/// </summary>		
		[DataMember]
		public string ImageUrl { get; internal set; }

		/// <summary>
		/// The initials
		/// </summary>
		[DataMember]
		public string Initials { get; internal set; }

		/// <summary>
		/// Gets or sets a Value that indicates of the contact confirmed he invitation or not.
		/// </summary>
		[DataMember]
		public bool InvitationPending { get; set; }

		/// <summary>
		/// Gets or sets the date when the invitation was sent to the contact.
		/// </summary>		
		[DataMember]
		public DateTime? InvitationSent { get; set; }

		/// <summary>
		/// Gets a Value that indicates if this Contact is a Cloud Contact or not.
		/// </summary>
		public bool IsCloudContact => ContactInfoType == ContactInfoType.Cloud;

		/// <summary>
		/// Gets a Value that indicates if this Contact is a Desktop Contact or not.
		/// </summary>
		public bool IsDesktopContact => ContactInfoType == ContactInfoType.Desktop;

		/// <summary>
		/// Gets a Value that indicates if the type of this instance is unknown.
		/// </summary>
		public bool IsUnknown => ContactInfoType == ContactInfoType.Unknown;

		/// <summary>
		/// Gets a Value that indicates if this Contact is a SQL Server AD Contact or not.
		/// </summary>
		public bool IsSQLServerADContact => ContactInfoType == ContactInfoType.SQLServer_AD;

		/// <summary>
		/// Gets a Value that indicates if this Contact is a SQL Server SSU Contact or not.
		/// </summary>
		public bool IsSQLServerSSUContact => ContactInfoType == ContactInfoType.SQLServer_SSU;

		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		[DataMember]
		public string Key { get; internal set; }

		/// <summary>
		/// The lastname
		/// </summary>
		[DataMember]
		private string LastName { get; set; }

		/// <summary>
		/// Gets or sets the role key.
		/// </summary>
		[DataMember]
		public string ProjectRoleKey { get; internal set; }

		/// <summary>
		/// Gets the Cloud ProjectRole.
		/// </summary>
		[DataMember]
		public ProjectRoleType? ProjectRoleType { get; internal set; }

		/// <summary>
		/// Gets the name of the Cloud ProjectRole.
		/// </summary>
		public string ProjectRoleName
		{
			get
			{
				if (!ProjectRoleType.HasValue) return string.Empty;
				return ResourceHelper.GetEnumName(ProjectRoleType.Value);
			}
		}

		/// <summary>
		/// Gets the AzureB2C Id.
		/// </summary>
		[DataMember]
		public string AzureB2CId { get; internal set; }

		//-------------------------------------------------------------------------------------
		// Methods

		internal void BuildFullName()
		{
			// Unknown has no case, so its name is left unchanged. Desktop and SSU names are the
			// key without its prefix.
			switch (ContactInfoType)
			{
				case ContactInfoType.Cloud:
					FullName = (FirstName + " " + LastName).Trim();
					break;

				case ContactInfoType.Desktop:
					FullName = Key.Substring(Prefix_PlainText.Length);
					break;

				case ContactInfoType.SQLServer_SSU:
					FullName = Key.Substring(Prefix_SQLServer_SSU.Length);
					break;

				case ContactInfoType.SQLServer_AD:
					try
					{
						var principalName = Key.Substring(Prefix_SQLServer_AD.Length);
						// Falls back to the principal name when the lookup returns empty or
						// throws.
						var searchResult = Environment.ServiceProvider.GetService<IUserPrincipalService>().GetPrincipalDisplayName(principalName, null, null);
						FullName = string.IsNullOrEmpty(searchResult) ? principalName : searchResult;
					}
					catch (Exception ex)
					{
						ex.TrackException();
						FullName = Key.Substring(Prefix_SQLServer_AD.Length);
					}
					break;
			}
		}

		/// <summary>
		/// Returns the contact already cached in the target project under this contact's key.
		/// Otherwise it converts the contact for the project's type and adds it.
		/// </summary>
		internal ContactInfo Clone(Project project)
		{
			if (project.Contacts._cache.TryGetValue(Key, out var contactInfo))
				return contactInfo;

			var clonedContactInfo = Clone(project.ProjectType);
			return project.Contacts.Add(clonedContactInfo.Key, clonedContactInfo);
		}

		/// <summary>
		/// Cloud keys carry over only into DesktopCloud projects, and SQL Server keys only into
		/// DesktopSqlServer projects. Every other copy gets a plain-text key built from FullName,
		/// so different names give different keys.
		/// </summary>
		internal ContactInfo Clone(ProjectType projectType)
		{

			string clonedKey;
			ContactInfoType clonedContactInfoType;
			switch (ContactInfoType)
			{
				case ContactInfoType.Cloud:
					// Copy: Cloud -> DesktopCloud
					if (projectType == ProjectType.DesktopCloud)
					{
						clonedKey = Key;
						clonedContactInfoType = ContactInfoType.Cloud;
					}
					// Copy: Cloud -> Desktop
					else
					{
						clonedKey = Prefix_PlainText + FullName;
						clonedContactInfoType = ContactInfoType.Desktop;
					}
					break;

				case ContactInfoType.Desktop:
					clonedKey = Prefix_PlainText + FullName;
					clonedContactInfoType = ContactInfoType.Desktop;
					break;

				case ContactInfoType.SQLServer_AD:
				case ContactInfoType.SQLServer_SSU:
					// Copy: SQL -> SQL
					if (projectType == ProjectType.DesktopSqlServer)
					{
						clonedKey = Key;
						clonedContactInfoType = ContactInfoType;
					}
					// Copy: SQL -> Desktop
					else
					{
						clonedKey = Prefix_PlainText + FullName;
						clonedContactInfoType = ContactInfoType.Desktop;
					}
					break;
				// Unknown contacts keep their type but still get a plain-text key.
				default:
					clonedKey = Prefix_PlainText + FullName;
					clonedContactInfoType = ContactInfoType.Unknown;
					break;
			}

			// Passing FullName keeps the display name, so the copy needs no directory lookup.
			return new ContactInfo(clonedKey, clonedContactInfoType, FullName);
		}

		public string GetPlainTextKey() => Prefix_PlainText + FullName;

		public override string ToString()
		{
			// The "(Invited)" suffix applies only to cloud contacts.
			if (ContactInfoType == ContactInfoType.Cloud && InvitationPending) return FullName + " (Invited)";
			return FullName;
		}

		//-------------------------------------------------------------------------------------
		// Methods - Statics
		public static string BuildKey(string key) => BuildKey(key, ContactInfoType.Desktop);

		/// <summary>
		/// Prefixes a raw name with the marker for the given type. Unknown throws
		/// NotSupportedException. The public overload always builds a desktop key.
		/// </summary>
		internal static string BuildKey(string key, ContactInfoType contactInfoType)
		{
			switch (contactInfoType)
			{
				case ContactInfoType.Cloud:
					return key;

				case ContactInfoType.Desktop:
					return Prefix_PlainText + key;

				case ContactInfoType.SQLServer_SSU:
					return Prefix_SQLServer_SSU + key;

				case ContactInfoType.SQLServer_AD:
					return Prefix_SQLServer_AD + key;
			}
			throw new NotSupportedException();
		}
	}
}
