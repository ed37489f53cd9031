using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;


namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// This class is used by the methods that are called from the custom smart repeater fields to bundle the arguments.
	/// </summary>
	internal class ReferenceSmartRepeaterQuickEditInfo
	{		
		private Reference _reference;

		public ReferenceSmartRepeaterQuickEditInfo()
		{
			
		}

		public ReferenceSmartRepeaterQuickEditInfo(SmartRepeaterRowEventArgs<Reference> e)
		{
			Row = e.Row as ReferenceSmartRepeaterRow;
			Control = e.Control;
			// Context stays null when the control context is not a reference row context, and then
			// Property is left unset.
			Context = e.GetControlContext() as ReferenceSmartRepeaterRowControlContext;
			
			if(Context != null)
				Property = Context.Property;
		}

		public ReferenceSmartRepeaterRow Row { get; set; }
		public System.Windows.Forms.Control Control { get; set; }
		public ReferenceSmartRepeaterRowControlContext Context { get; set; }
		public ReferencePropertyDescriptor Property { get; set; }

		public Reference Reference
		{
			get
			{
				// An explicitly set reference takes precedence; otherwise the reference comes from
				// the row's list item, and null is returned when there is no row either.
				if (_reference == null)
				{
					if (Row == null)
						return null;
					return Row.ListItem;
				}
				return _reference;
			}
			set
			{
				_reference = value;
			}
		}
	}
}
