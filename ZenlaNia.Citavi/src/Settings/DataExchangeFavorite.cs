using System;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	///	Defines a Favorite object.
	/// </summary>
	public class DataExchangeFavorite : IComparable<DataExchangeFavorite>, IEquatable<DataExchangeFavorite>
	{
		#region Constructors

		/// <summary>
		/// Initialses a new instance of the DataExchangeFavorite class. There are no parameters.
		/// </summary>
		public DataExchangeFavorite()
		{

		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether this Favorite is checked.
		/// </summary>
		public bool Checked { get; set; }

		/// <summary>
		/// Gets or sets the name of this Favorite.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier of this Favorite.
		/// </summary>
		public Guid Id { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Compares this instance to a specifec Favorite and returns an indication of their relative values.
		/// </summary>
		/// <param name="other">The Favorite to compare with this instance.</param>
		/// <returns>Zero if they are equal, a negative value if this instance precedes <paramref name="other"/>, or a positive value if this instance follows <paramref name="other"/>.</returns>
		public int CompareTo(DataExchangeFavorite other)
		{
			return string.Compare(Name, other?.Name);
		}

		/// <summary>
		/// Determines whether the specified Favorite is the same type as this instance.
		/// </summary>
		/// <param name="other">The Favorite to compare with this instance.</param>
		/// <returns><value>true</value> if the specified Favorite is equal to this instance; otherwise <value>false</value>.</returns>
		public bool Equals(DataExchangeFavorite other)
		{
			return other.Id == Id;
		}
		internal void LoadC4Setting(XmlReader r)
		{
			try
			{
				if (r.HasAttributes)
				{
					Checked = Convert.ToBoolean(r.GetAttribute("checked"));
					Name = r.GetAttribute("name");
					var idAtt = r.GetAttribute("id");

					if (!string.IsNullOrEmpty(idAtt)) { Id = new Guid(idAtt); }
				}

				if (Id == Guid.Empty) { Id = new Guid(r.ReadElementContentAsString()); }
			}
			catch { }
		}

		internal void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("Favorite");

			if (Checked) { w.WriteAttributeString("checked", "true"); }
			if (!string.IsNullOrWhiteSpace(Name)) { w.WriteAttributeString("name", Name); }

			w.WriteAttributeString("id", Id.ToString());
			w.WriteEndElement();
		}

		/// <summary>
		/// Converts this instance to a string representation.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents this instance.</returns>
		public override string ToString()
		{
			return Name;
		}
		#endregion
	}
}
