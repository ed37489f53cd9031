/*
 * A placeholder entry for previews that holds a reference and its story type and hands out its own
 * PreviewPlaceholder; its Index is always 0.
 */
using Aspose.Words;

namespace ZenlaNia.Citavi.Citations
{
	public class PreviewPlaceholderEntry : PlaceholderEntry
	{
		#region Variables

		private PreviewPlaceholder _previewPlaceholder;

		#endregion Variables

		#region Constructors

		internal PreviewPlaceholderEntry(Reference reference, StoryRangeType storyRangeType)
		{
			Reference = reference;
			StoryRangeType = storyRangeType;
		}

		#endregion Constructors

		#region Properties

		public PreviewPlaceholder PreviewPlaceholder
		{
			get
			{
				// The placeholder is created on first access and then reused, so each entry keeps
				// one placeholder object.
				if (_previewPlaceholder == null)
				{
					_previewPlaceholder = new PreviewPlaceholder(this);
				}

				return _previewPlaceholder;
			}
		}

		public DocumentBuilder DocumentBuilder { get; private set; }

		public override int Index => 0;

		public override Placeholder Placeholder => PreviewPlaceholder;

		public StoryRangeType StoryRangeType { get; private set; }

		#endregion Properties
	}
}
