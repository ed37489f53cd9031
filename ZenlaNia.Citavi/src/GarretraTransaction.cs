using System.Data;
using System.Transactions;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Creates the transaction scopes the engine wraps its database work in. Scopes flow across
	/// awaits, so an async method may open its connection inside the scope.
	/// </summary>
	public static class GarretraTransaction
	{
		#region Methods

		public static TransactionScope CreateTransactionScope()
		{
			return CreateTransactionScope(DatabaseType.SQLite, TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified);
		}

		public static TransactionScope CreateTransactionScope(DatabaseType databaseType)
		{
			return CreateTransactionScope(databaseType, TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified);
		}

		public static TransactionScope CreateTransactionScope(DatabaseType databaseType, TransactionScopeOption scopeOption)
		{
			return CreateTransactionScope(databaseType, scopeOption, System.Transactions.IsolationLevel.Unspecified);
		}

		/// <summary>
		/// An unspecified isolation level takes the level the database works with by itself:
		/// Serializable for SQLite, ReadCommitted for SQL Server. The scope may run as long as the
		/// machine allows, since conversions and imports hold it for minutes.
		/// </summary>
		public static TransactionScope CreateTransactionScope(DatabaseType databaseType, TransactionScopeOption scopeOption, System.Transactions.IsolationLevel isolationLevel)
		{
			if (isolationLevel == System.Transactions.IsolationLevel.Unspecified)
			{
				isolationLevel = databaseType == DatabaseType.SQLite ?
					System.Transactions.IsolationLevel.Serializable :
					System.Transactions.IsolationLevel.ReadCommitted;
			}

			// Mono implements no TransactionScopeAsyncFlowOption: its ambient transaction stays on
			// the thread that opened the scope, and disposing the scope after an await that
			// resumed elsewhere throws. There the scope only suppresses an ambient transaction, so
			// the statements inside commit one by one.
			if (IsMono)
				return new TransactionScope(TransactionScopeOption.Suppress);

			var options = new TransactionOptions
			{
				IsolationLevel = isolationLevel,
				Timeout = TransactionManager.MaximumTimeout
			};

			return new TransactionScope(scopeOption, options, TransactionScopeAsyncFlowOption.Enabled);
		}

		static readonly bool IsMono = System.Type.GetType("Mono.Runtime") != null;

		#endregion
	}
}
