using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// One row of the identifier lookup (ISBN, DOI, PubMed ID …): the identifier, the outcome of
	/// the online lookup and the reference found. The collection shows the bindable properties
	/// as columns (Checked, TypeIcon, ReferenceIdentifier, ResultIcon, Result, Author, Title) and
	/// passes every change on through <see cref="Changed"/>.
	/// </summary>
	public sealed class LookupReferenceIdentifierItem
	{
		bool _checked = true;
		Reference _reference;
		ReferenceIdentifier _referenceIdentifier;
		string _result;
		Image _resultIcon;
		string _title;

		public event EventHandler Changed;

		/// <summary>Whether the found reference is to be taken over.</summary>
		public bool Checked
		{
			get => _checked;
			set { if (_checked == value) return; _checked = value; OnChanged(); }
		}

		/// <summary>A reference symbol once a reference was found, the online-search symbol before.</summary>
		public Image TypeIcon => _reference != null ? Properties.Resources.Reference : Properties.Resources.OnlineSearch;

		public ReferenceIdentifier ReferenceIdentifier
		{
			get => _referenceIdentifier;
			set { if (Equals(_referenceIdentifier, value)) return; _referenceIdentifier = value; OnChanged(); }
		}

		public Image ResultIcon
		{
			get => _resultIcon;
			set { if (_resultIcon == value) return; _resultIcon = value; OnChanged(); }
		}

		public string Result
		{
			get => _result;
			set { if (string.Equals(_result, value, StringComparison.Ordinal)) return; _result = value; OnChanged(); }
		}

		/// <summary>The authors (or editors, organizations) of the found reference, "Last, First; …".</summary>
		public string Author
		{
			get
			{
				var persons = _reference?.AuthorsOrEditorsOrOrganizations;
				if (persons == null || persons.Count == 0) return string.Empty;
				return string.Join("; ", persons.Select(person => person.ToString()));
			}
		}

		/// <summary>The found reference's title unless a text was set (e.g. a duplicate notice).</summary>
		public string Title
		{
			get => _title ?? _reference?.Title ?? string.Empty;
			set { if (string.Equals(_title, value, StringComparison.Ordinal)) return; _title = value; OnChanged(); }
		}

		[Bindable(false)]
		public Reference Reference
		{
			get => _reference;
			set { if (_reference == value) return; _reference = value; OnChanged(); }
		}

		void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

		public override string ToString() => _referenceIdentifier?.ToString() ?? string.Empty;
	}
}
