using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// One entry of the add-on lists of the add-ons window: name and summary of an add-on from the
	/// store catalogue. The same add-on has one entry in the online list and one in the list of
	/// installed add-ons, where it is only visible while installed. Clicking selects it.
	/// </summary>
	internal class AddOnControl : UserControl
	{
		readonly bool _installedList;
		readonly Label _nameLabel;
		readonly Label _summaryLabel;
		bool _selected;
		bool _visibleResolved = true;

		public event EventHandler Selected;

		public AddOnControl(AddOnInfo addOn, bool installedList)
		{
			AddOn = addOn ?? throw new ArgumentNullException(nameof(addOn));
			_installedList = installedList;
			Guid.TryParse(addOn.Id, out var id);
			AddOnId = id;

			_nameLabel = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 20, Font = new Font(Font, FontStyle.Bold), Text = addOn.Name, UseMnemonic = false };
			_summaryLabel = new Label { AutoSize = false, Dock = DockStyle.Fill, Text = addOn.Summary ?? string.Empty, UseMnemonic = false };
			SuspendLayout();
			Padding = new Padding(6, 4, 6, 4);
			Height = 62;
			Cursor = Cursors.Hand;
			Controls.Add(_summaryLabel);
			Controls.Add(_nameLabel);
			ResumeLayout(false);

			foreach (Control control in new Control[] { this, _nameLabel, _summaryLabel })
				control.Click += (sender, e) => UpdateSelectedState(true);

			UpdateVisibliby();
			UpdateSelectedState(false);
		}

		#region Properties

		public AddOnInfo AddOn { get; }

		public Guid AddOnId { get; }

		public bool AddOnIsAdminInstalled => Program.AddOnEngine?.Settings?.InstalledViaRegistry?.Contains(AddOnId) == true;

		public bool AddOnIsDeactivated => Program.AddOnEngine?.Settings?.Deactivated?.Contains(AddOnId) == true;

		/// <summary>Loaded, installed from the store, installed by an administrator, or installed but deactivated.</summary>
		public bool AddOnIsInstalled
		{
			get
			{
				var engine = Program.AddOnEngine;
				if (engine == null) return false;
				if (engine.AddOns.Any(addOn => addOn.Id == AddOnId)) return true;
				var settings = engine.Settings;
				return settings != null && (settings.InstalledViaStore.Contains(AddOnId) || settings.InstalledViaRegistry.Contains(AddOnId) || settings.Deactivated.Contains(AddOnId));
			}
		}

		/// <summary>Whether the entry belongs in its list, whatever the visibility of the list itself.</summary>
		public bool VisibleResolved => _visibleResolved;

		#endregion

		#region Methods

		/// <summary>
		/// Shows the entry in the installed list only while the add-on is installed; the online
		/// list shows every add-on of the catalogue.
		/// </summary>
		public void UpdateVisibliby()
		{
			_visibleResolved = !_installedList || AddOnIsInstalled;
			Visible = _visibleResolved;
			_summaryLabel.ForeColor = _installedList && AddOnIsDeactivated ? SystemColors.GrayText : SystemColors.ControlText;
		}

		/// <summary>Highlights the entry; selecting raises <see cref="Selected"/>.</summary>
		public void UpdateSelectedState(bool selected)
		{
			_selected = selected;
			BackColor = selected ? SystemColors.Highlight : SystemColors.Window;
			_nameLabel.ForeColor = selected ? SystemColors.HighlightText : SystemColors.ControlText;
			if (!selected) UpdateVisibliby();
			else _summaryLabel.ForeColor = SystemColors.HighlightText;
			if (selected) Selected?.Invoke(this, EventArgs.Empty);
		}

		#endregion
	}
}
