/*
 * Abstract base for every node of a parsed search tree: term queries are the leaves and boolean
 * queries hold clauses. Create sends text through the parser, and GetTermQueries flattens the tree
 * recursively. IsFullTextQuery and IsMatchAsync evaluate the tree against a project or a single
 * item. The parser links each node to its owning clause through SetClause, and sibling-aware
 * properties such as TreatAsRestrictionOfPreviousQuery rely on that link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Search {
  public abstract class Query {
    #region Fields

    private BooleanClause _clause;

    #endregion Fields

    #region Constructors

    internal Query() { }

    #endregion Constructors

    #region Properties

    public BooleanClause Clause { get => _clause; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Walks the tree depth-first in clause order. Any node that is not a BooleanClause type is
    /// cast to TermQuery, so every non-boolean query type must derive from TermQuery.
    /// </summary>
    private void CollectTermQueries(Query query, List<TermQuery> collection) {
      if (query.QueryType == QueryType.BooleanClause) {
        foreach (var item in ((BooleanQuery)query).Clauses.Select(clause => clause.Query)) {
          this.CollectTermQueries(item, collection);
        }
      } else {
        collection.Add((TermQuery)query);
      }
    }

    /// <summary>
    /// The field's enum name becomes the parser's default field, and with clean left true, quotes,
    /// colons and parentheses in the text are neutralised before parsing.
    /// </summary>
    public static Query Create(VirtualSearchFieldType field, string queryString, bool clean = true) {
      return Search.QueryParser.Parse(field.ToString(), queryString, clean);
    }

    public List<TermQuery> GetTermQueries() {
      var collection = new List<TermQuery>();
      this.CollectTermQueries(this, collection);
      return collection;
    }

    /// <summary>
    /// True when at least one date, number or text leaf can be served by full-text search in this
    /// project.
    /// </summary>
    public bool IsFullTextQuery(Project project) {
      var termQueries = this.GetTermQueries();
      return termQueries.Where(termQuery => termQuery.QueryType == QueryType.DateTime ||
                                            termQuery.QueryType == QueryType.Number ||
                                            termQuery.QueryType == QueryType.Text).Where(termQuery => termQuery.IsFullTextTermQuery(project)).Any();
    }

    /// <summary>
    /// Runs the query engine over a one-item list, with null as the third argument and no
    /// cancellation; any result means the item matches.
    /// </summary>
    public async Task<bool> IsMatchAsync<T>(T item) where T : CitaviEntity {
      return (await QueryEngine.CollectAsync(new List<T> { item }, this, null, CancellationToken.None)).Any();
    }

    /// <summary>
    /// The parser calls this right after creating the clause; until then Clause is null.
    /// </summary>
    internal void SetClause(BooleanClause clause) => _clause = clause;

    #endregion Methods

    public abstract bool TreatAsRestrictionOfPreviousQuery {
      get;
    }

    public abstract QueryType QueryType {
      get;
    }
  }
}
