using ZenlaNia.Citavi.DataExchange.Export.Connector;
using ZenlaNia.Citavi.DataExchange.Export.Nvivo.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Repositories
{
    public class Repository<T> : IRepository<T> where T : IEntity
    {
        private readonly IConnectorClient _client;
        public Repository(IConnectorClient client) { _client = client; }

        #region Public Methods

        /// <summary>
        /// Execute a query to create an entity in Database and return it
        /// </summary>
        /// <param name="entity">The entity to save</param>
        /// <param name="projectKey">the key of database</param>
        /// <returns>Entity object</returns>
        public async Task<T> CreateAsync(T entity, string projectKey)
        {
            // The entity is returned as passed in, and nothing is read back from the database.
            string insertQuery = BuidInsertQuery(entity, projectKey);

            // Create the entity
            await _client.ExecStatementAsync(insertQuery);

            return entity;
        }

        /// <summary>
        /// Execute a query to create multiple entities in Database
        /// </summary>
        /// <param name="entities">The entities to save</param>
        /// <param name="projectKey">the key of database</param>
        /// <returns>Entity objects</returns>
        public async Task<List<T>> CreateRangeAsync(List<T> entities, string projectKey)
        {
            // All INSERT statements are joined line by line and sent in a single call. An empty
            // list sends an empty string.
            StringBuilder insertQuery = new StringBuilder();
            foreach (T entity in entities)
            {
                insertQuery.AppendLine(BuidInsertQuery(entity, projectKey));
            }
            // Create the entities Range
            await _client.ExecStatementAsync(insertQuery.ToString());
            return entities;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Build a text query for insert a entity in Database
        /// </summary>
        /// <param name="entity">The entity to save</param>
        /// <returns>Query Statement</returns>
        private string BuidInsertQuery(T entity, string projectKey)
        {
            // The runtime type is used, so subclass properties become columns and the table is
            // named after that type.
            Type entityType = entity.GetType();
            Dictionary<string, object> keyValuePairs = new Dictionary<string, object>();
            // Every public property becomes a column, including read-only ones. Keys and values
            // come from the same dictionary, so columns and values stay aligned.
            foreach (PropertyInfo property in entityType.GetProperties())
            {
                keyValuePairs[property.Name] = property.GetValue(entity);
            }
            // Example: INSERT INTO p.Note (Id,Text) VALUES('…','it''s');
            return $"INSERT INTO {projectKey}.{entityType.Name} ({string.Join(",", keyValuePairs.Keys)}) VALUES({string.Join(",", keyValuePairs.Values.Select(v => TransformValue(v)))});";
        }

        /// <summary>
        /// Format value to string
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>Formatted Value</returns>
        private string TransformValue(object value)
        {
            if (value == null) { return "NULL"; }
            // Integer or bool
            if (value is int || value is Boolean) { return $"{value}"; }
            // GUID or string
            if (value is string || value is Guid) { return $"'{value.ToString().Replace("'", "''")}'"; }
            // Date
            if (value is DateTime) { return $"'{((DateTime)value).ToString("yyyy-MM-dd")}'"; }

            // Any other type, such as long, decimal or an enum, is written as NULL.
            return "NULL";
        }

        #endregion Private Methods
    }
}
