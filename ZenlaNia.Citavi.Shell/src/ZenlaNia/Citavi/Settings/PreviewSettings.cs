using ZenlaNia.Citavi.Shell;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Settings;

/// <summary>
/// Preview options; changing DrawAnnotations also updates every preview that is already open.
/// </summary>
public class PreviewSettings : CitaviSettingsBase
{
	#region Fields

	bool _isBitmapScalingSetByUser = false;

	#endregion

	#region Properties

	[DataMember]
	[DefaultValue(false)]
	public bool DrawAnnotations
	{
		get => GetValue<bool>();
		set
		{
			SetValue(value);

			// Set value for all previews
			foreach (var projectShell in Program.ProjectShells)
			{
				foreach (var mainForm in projectShell.MainForms.Concat(projectShell._previewFullScreenForms))
				{
					// Previews whose PDF viewer is not yet initialized are skipped and do not
					// receive the new value here.
					if (mainForm._previewControl != null && mainForm._previewControl.IsPdfWpfViewerInitialized)
					{
						mainForm._previewControl.PdfViewControl.DrawAnnotations = value;
					}
				}

			}
		}
	}

	[DataMember]
	[DefaultValue(false)]
	public bool IsSidebarVisible
	{
		get => GetValue<bool>();
		set => SetValue(value);
	}

	[DataMember]
	[DefaultValue(false)]
	public bool IsBitmapScalingActive
	{
		get => GetValue<bool>();
		set
		{
			// The first assignment is only recorded and its value is dropped; only the second and
			// later assignments are stored.
			if (_isBitmapScalingSetByUser) SetValue(value); // Prevent overriding the value set by the user a second time incorrectly in constructor.
			_isBitmapScalingSetByUser = true;
		}
	}

	/// <summary>
	/// Zoom in percent per knowledge item; the list is created on first read.
	/// </summary>
	[DataMember]
	public List<KnowledgeItemPreviewEntry> KnowledgeItemPreviewEntries { get => GetValueOrCreateInstance<List<KnowledgeItemPreviewEntry>>(); set => SetValue(value); }

	#endregion

	#region Constructors

	internal PreviewSettings(CitaviSettingsProvider provider) : base(provider) { }

	#endregion
}

/// <summary>
/// Represents a preview entry for a knowledge item, including its ID and zoom level-
/// </summary>
public class KnowledgeItemPreviewEntry
{
	#region Properties

	/// <summary>
	/// Gets or sets the unique identifier of the knowledge item.
	/// </summary>
	public Guid KnowledgeItemID { get; set; }

	/// <summary>
	/// The zoom level in percent
	/// </summary>
	public int Zoom { get; set; }

	#endregion
}
