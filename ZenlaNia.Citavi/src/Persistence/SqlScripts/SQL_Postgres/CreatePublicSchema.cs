using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Postgres
{
    /// <summary>
    /// The tables of the common (public) schema the connector export writes into before any
    /// project schema: ProjectTable and UserProjectTable. Their columns are the ones GrpcSaver
    /// inserts (the tables' insert field descriptors), keyed on the id fields so that its
    /// "INSERT … ON CONFLICT (id) DO UPDATE" upserts find a unique constraint.
    /// </summary>
    public class CreatePublicSchema : CreatePublicSchemaBase
    {
        public virtual string TransformText()
        {
            WriteTable(TableDescriptor.Project, TableDescriptor.Project.GetInsertTableFieldDescriptors<Project>(DatabaseType.HSQLDB), TableDescriptor.Project.GetIDFieldDescriptors<Project>());
            WriteTable(TableDescriptor.UserProject, TableDescriptor.UserProject.GetInsertTableFieldDescriptors<UserProject>(DatabaseType.HSQLDB), TableDescriptor.UserProject.GetIDFieldDescriptors<UserProject>());
            return GenerationEnvironment.ToString();
        }

        void WriteTable<T>(TableDescriptor tableDescriptor, IEnumerable<ITableFieldDescriptor<T>> fields, IEnumerable<ITableFieldDescriptor<T>> idFields)
        {
            var columns = fields.GroupBy(field => ColumnName(field.FieldName)).Select(group => group.First()).ToList();
            var keys = idFields.Select(field => ColumnName(field.FieldName)).Distinct().ToList();

            Write("\r\nCREATE TABLE IF NOT EXISTS ");
            Write(tableDescriptor.TableName.ToString());
            Write("Table(\r\n");
            foreach (var column in columns)
            {
                Write("    ");
                Write(ColumnName(column.FieldName));
                Write(" ");
                Write(ColumnType(column));
                Write(keys.Contains(ColumnName(column.FieldName)) ? " NOT NULL" : " NULL");
                Write(",\r\n");
            }
            // GrpcSaver sets InternalStatus = 0 when a row has no other field to update.
            if (!columns.Any(column => ColumnName(column.FieldName) == "InternalStatus"))
                Write("    InternalStatus smallint DEFAULT 0 NULL,\r\n");
            Write("    PRIMARY KEY(");
            Write(string.Join(",", keys));
            Write(")\r\n);\r\n");
        }

        /// <summary>
        /// As GrpcSaver names the columns: Index is a reserved word and becomes ItemIndex.
        /// </summary>
        static string ColumnName(Enum fieldName)
        {
            var name = fieldName.ToString();
            return name == "Index" ? "ItemIndex" : name;
        }

        /// <summary>
        /// The PostgreSQL type for a field, in the style of CreateProjectSchema (ids varchar(40),
        /// texts varchar, dates timestamp).
        /// </summary>
        static string ColumnType(ITableFieldDescriptor field)
        {
            switch (field.SqlDbType)
            {
                case SqlDbType.UniqueIdentifier:
                    return "varchar(40)";
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.Char:
                case SqlDbType.VarChar:
                    return field.SqlDbLength > 0 && field.SqlDbLength <= 10485760 ? $"varchar({field.SqlDbLength})" : "varchar";
                case SqlDbType.NText:
                case SqlDbType.Text:
                case SqlDbType.Xml:
                    return "varchar";
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime:
                    return "timestamp";
                case SqlDbType.Date:
                    return "date";
                case SqlDbType.Time:
                    return "time";
                case SqlDbType.DateTimeOffset:
                    return "timestamptz";
                case SqlDbType.Bit:
                    return "boolean";
                case SqlDbType.BigInt:
                    return "bigint";
                case SqlDbType.Int:
                    return "int";
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                    return "smallint";
                case SqlDbType.Float:
                    return "double precision";
                case SqlDbType.Real:
                    return "real";
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney:
                    return "numeric";
                case SqlDbType.Binary:
                case SqlDbType.VarBinary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                    return "bytea";
                default:
                    return "varchar";
            }
        }
    }
}
