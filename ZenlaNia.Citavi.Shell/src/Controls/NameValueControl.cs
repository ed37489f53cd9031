using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls
{
	/// <summary>
	/// One line of details: a name and its value side by side. The value is formatted text, so it may hold
	/// links; a click on one raises <see cref="LinkClicked"/>.
	/// </summary>
	public class NameValueControl : UserControl
	{
		#region Fields
		private readonly TableLayoutPanel _tableLayoutPanel;
		private readonly ZenlaNia.Controls.Label _descriptionLabel;
		private readonly ZenlaNia.Controls.FormattedLinkLabel _valueLabel;
		#endregion

		#region Constructors
		public NameValueControl()
		{
			_descriptionLabel = new ZenlaNia.Controls.Label { AutoSize = false, Dock = DockStyle.Fill, Margin = new Padding(0, 0, 6, 0) };
			_valueLabel = new ZenlaNia.Controls.FormattedLinkLabel { AutoSize = true, Dock = DockStyle.Fill, WrapText = true };
			_valueLabel.LinkClicked += (sender, e) => LinkClicked?.Invoke(this, e);

			_tableLayoutPanel = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 1, Dock = DockStyle.Fill };
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			_tableLayoutPanel.Controls.Add(_descriptionLabel, 0, 0);
			_tableLayoutPanel.Controls.Add(_valueLabel, 1, 0);

			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(_tableLayoutPanel);
		}

		public NameValueControl(string description, string value) : this()
		{
			Description = description;
			Value = value;
		}
		#endregion

		#region Events
		public event Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler LinkClicked;
		#endregion

		#region Properties
		[Browsable(false)]
		public ZenlaNia.Controls.Label NameLabel => _descriptionLabel;

		[Browsable(false)]
		public ZenlaNia.Controls.FormattedLinkLabel ValueLabel => _valueLabel;

		[DefaultValue(null)]
		public string Description
		{
			get { return _descriptionLabel.Text; }
			set { _descriptionLabel.Text = value; }
		}

		/// <summary>The value as formatted text (links included).</summary>
		[DefaultValue(null)]
		public string Value
		{
			get { return _valueLabel.Value as string; }
			set { _valueLabel.Value = value ?? string.Empty; }
		}
		#endregion

		#region Methods
		/// <summary>Shows name and value in grey (a licence no longer in force).</summary>
		public void MakeGray()
		{
			_descriptionLabel.ForeColor = KnownColors.FontGray;
			_valueLabel.Appearance.ForeColor = KnownColors.FontGray;
			_valueLabel.ForeColor = KnownColors.FontGray;
		}
		#endregion
	}
}
