/*
 * Holds the options for compiling knowledge items: a composition that is created on demand with
 * OmitReference handling, and a flag for including empty categories. LoadXml and SaveXml read and
 * write these as child elements of one XML element, and the private JsonConstructor lets
 * Newtonsoft.Json set the composition directly.
 */
using System;
using System.ComponentModel;
using System.Xml;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Drawing;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Settings
{
	public class CompilationSettings
	{
		#region Constructors

		public CompilationSettings() { }
		[JsonConstructor]
		private CompilationSettings(KnowledgeItemComposition knowledgeItemComposition)
		{
			_knowledgeItemComposition = knowledgeItemComposition;
		}

		#endregion

		#region Fields

		private KnowledgeItemComposition _knowledgeItemComposition;

		#endregion

		#region Properties

		public KnowledgeItemComposition KnowledgeItemComposition
		{
			get
			{
				// SaveXml reads the field, not this property, so no KnowledgeItemComposition
				// element is written until this getter or LoadXml has set it.
				if (_knowledgeItemComposition == null)
				{
					_knowledgeItemComposition = new KnowledgeItemComposition
					{
						ReferenceHandling = KnowledgeItemCompositionReferenceHandling.OmitReference
					};
				}

				return _knowledgeItemComposition;
			}
		}
		public bool IncludeEmptyCategories
		{
			get;
			set;
		}

		#endregion

		#region Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r, Version version)
		{
			while (XmlReaderUtility.ReadToElement(r))
				switch (r.Name)
				{
					case "KnowledgeItemComposition":
						using (var sr = r.ReadSubtree())
						{
							// A composition loaded from XML is made with the plain constructor, so
							// it doesn't start with the OmitReference setting the getter uses.
							_knowledgeItemComposition = new KnowledgeItemComposition();
							_knowledgeItemComposition.LoadXml(sr, version);
						}
						break;
					case "IncludeEmptyCategories":
						// For versions below 3.1 the stored value is ignored and the flag is set
						// to true; e.g. version 3.0 gives true, 3.1 reads the element. Without the
						// element the flag keeps its value.
						if (version >= new Version(3, 1))
							IncludeEmptyCategories = r.ReadElementContentAsBoolean();
						else
							IncludeEmptyCategories = true;
						break;
				}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);
			{
				if (_knowledgeItemComposition != null) _knowledgeItemComposition.SaveXml(w, "KnowledgeItemComposition");
				// bool.ToString gives "True" or "False"; lowercasing yields "true" or "false",
				// which ReadElementContentAsBoolean reads back.
				w.WriteElementString("IncludeEmptyCategories", IncludeEmptyCategories.ToString().ToLowerInvariant());
			}
			w.WriteEndElement();
		}

		#endregion
	}
}
