/*
 * Declares a single asynchronous call that runs a SQL string and returns a QueryReply.
 */
using Qsrmessage;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange.Export.Connector
{
    public interface IConnectorClient
    {
        Task<QueryReply> ExecStatementAsync(string sql);
    }
}
