/*
 * Holds a schema name, an order-by list and ID-table options, and turns them into SQL fragments
 * for one subset at a time. The template classes first declare a table variable with
 * GetMainTableDefinitionSql, then fill it with GetInsertIntoMainTableSql, and then join it onto
 * column lists from GetSelectStatementSql. Every bracketed table reference they write uses Schema.
 */
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
    using Metadata;
    using System;
    using System.Linq;
    using System.Collections.Generic;

    public class CloudProjectSubsetParameters
    {
        public CloudProjectOperation Operation { get; set; } = CloudProjectOperation.Other;

        public CloudProjectSubsetParameters(string schema, string orderBy, bool useIdTable = false, TargetIdType targetIdType = TargetIdType.EntityId, bool unionTempTables = false, IEnumerable<int> existingTempTables = null)
        {
            OrderBy = orderBy;
            Schema = schema;
            UseIDTable = useIdTable;
            TargetIdType = targetIdType;
            UnionTempTables = unionTempTables;
            ExistingTempTables = existingTempTables;
        }

        public string OrderBy { get; set; }
        public bool UseIDTable { get; set; }
        public string Schema { get; set; }
        public TargetIdType TargetIdType { get; set; }
        public bool UnionTempTables { get; set; }
        public IEnumerable<int> ExistingTempTables { get; set; }

        public string GetMainTableDefinitionSql(CloudProjectSubset subset)
        {
            // With an ID table, the main table holds a single key column, and the insert below
            // fills it from the #IDs temp table.
            if (UseIDTable)
                return "ID uniqueidentifier primary key";

            return DbCommandHelper.GetTableDefinitionFromFieldDescriptors(subset);
        }

        public string GetInsertIntoMainTableSql(string tableName)
        {
            if (UseIDTable)
            {
                switch (TargetIdType)
                {
                    case TargetIdType.EntityId:
                        return $"insert into {tableName} select ID from #IDs";
                    case TargetIdType.StaticId:
                        // StaticId input is translated to entity IDs through StaticIDMap before it
                        // is stored.
                        return $"insert into {tableName} select EntityID from StaticIDMap sm inner join #IDs i on sm.StaticID = i.ID";
                    default:
                        // Any other TargetIdType value throws here.
                        throw new ArgumentException($"{nameof(TargetIdType)}");
                }
            }

            // The doubled braces emit the literal token {SqlTraceString} where a source query
            // would go.
            return $"insert into {tableName} {{SqlTraceString}}";
        }

        public string GetSelectStatementSql(CloudProjectSubset subset, BaseFullDesktopQueryOptions fullDesktopQueryOptions = null)
        {
            return DbCommandHelper.GetSelectStatementFromFieldDescriptors(Schema, subset, fullDesktopQueryOptions);
        }

        public string GetOrderBy(CloudProjectSubset subset)
        {
            var fieldDescriptors = TableDescriptor.GetSubsetTableFieldDescriptors(subset, false, false);

            // Only ReferenceNavigation prefixes columns with the alias "a".
            var useAlias = subset == CloudProjectSubset.ReferenceNavigation;

            // Each comma-separated item is matched against the subset's field names and yields a
            // pair of column and direction.
            var orderByValues = OrderBy.Split(',')?.Select(o => DbCommandHelper.GetOrderByValues(o, fieldDescriptors.Select(i => i.FieldName.ToString()), useAlias ? "a" : string.Empty)).ToList();

            // Items with no resolved column are dropped, and the rest are joined as "column
            // direction" separated by commas.
            var orderByString = StringUtility.Join(orderByValues.Where(o => !string.IsNullOrEmpty(o.Item1)).Select(o => $"{o.Item1} {o.Item2}"), ",");

            if (!string.IsNullOrEmpty(orderByString))
                return $"ORDER BY {orderByString}";

            return null;
        }
    }
}
