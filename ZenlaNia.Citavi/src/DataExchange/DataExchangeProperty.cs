/*
 * Defines the shared base for data exchange settings: a named, project-scoped entry identified by
 * a Guid that points to a transformer by object or by id. Equality, hashing and the ==/!=
 * operators all compare Id only, while CompareTo orders by ToString. Load reads the common XML
 * elements and hands the Details subtree to the subclass through LoadDetails. LoadTransformerAsync
 * turns a stored TransformerId back into a Transformer object and caches it in the Transformer
 * property.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
	public abstract class DataExchangeProperty : IEquatable<DataExchangeProperty>, IComparable<DataExchangeProperty>
	{
		private Transformer _transformer;
		#region Abstract Methods

		public abstract DataExchangeProperty Clone();
		protected abstract void LoadDetails(XmlReader r);

		#endregion

		#region Fields

		private readonly List<ImportFieldType> _omit = new List<ImportFieldType>();
		#endregion

		#region Properties

		public List<ImportFieldType> Omit => _omit;

		/// <summary>
		/// List of <see cref="Transformer.Id"/> of transformers
		/// </summary>
		private List<Guid> _transformerIdList = new List<Guid>();
		#endregion

		/// <summary>
		/// Each new instance gets a fresh Guid, so two instances count as unequal until Load sets
		/// an Id read from XML.
		/// </summary>
		internal DataExchangeProperty()
		{
			Id = Guid.NewGuid();
		}

		#region Properties

		[Newtonsoft.Json.JsonIgnore]
		public BibliographyEntry BibliographyEntry { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		public BackOffice.TransformerType TransformerType
		{
			// Subclasses are tested in order, and any type that matches none of the three counts
			// as FileExport.
			get
			{
				if (this is OnlineExportDataExchangeProperty)
					return BackOffice.TransformerType.OnlineExport;
				else if (this is OnlineImportDataExchangeProperty)
					return BackOffice.TransformerType.OnlineImport;
				else if (this is FileImportDataExchangeProperty)
					return BackOffice.TransformerType.FileImport;
				return BackOffice.TransformerType.FileExport;
			}
		}

		public Guid Id { get; set; }

		public string Name { get; set; }

		public string ProjectName { get; set; }

		[Newtonsoft.Json.JsonIgnore]
		public Transformer Transformer
		{
			get => _transformer;
			// Assigning null keeps the old TransformerId, so LoadTransformerAsync can still
			// resolve the transformer later.
			set
			{
				_transformer = value;
				if (value != null)
					TransformerId = _transformer.Id;
			}
		}

		public Guid TransformerId { get; set; }

		public List<Guid> TransformerIdList => _transformerIdList;
		#endregion

		public int CompareTo(DataExchangeProperty other)
		{
			if (other == null)
				return 1;

			// This ordering is by ToString text, not by Id, so two entries that are not Equal can
			// still compare as 0.
			return ToString().CompareTo(other.ToString());
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as DataExchangeProperty);
		}

		public bool Equals(DataExchangeProperty other)
		{
			if (other == null)
				return false;

			return Id == other.Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		/// <summary>
		/// Element names it does not know are skipped; new Guid throws if an Id element does not
		/// hold a valid Guid.
		/// </summary>
		internal void Load(XmlReader r)
		{
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "Id":
						Id = new Guid(r.ReadElementContentAsString());
						break;
					case "Name":
						Name = r.ReadElementContentAsString();
						break;
					case "ProjectName":
						ProjectName = r.ReadElementContentAsString();
						break;
					case "Details":
						using (var details = r.ReadSubtree())
						{
							LoadDetails(details);
						}
						break;
					case "TransformerList":
						using (var transformerIdList = r.ReadSubtree())
						{
							// ReadElementContentAsString leaves the reader on the next node, which
							// may already be the next Id element, so that case is checked before
							// ReadToFollowing searches ahead. Ids are appended to any already in
							// the list.
							while ((transformerIdList.NodeType == XmlNodeType.Element && transformerIdList.Name == "Id") || transformerIdList.ReadToFollowing("Id"))
								_transformerIdList.Add(new Guid(transformerIdList.ReadElementContentAsString()));
						}
						break;
				}
			}
		}

		/// <summary>
		/// If <see cref="Transformer"/> is null, try to load the instance with <see cref="TransformerId"/>.
		/// </summary>
		/// <param name="transformerManager"></param>
		/// <returns><see cref="Transformer"/> or null</returns>
		public async Task<Transformer> LoadTransformerAsync(DesktopTransformerManager transformerManager)
		{
			if (Transformer != null)
				return Transformer;

			// A Guid.Empty id means no transformer was ever assigned. If the manager returns null,
			// Transformer stays null and the next call queries the manager again.
			if (TransformerId != Guid.Empty)
			{
				Transformer = await transformerManager.GetByIdAsync(TransformerId);
				return Transformer;
			}

			return null;
		}

		public static bool operator ==(DataExchangeProperty x, DataExchangeProperty y)
		{
			// The checks use "is null" and not == so that the operator does not call itself.
			if (x is null && y is null)
				return true;

			if ((x is null && !(y is null)) || (!(x is null) && y is null))
				return false;

			return x.Id == y.Id;
		}

		public static bool operator !=(DataExchangeProperty x, DataExchangeProperty y)
		{
			if (x is null && y is null)
				return false;

			if ((x is null && !(y is null)) || (!(x is null) && y is null))
				return true;

			return x.Id != y.Id;
		}
	}
}
