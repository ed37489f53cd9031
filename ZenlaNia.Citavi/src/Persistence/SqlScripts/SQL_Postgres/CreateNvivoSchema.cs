using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;

namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Postgres
{
	/// <summary>
	/// Creates the schema an NVivo export writes into: one table per NVivo entity (the classes
	/// implementing <see cref="IEntity"/>), named like the class, with a column per public property
	/// — the shape the export's repository inserts (INSERT INTO schema.Type (properties…)).
	/// </summary>
	public class CreateNvivoSchema : CreateNvivoSchemaBase
	{
		public CreateNvivoSchema(string schema)
		{
			if (string.IsNullOrEmpty(schema) || !Regex.IsMatch(schema, @"^[A-Za-z_][A-Za-z0-9_$]*$"))
			{
				throw new ArgumentException("Invalid schema name.", nameof(schema));
			}
			Schema = schema;
		}

		public string Schema { get; private set; }

		public virtual string TransformText()
		{
			this.Write("\r\nCREATE SCHEMA IF NOT EXISTS ");
			this.Write(this.Schema);
			this.Write(";\r\n");

			foreach (var entityType in EntityTypes)
			{
				var columns = entityType
					.GetProperties(BindingFlags.Public | BindingFlags.Instance)
					.Where(property => property.CanRead && property.GetIndexParameters().Length == 0)
					.Select(property => "    " + property.Name + " " + GetColumnType(property.PropertyType) + (IsNullable(property.PropertyType) ? " NULL" : " NOT NULL"))
					.ToList();

				if (entityType.GetProperty("Id", BindingFlags.Public | BindingFlags.Instance) != null)
					columns.Add("    PRIMARY KEY (Id)");

				this.Write("\r\nCREATE TABLE IF NOT EXISTS ");
				this.Write(this.Schema);
				this.Write(".");
				this.Write(entityType.Name);
				this.Write("(\r\n");
				this.Write(string.Join(",\r\n", columns));
				this.Write("\r\n);\r\n");
			}

			return this.GenerationEnvironment.ToString();
		}

		/// <summary>
		/// The NVivo entity classes, in name order so the script is the same on every run.
		/// </summary>
		static IEnumerable<Type> EntityTypes => typeof(IEntity).Assembly
			.GetTypes()
			.Where(type => type.IsClass && !type.IsAbstract && type.Namespace == typeof(IEntity).Namespace && typeof(IEntity).IsAssignableFrom(type))
			.OrderBy(type => type.Name, StringComparer.Ordinal);

		static bool IsNullable(Type type) => !type.IsValueType || Nullable.GetUnderlyingType(type) != null;

		static string GetColumnType(Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;

			if (type == typeof(Guid)) return "uuid";
			if (type == typeof(string)) return "varchar";
			if (type == typeof(DateTime)) return "timestamp";
			if (type == typeof(bool)) return "boolean";
			if (type == typeof(int) || type.IsEnum) return "integer";
			if (type == typeof(long)) return "bigint";
			if (type == typeof(short)) return "smallint";
			if (type == typeof(double) || type == typeof(float)) return "double precision";
			if (type == typeof(decimal)) return "numeric";
			if (type == typeof(byte[])) return "bytea";

			// Lists and other composite values are not written by the export (it inserts NULL).
			return "varchar";
		}
	}
}
