/*
 * Represents one unit of a parsed search expression, and a stack of such units. A Token records
 * its raw value, position and type. Depending on its kind, it also carries a date, number, text or
 * relational operator, set by the matching constructor. TokenCollection treats index 0 as the top,
 * so Push, Peek and Pop all work on the front of the list.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Search
{
	internal class Token
	{
		#region Properties

		public DateTime DateTime => _dateTime;
		public DateTimeVariable DateTimeVariable { get; private set; }
		public int End => _end;
		public decimal Number => _number;
		public RelationalOperator RelationalOperator => _relationalOperator;
		public int Start => _start;
		public string Text => _text;
		public TokenType TokenType => _tokenType;
		public string Value => _value;

		#endregion

		#region Constructors

		public Token(string value, int start, int end, TokenType tokenType)
		{
			_value = value;
			_start = start;
			_end = end;
			_tokenType = tokenType;
			// Only the four textual kinds copy value into Text; for every other kind Text stays
			// null unless a chained constructor sets it.
			switch (tokenType)
			{

				case TokenType.Quoted:
				case TokenType.TextTerm:
				case TokenType.KeywordName:
				case TokenType.TagName:
					_text = value;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// These shorter constructors leave Start and End at 0.
		/// </summary>
		public Token(string value, TokenType type)
			: this(value, 0, 0, type)
		{
		}

		public Token(TokenType type)
			: this(null, 0, 0, type)
		{
		}

		public Token(string value, DateTime dateTime, RelationalOperator relationalOperator)
			: this(value, 0, 0, TokenType.DateTimeTerm)
		{
			_dateTime = dateTime;
			_relationalOperator = relationalOperator;
		}

		public Token(string value, DateTime dateTime, RelationalOperator relationalOperator, DateTimeVariable variable)
			: this(value, 0, 0, TokenType.DateTimeTerm)
		{
			_dateTime = dateTime;
			_relationalOperator = relationalOperator;
			DateTimeVariable = variable;
		}

		public Token(string value, decimal number, RelationalOperator relationalOperator)
			: this(value, 0, 0, TokenType.NumberTerm)
		{
			_number = number;
			_relationalOperator = relationalOperator;
		}

		public Token(string value, string text, RelationalOperator relationalOperator)
			: this(value, 0, 0, TokenType.TextTerm)
		{
			// This runs after the chained constructor has already set Text to value for TextTerm,
			// so text replaces it.
			_text = text;
			_relationalOperator = relationalOperator;
		}

		public Token(string value, Guid guid)
			: this(value, 0, 0, TokenType.Guid)
		{
		}

		#endregion

		#region Fields

		DateTime _dateTime;
		int _end;
		decimal _number;
		RelationalOperator _relationalOperator;
		int _start;
		string _text;
		TokenType _tokenType;
		string _value;

		#endregion

		#region Methods

		/// <summary>
		/// Apart from the constructors, this is the only member that writes the operator, so it can
		/// be changed after creation.
		/// </summary>
		internal void SetRelationalOperator(RelationalOperator relationalOperator)
		{
			_relationalOperator = relationalOperator;
		}

		public override string ToString()
		{
			return "<" + this.TokenType.ToString() + "> " + Value;

		}
		#endregion
	}

	internal class TokenCollection : List<Token>
	{

		#region Constructors

		public TokenCollection()
		{ }

		#endregion

		#region Methods

		/// <summary>
		/// On an empty collection, Peek and Pop throw ArgumentOutOfRangeException from the list
		/// indexer.
		/// </summary>
		public Token Peek() => base[0];
		public Token Pop()
		{
			Token token = base[0];
			RemoveAt(0);

			return token;
		}

		/// <summary>
		/// Inserting at 0 shifts every element, so the cost of Push and Pop grows with the count.
		/// </summary>
		public void Push(Token token) => Insert(0, token);

		#endregion
	}
}
