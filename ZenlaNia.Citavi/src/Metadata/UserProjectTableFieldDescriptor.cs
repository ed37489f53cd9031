/*
 * Describes the three columns of the user-to-project table, ProjectKey, UserId and Role, and
 * copies values between a UserProject and database rows. Shared static instances are found by enum
 * or by exact name, with TryGetTableFieldDescriptor behind both lookups. The two keys are strings,
 * and Role is an int column read into ProjectRoleType.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi.Metadata
{
	internal class UserProjectTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<UserProject>, ITableFieldDescriptor
	{
		private UserProjectTableFieldDescriptor(UserProjectTableFieldId fieldId) : base(fieldId)
		{
			FieldId = fieldId;
		}

		#region Static
		public static readonly UserProjectTableFieldDescriptor ProjectKey = new UserProjectTableFieldDescriptor(UserProjectTableFieldId.ProjectKey);
		public static readonly UserProjectTableFieldDescriptor UserId = new UserProjectTableFieldDescriptor(UserProjectTableFieldId.UserId);
		public static readonly UserProjectTableFieldDescriptor Role = new UserProjectTableFieldDescriptor(UserProjectTableFieldId.Role);
		
		public static UserProjectTableFieldDescriptor GetTableFieldDescriptor(UserProjectTableFieldId fieldId)
		{
			// Goes through the enum member's name; a member without a matching case throws
			// KeyNotFoundException.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static UserProjectTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var descriptor = TryGetTableFieldDescriptor(fieldName);

			if (descriptor == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}

			return descriptor;
		}

		public static IEnumerable<UserProjectTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return ProjectKey;
			yield return UserId;
			yield return Role;
		}

		public static UserProjectTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Names match exactly and case-sensitively, so "userId" returns null.
			switch(fieldName)
			{
				case
				"ProjectKey"
				: return ProjectKey;

				case
				"UserId"
				: return UserId;

				case
				"Role"
				: return Role;

				default:
					return null;
			}
		}
		#endregion

		public override Type DataType
		{
			get
			{
				switch (FieldId)
				{
					case UserProjectTableFieldId.ProjectKey:
					case UserProjectTableFieldId.UserId:
						return typeof(string);
					case UserProjectTableFieldId.Role:
						return typeof(int);
					default:
						throw new NotImplementedException();
				}
			}
		}

		public UserProjectTableFieldId FieldId { get; private set; }

		public object GetValueForDb(UserProject item)
		{
			switch (FieldId)
			{
				case UserProjectTableFieldId.ProjectKey:
					return item.ProjectKey;
				case UserProjectTableFieldId.UserId:
					return item.UserId;
				case UserProjectTableFieldId.Role:
					// Role goes out as the boxed ProjectRoleType value rather than a converted
					// int.
					return item.Role;
				default:
					throw new NotImplementedException();
			}
		}

		public void SetValueFromDb(UserProject item, object value)
		{
			switch (FieldId)
			{
				case UserProjectTableFieldId.ProjectKey:
					// ToString throws on a null value, while DBNull becomes an empty string.
					item.ProjectKey = value.ToString();
					return;
				case UserProjectTableFieldId.UserId:
					item.UserId = value.ToString();
					return;
				case UserProjectTableFieldId.Role:
					// Unboxes directly into the enum, so the value must be boxed as the enum or as
					// its underlying type; anything else, including null, throws.
					item.Role = (ProjectRoleType)value;
					return;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// No property descriptor corresponds to these columns.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<UserProject>.CorrespondingPropertyDescriptor => null;
	}
}
