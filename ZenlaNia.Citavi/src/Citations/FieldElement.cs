/*
 * Base for elements whose text comes from a reference property. It holds the owning ComponentPart,
 * the ReferencePropertyId, the Required flag and a per-render cache of text units. Subclasses
 * compute GetTextUnits and store the result in CachedTextUnits; when a required value is missing
 * they call HandleMissingRequiredField, which fills the cache with a placeholder. Loading reads
 * ReferencePropertyId and Required from XML, and subclass constructors then continue reading from
 * the same reader.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using System;
using System.Xml;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable]
	public abstract class FieldElement : IElement, IGetTextUnits, IGetCachedTextUnits, IElementInternal, IXmlSaveable
	{
		#region Fields
		ComponentPart _componentPart;

		[NonSerialized]
		TextUnitCollection _cachedTextUnits;

		string _id;

		ReferencePropertyId _propertyId;
		bool _required;

		[NonSerialized]
		bool _suppressOutput;
		#endregion

		#region Properties
		public CitationStyle CitationStyle
		{
			get { return ComponentPart.CitationStyle; }
		}

		public ComponentPart ComponentPart
		{
			get { return _componentPart; }
		}

		protected TextUnitCollection CachedTextUnits
		{
			get { return _cachedTextUnits; }
			set { _cachedTextUnits = value; }
		}

		/// <summary>
		/// Created lazily as a new GUID on first read when none was copied, and kept from then on.
		/// </summary>
		public string Id
		{
			get
			{
				if (string.IsNullOrEmpty(_id))
					_id = Guid.NewGuid().ToString();

				return _id;
			}
		}

		public ReferencePropertyId PropertyId
		{
			get { return _propertyId; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this IElement is required, meaning if its content can't be computed a temporary placeholder value should be shown.
		/// </summary>
		public bool Required
		{
			get { return _required; }
			set
			{
				if (value == _required)
					return;

				_required = value;

				//Mark CitationStyle as dirty
				if (CitationStyle != null)
					CitationStyle.SetDirty(true, ComponentPart);
			}
		}

		/// <summary>
		/// Not serialized and does not mark the style dirty; ClearCache resets it to false.
		/// </summary>
		public bool SuppressOutput
		{
			get { return _suppressOutput; }
			set
			{
				if (value == _suppressOutput)
					return;

				_suppressOutput = value;
			}
		}
		#endregion

		#region Methods
		public abstract FieldElement Clone(ComponentPart parent);

		public abstract TextUnitCollection GetTextUnits(Citation citation, Template template);

		/// <summary>
		/// Drops the cached text units and resets output suppression, including the sub and main
		/// index flags of an IndexInBibliographyFieldElement.
		/// </summary>
		protected void ClearCache()
		{
			if (_cachedTextUnits != null)
			{
				_cachedTextUnits.Clear();
				_cachedTextUnits = null;
			}

			_suppressOutput = false;

			if (this is IndexInBibliographyFieldElement)
			{
				(this as IndexInBibliographyFieldElement).SuppressSubIndexOutput = false;
				(this as IndexInBibliographyFieldElement).SuppressMainIndexOutput = false;
			}
		}

		/// <summary>
		/// Fills the cache with one italic text unit built from Strings.RequiredFieldReplacement
		/// and the localized property name. It uses the parent reference when the ComponentPart's
		/// scope is ParentReference, and returns with the cache unchanged when the citation, its
		/// reference or that parent reference is null.
		/// </summary>
		protected void HandleMissingRequiredField(Citation citation)
		{
            if (citation == null || citation.Reference == null)
                return;

			Reference reference = citation.Reference;
			if (ComponentPart != null && ComponentPart.Scope == ComponentPartScope.ParentReference)
				reference = citation.Reference.ParentReference;

			if (reference == null)
				return;

			String name = ReferencePropertyDescriptor.GetPropertyDescriptor(PropertyId).GetNameLocalized(reference, false, null);
			FieldTextUnit textUnit = new FieldTextUnit(this, string.Format(Strings.RequiredFieldReplacement, name));
			textUnit.FontStyle = FontStyle.Italic;

			_cachedTextUnits = new TextUnitCollection { textUnit };
		}

		internal FieldElement(ComponentPart componentPart, ReferencePropertyId propertyId)
		{
			_componentPart = componentPart;

			_propertyId = propertyId;

			_required = false;
		}

		internal FieldElement(ComponentPart componentPart, XmlReader r, Version savedSchemaVersion)
		{
			//ReferencePropertyId is not mentioned when being null.
			//ReferencePropertyId is null for all formatting element fields like LITERAL.
			_componentPart = componentPart;

			// Stops as soon as Required is read, leaving the reader for the subclass constructor;
			// Save writes ReferencePropertyId before Required to match.
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "ReferencePropertyId":
						_propertyId = CitationStyle.ParseReferencePropertyId(r.ReadElementContentAsString());
						break;
					case "Required":
						_required = r.ReadElementContentAsBoolean();
						return;
				}
			}
		}

		internal FieldElement(ComponentPart componentPart, FieldElement model)
		{
			_componentPart = componentPart;

			// Clones for a filter ComponentPart keep the model's Id; every other clone gets a new
			// GUID.
			if (componentPart != null && componentPart.IsFilterComponentPartClone)
				_id = model.Id;
			else
				_id = Guid.NewGuid().ToString();

			_propertyId = model._propertyId;
			_required = model._required;
			_suppressOutput = model._suppressOutput;
		}

		internal virtual void Save(XmlWriterSafe w)
		{
			w.WriteElementString("ReferencePropertyId", PropertyId.ToString());
			// Lowercased because XML boolean reading accepts true and false but not the True and
			// False that bool.ToString returns.
			w.WriteElementString("Required", Required.ToString().ToLowerInvariant());
		}

		internal virtual void SetComponentPart(ComponentPart componentPart)
		{
			_componentPart = componentPart;
		}
		#endregion

		#region IGetCachedTextUnits Implementation
		TextUnitCollection IGetCachedTextUnits.CachedTextUnits
		{
			get { return CachedTextUnits; }
		}

		void IGetCachedTextUnits.ClearCache()
		{
			ClearCache();
		}
		#endregion

		#region IXmlSaveable Implementation
		void IXmlSaveable.Save(System.Xml.XmlWriterSafe w)
		{
			Save(w);
		}
		#endregion

		#region IElement Implementation
		IElement IElement.Clone(ComponentPart parent)
		{
			return Clone(parent);
		}

		void IElementInternal.SetComponentPart(ComponentPart componentPart)
		{
			SetComponentPart(componentPart);
		}
		#endregion
    }
}
