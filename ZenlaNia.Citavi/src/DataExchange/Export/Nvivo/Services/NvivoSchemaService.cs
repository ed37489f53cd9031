/*
 * Creates and drops database schemas through the connector client. Both methods first check that
 * the name is a plain identifier, because the name ends up inside SQL text: a generated template
 * for create and string interpolation for drop.
 */
using ZenlaNia.Citavi.DataExchange.Export.Connector;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Postgres;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Nvivo.Services
{
    public class NvivoSchemaService : INvivoSchemaService
    {
        /// <summary>
        /// The first character must be a letter or underscore, and the rest letters, digits,
        /// underscores or $. So "nvivo_2" passes, while "2nvivo", "a-b" and the empty string fail.
        /// </summary>
        private static readonly Regex SchemaNameRegex = new Regex("^[A-Za-z_][A-Za-z0-9_$]*$", RegexOptions.Compiled);

        private readonly IConnectorClient _client;

        #region Constructors

        public NvivoSchemaService(IConnectorClient client)
        {
            _client = client;
        }

        #endregion

        #region Methods

        public async Task CreateSchemaAsync(string schema)
        {
            if (schema == null || !SchemaNameRegex.IsMatch(schema))
            {
                throw new ArgumentException("Invalid schema name.", nameof(schema));
            }
            // The generated template's TransformText produces the create statement text for this
            // schema.
            var createSchemaQuery = new CreateNvivoSchema(schema);
            await _client.ExecStatementAsync(createSchemaQuery.TransformText());
        }

        public async Task DropSchemaAsync(string schema)
        {
            if (schema == null || !SchemaNameRegex.IsMatch(schema))
            {
                throw new ArgumentException("Invalid schema name.", nameof(schema));
            }
            // IF EXISTS makes a missing schema no error, and CASCADE also drops every object
            // inside it.
            await _client.ExecStatementAsync($"DROP SCHEMA IF EXISTS {schema} CASCADE;");
        }

        #endregion
    }
}
