/*
 * Describes the three columns of the table linking a reference to a person with a position index,
 * and copies values between a ReferenceTranslator and database rows. Each column is a shared
 * static instance, found by enum or by exact name through TryGetTableFieldDescriptor. Index is an
 * int in DataType but a SmallInt in the database, and the two ids are Guids. Values go out and
 * come in without any null conversion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi.Metadata
{
	internal class ReferenceTranslatorTableFieldDescriptor : TableFieldDescriptor, ITableFieldDescriptor<ReferenceTranslator>, ITableFieldDescriptor
	{
		private ReferenceTranslatorTableFieldDescriptor(ReferenceTranslatorTableFieldId fieldId) : base(fieldId)
		{
			FieldId = fieldId;
		}

		#region Static
		public static readonly ReferenceTranslatorTableFieldDescriptor ReferenceID = new ReferenceTranslatorTableFieldDescriptor(ReferenceTranslatorTableFieldId.ReferenceID);
		public static readonly ReferenceTranslatorTableFieldDescriptor PersonID = new ReferenceTranslatorTableFieldDescriptor(ReferenceTranslatorTableFieldId.PersonID);
		public static readonly ReferenceTranslatorTableFieldDescriptor Index = new ReferenceTranslatorTableFieldDescriptor(ReferenceTranslatorTableFieldId.Index);

		public static ReferenceTranslatorTableFieldDescriptor GetTableFieldDescriptor(ReferenceAuthorTableFieldId fieldId)
		{
			// Looks the descriptor up by the enum member's name, so only names matching a case in
			// TryGetTableFieldDescriptor resolve; others throw KeyNotFoundException.
			return GetTableFieldDescriptor(fieldId.ToString());
		}

		public static ReferenceTranslatorTableFieldDescriptor GetTableFieldDescriptor(string fieldName)
		{
			var descriptor = TryGetTableFieldDescriptor(fieldName);

			if (descriptor == null)
			{
				throw new KeyNotFoundException("TableFieldDescriptor " + fieldName + " does not exist.");
			}

			return descriptor;
		}

		public static IEnumerable<ReferenceTranslatorTableFieldDescriptor> GetTableFieldDescriptors()
		{
			yield return ReferenceID;
			yield return PersonID;
			yield return Index;
		}

		public static ReferenceTranslatorTableFieldDescriptor TryGetTableFieldDescriptor(string fieldName)
		{
			// Case order has no effect; names must match exactly.
			switch(fieldName)
			{
				case
				"Index"
				: return Index;

				case
				"PersonID"
				: return PersonID;

				case
				"ReferenceID"
				: return ReferenceID;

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
					case ReferenceTranslatorTableFieldId.ReferenceID:
					case ReferenceTranslatorTableFieldId.PersonID:
						return typeof(Guid);
					case ReferenceTranslatorTableFieldId.Index:
						return typeof(int);
					default:
						throw new NotImplementedException();
				}
			}
		}

		public ReferenceTranslatorTableFieldId FieldId { get; private set; }

		public override SqlDbType SqlDbType
		{
			get
			{
				// Only Index overrides the SQL type; the ids use the base mapping.
				if (FieldId == ReferenceTranslatorTableFieldId.Index)
				{
					return SqlDbType.SmallInt;
				}
				return base.SqlDbType;
			}
		}

		public object GetValueForDb(ReferenceTranslator item)
		{
			// All three go out as raw boxed values, without DatabaseUtility.GetDBValue.
			switch (FieldId)
			{
				case ReferenceTranslatorTableFieldId.Index:
					return item.Index;
				case ReferenceTranslatorTableFieldId.PersonID:
					return item.PersonId;
				case ReferenceTranslatorTableFieldId.ReferenceID:
					return item.ReferenceId;
				default:
					throw new NotImplementedException();
			}
		}

		public void SetValueFromDb(ReferenceTranslator item, object value)
		{
			switch (FieldId)
			{
				case ReferenceTranslatorTableFieldId.Index:
					// Unboxing needs a boxed int exactly; a boxed short, another numeric type or
					// DBNull throws InvalidCastException.
					item.Index = (int)value;
					return;
				case ReferenceTranslatorTableFieldId.PersonID:
					// Both ids must arrive as a boxed Guid; null or DBNull throws.
					item.PersonId = (Guid)value;
					return;
				case ReferenceTranslatorTableFieldId.ReferenceID:
					item.ReferenceId = (Guid)value;
					return;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// No property descriptor corresponds to these columns.
		/// </summary>
		ICitaviPropertyDescriptor ITableFieldDescriptor<ReferenceTranslator>.CorrespondingPropertyDescriptor => null;
	}
}
