/*
 * Describes a link inside a TextEditor's text: a start index, a length, a target URI and a link
 * type. Only Start can change after construction.
 */
using System;

namespace ZenlaNia.Installer.Controls
{
	public class Link
	{
		#region Constructor

		public Link(int start, int length, Uri uri, TextEditor.TextEditorLinkType linkType)
		{
			_start = start;
			_length = length;
			_uri = uri;
			_linkType = linkType;
		}

		#endregion
		#region Methods

		public bool Contains(int charIndex)
		{
			// The end is inclusive: a Start of 10 and a Length of 5 match indices 10 through 15.
			if (charIndex >= _start && charIndex <= Start + Length)
				return true;
			return false;
		}

		#endregion
		#region Properties

		public int Length
		{
			get
			{
				return _length;
			}
		}

		public TextEditor.TextEditorLinkType LinkType
		{
			get
			{
				return _linkType;
			}
		}

		public int Start
		{
			get
			{
				return _start;
			}
			set
			{
				_start = value;
			}
		}

		public Uri Uri
		{
			get
			{
				return _uri;
			}
		}

		#endregion
		#region Fields

		private int _length;
		private TextEditor.TextEditorLinkType _linkType;
		private int _start;
		private Uri _uri;

		#endregion
	}
}
