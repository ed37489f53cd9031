/*
 * Parses and builds cloud project connection strings of the form "CloudProjectKey=...;
 * ProjectName=...". Setting ConnectionString splits it into Key and Name. Setting Key or Name
 * rebuilds the string, which stays empty until both are non-empty.
 */
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi
{
	public class CloudCSBuilder
	{
		#region Expressions

		/// <summary>
		/// Ignore-case applies only to the label. The key itself must be one lowercase letter
		/// followed by 30 to 60 lowercase letters or digits.
		/// </summary>
		public static readonly Regex CloudProjectKeyRegex = new Regex(@"(?i-msnx:CloudProjectKey)\s*=\s*(?<Key>[a-z][a-z0-9]{30,60})\s*($|;)", RegexOptions.ExplicitCapture);

		/// <summary>
		/// The greedy .+ captures up to the end of the string: for "ProjectName=A; X=1" the name is
		/// "A; X=1".
		/// </summary>
		public static readonly Regex CloudProjectNameRegex = new Regex(@"(?i-msnx:ProjectName)\s*=\s*(?<ProjectName>.+)(;|$)");

		#endregion

		#region Private Member

		private string _connectionString;
		private string _key;
		private string _name;

		#endregion

		#region Constructor

		public CloudCSBuilder()
		{
		}

		public CloudCSBuilder(string connectionString)
		{
			Parse(connectionString);
		}

		#endregion

		#region Properties

		public string ConnectionString
		{
			get { return _connectionString; }
			set { Parse(value); }
		}

		public string Key
		{
			get { return _key; }
			set
			{
				_key = value;
				Build();
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				Build();
			}
		}

		#endregion

		#region Methods

		private void Build()
		{
			if (string.IsNullOrEmpty(_key) || string.IsNullOrEmpty(_name))
			{
				_connectionString = string.Empty;
				return;
			}

			_connectionString = $"CloudProjectKey={_key}; ProjectName={_name}";
		}

		private void Parse(string connectionString)
		{
			// The raw input is kept even if parsing fails, while Key and Name are reset so old
			// values do not survive. If both parts match, Build rewrites the string in canonical
			// form.
			_connectionString = connectionString;
			_key = null;
			_name = null;

			if (string.IsNullOrEmpty(connectionString))
				return;

			var match = CloudProjectKeyRegex.Match(connectionString);
			if (!match.Success)
				return;

			_key = match.Groups["Key"].Value;

			match = CloudProjectNameRegex.Match(connectionString);
			if (!match.Success)
				return;

			_name = match.Groups["ProjectName"].Value;

			Build();
		}

		public override string ToString()
		{
			return ConnectionString;
		}

		#endregion
	}
}
