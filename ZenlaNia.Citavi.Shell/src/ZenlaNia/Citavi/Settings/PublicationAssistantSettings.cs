/*
 * Holds the publication assistant preferences: sort orders, double-click actions, the BibTeX
 * transformer id, the clipboard composition of knowledge items and the preferred text editor. Most
 * properties pass straight through GetValue and SetValue with declared defaults. The transformer
 * id and the composition fill in and store a value on first read when none is stored. The editor
 * exists twice: its type is persisted, and the editor object is rebuilt from that type on demand.
 * LoadXml reads the XML form and adjusts legacy values: a renamed editor, an undefined reference
 * handling and a composition with the wrong row count.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Settings
{
	public class PublicationAssistantSettings : CitaviSettingsBase
	{
		#region Variables
		/// <summary>
		/// Cache filled once by the KnowledgeItemComposition getter or set through its private
		/// setter.
		/// </summary>
		KnowledgeItemComposition _knowledgeItemComposition;
		/// <summary>
		/// Not persisted itself; it is rebuilt from PreferredTextEditorType when null.
		/// </summary>
		AddressableTextEditor _preferredTextEditor;
		#endregion

		#region Constructors
		public PublicationAssistantSettings(CitaviSettingsProvider provider) : base(provider) { }
		#endregion

		#region Public Properties

		[DataMember]
		[DefaultValue(PublicationAssistantArrangeItemsBy.Category)]
		public PublicationAssistantArrangeItemsBy ArrangeKnowledgeItemsBy
		{
			get => GetValue<PublicationAssistantArrangeItemsBy>();
			set => SetValue(value);
		}

		[DataMember]
		[DefaultValue(PublicationAssistantArrangeItemsBy.ShortTitle)]
		public PublicationAssistantArrangeItemsBy ArrangeReferencesBy
		{
			get => GetValue<PublicationAssistantArrangeItemsBy>();
			set => SetValue(value);
		}

		[DataMember]
		public Guid DefaultBibTeXTransformerId
		{
			get
			{
				var returnUp = GetValue<Guid>();
				// An empty Guid is treated as unset. It is replaced by the BibTeX export
				// transformer id, which is also stored, so later reads find it directly.
				if (returnUp == Guid.Empty)
				{
					returnUp = Transformer.BibTeXExportTransformerId;
					SetValue(returnUp);
				}
				return returnUp;
			}
			set => SetValue(value);
		}

		[DataMember]
		public KnowledgeItemComposition KnowledgeItemComposition
		{
			get
			{

				// The factory runs only while the cache is null. A missing stored composition
				// becomes a new one with the core statement row hidden and references omitted, and
				// it is stored before being returned.
				return LazyInitializer.EnsureInitialized(ref _knowledgeItemComposition, ()=>{
					var returnUp = GetValue<KnowledgeItemComposition>();

					if (returnUp == null)
					{
						returnUp = new KnowledgeItemComposition();
						returnUp.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible = false;
						returnUp.ReferenceHandling = KnowledgeItemCompositionReferenceHandling.OmitReference;
						SetValue(returnUp);
					}

					return returnUp;
				});
			}
			// Used by LoadXml. The value is cached first, then completed when its row count is not
			// 12, and only then stored.
			private set
			{
				_knowledgeItemComposition = value;
				if (_knowledgeItemComposition != null && _knowledgeItemComposition.Rows.Count != 12)
				{
					// If the saved KnowledgeItemComposition is not using the current number of rows, we enforce the current one.
					_knowledgeItemComposition.CheckCompleteness();
				}
				SetValue(value);
			}
		}

		[DataMember]
		[DefaultValue(PublicationAssistantDoubleClickAction.Insert)]
		public PublicationAssistantDoubleClickAction KnowledgeItemDoubleClickAction
		{
			get => GetValue<PublicationAssistantDoubleClickAction>();
			set => SetValue(value);
		}

		public AddressableTextEditor PreferredTextEditor
		{
			get
			{
				if (_preferredTextEditor == null)
				{
					// The editor object is built from the persisted type on first access.
					_preferredTextEditor = AddressableTextEditor.GetLaTeXEditor(PreferredTextEditorType);
				}

				return _preferredTextEditor;
			}
			// The value must not be null, because its EditorType is read to keep the persisted
			// type in step before the change notification is raised.
			set
			{
				_preferredTextEditor = value;
				PreferredTextEditorType = _preferredTextEditor.EditorType;
				ZenlaNia.Citavi.Shell.Program.OnSettingsChanged(this);
			}
		}

		[DefaultValue(AddressableTextEditorType.Word)]
		[DataMember]
		public AddressableTextEditorType PreferredTextEditorType
		{
			get => GetValue<AddressableTextEditorType>();
			set => SetValue(value);
		}

		[DataMember]
		[DefaultValue(PublicationAssistantDoubleClickAction.Insert)]
		public PublicationAssistantDoubleClickAction ReferenceDoubleClickAction
		{
			get => GetValue<PublicationAssistantDoubleClickAction>();
			set => SetValue(value);
		}
		#endregion

		#region Internal Methods
		internal void LoadXml(XmlReader r, Version version)
		{
			while (r.ReadToElement())
			{
				if (r.NodeType != XmlNodeType.Element) continue;

				switch (r.Name)
				{
					case "ArrangeKnowledgeItemsBy":
						ArrangeKnowledgeItemsBy = r.ReadEnum<PublicationAssistantArrangeItemsBy>();
						break;
					case "ArrangeReferencesBy":
						ArrangeReferencesBy = r.ReadEnum<PublicationAssistantArrangeItemsBy>();
						break;
					// The XML element name differs from the property name. The composition is
					// rebuilt from scratch out of this subtree.
					case "KnowledgeItemClipboardComposition":
						using (var subr = r.ReadSubtree())
						{
							// The assignment goes through the private setter, which checks the
							// still empty instance. The loaded one is checked again below.
							KnowledgeItemComposition = new KnowledgeItemComposition();
							KnowledgeItemComposition.LoadXml(subr, version);

							// Before version 4.4.31 KnowledgeItemCompositionReferenceHandling.CitationKey
							// was not defined so we take a secure approach.
							if (version <= new Version(4, 4, 30, 0) && KnowledgeItemComposition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.CitationKey)
							{
								KnowledgeItemComposition.ReferenceHandling = KnowledgeItemCompositionReferenceHandling.Collapse;
							}

							// This second check is needed because LoadXml fills the rows after the
							// setter's check has already run.
							if (KnowledgeItemComposition.Rows.Count != 12)
							{
								// If the saved KnowledgeItemComposition is not using the current number of rows, we enforce the current one.
								KnowledgeItemComposition.CheckCompleteness();
							}
						}
						break;
					case "KnowledgeItemDoubleClickAction":
						KnowledgeItemDoubleClickAction = r.ReadEnum<PublicationAssistantDoubleClickAction>();
						break;
					case "PreferredTextEditor":
						var temp = r.ReadString();
						// The old name WriterPortable is mapped to Writer so that it still parses
						// to an editor type.
						if (temp == "WriterPortable") temp = "Writer";
						try
						{
							var type = temp.ParseEnum<AddressableTextEditorType>();
							// Assigning through the property also stores the type and raises the
							// settings-changed notification.
							PreferredTextEditor = AddressableTextEditor.GetLaTeXEditor(type);
						}
						catch (Exception ex)
						{
							// An unparseable editor name is reported as an error, and the current
							// editor is kept.
							Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.CheckSoftware);
						}
						break;
					case "ReferenceDoubleClickAction":
						ReferenceDoubleClickAction = r.ReadEnum<PublicationAssistantDoubleClickAction>();
						break;
					default:
						break;
				}
			}
		}
		#endregion
	}
}
