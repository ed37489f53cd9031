/*
 * Describes the three columns of the project table, Key, Name and ModifiedOn, and copies values
 * between a Project and database rows. Shared static instances are found by enum or by exact
 * column name, with the name lookup behind both GetTableFieldDescriptor overloads. DataType gives
 * string for the two text columns and DateTime for ModifiedOn.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZenlaNia.Citavi.Metadata
{
	internal class ProjectTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<Project>, ITableFieldDescriptor
	{
		private ProjectTableFieldDescriptor(ProjectTableFieldId fieldId) : base(fieldId)
		{
			FieldId = fieldId;
		}

		#region Static
		public static readonly ProjectTableFieldDescriptor Key = new ProjectTableFieldDescriptor(ProjectTableFieldId.Key);
		public static readonly ProjectTableFieldDescriptor Name = new ProjectTableFieldDescriptor(ProjectTableFieldId.Name);
		public static readonly ProjectTableFieldDescriptor ModifiedOn = new ProjectTableFieldDescriptor(ProjectTableFieldId.ModifiedOn);

		public static ProjectTableFieldDescriptor GetTableFieldDescriptor(ProjectTableFieldId fieldId)
		{
			// Resolves through the enum member's name, so a member without a case in
			// TryGetTableFieldDescriptor throws KeyNotFoundException.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static ProjectTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var descriptor = TryGetTableFieldDescriptor(fieldName);

			if (descriptor == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}

			return descriptor;
		}

		public static IEnumerable<ProjectTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return Key;
			yield return Name;
			yield return ModifiedOn;
		}

		public static ProjectTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Names are matched exactly and case-sensitively; null or unknown names return null.
			switch(fieldName)
			{
				case
				"Key"
				: return Key;

				case
				"Name"
				: return Name;

				case
				"ModifiedOn"
				: return ModifiedOn;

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
					case ProjectTableFieldId.Key:
					case ProjectTableFieldId.Name:
						return typeof(string);
					case ProjectTableFieldId.ModifiedOn:
						return typeof(DateTime);
					default:
						throw new NotImplementedException();
				}
			}
		}

		public ProjectTableFieldId FieldId { get; private set; }

		public override SqlDbType SqlDbType
		{
			get
			{
				return base.SqlDbType;
			}
		}

		public object GetValueForDb(Project item)
		{
			switch (FieldId)
			{
				case ProjectTableFieldId.Key:
					return DatabaseUtility.GetDBValue(item.Key);
				case ProjectTableFieldId.Name:
					return DatabaseUtility.GetDBValue(item.Name);
				case ProjectTableFieldId.ModifiedOn:
					return DatabaseUtility.GetDBValue(item.ModifiedOn);
				default:
					throw new NotImplementedException();
			}
		}

		public void SetValueFromDb(Project item, object value)
		{
			switch (FieldId)
			{
				case ProjectTableFieldId.Key:
					// These are plain casts: a DBNull value throws InvalidCastException in every
					// case, and a null value also throws for ModifiedOn but yields a null string
					// for Key and Name.
					item.Key = (string)value;
					return;
				case ProjectTableFieldId.Name:
					item.Name = (string)value;
					return;
				case ProjectTableFieldId.ModifiedOn:
					item.ModifiedOn = (DateTime)value;
					return;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// None of these columns maps to a property descriptor, so the interface gets null.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<Project>.CorrespondingPropertyDescriptor => null;
	}
}
