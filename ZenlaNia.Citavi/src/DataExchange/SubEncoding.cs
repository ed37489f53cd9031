/*
 * Holds the required field tag and value that EACCEncoding.GetString uses to keep or drop lines,
 * plus an encoding type. Clone copies all three fields into a new instance, so changing the copy's
 * properties leaves the original untouched.
 */
namespace ZenlaNia.Citavi.DataExchange
{
	public class SubEncoding
	{
		SubEncodingType _subEncodingType;
		string _requieredFieldTag = string.Empty;
		string _requieredFieldValue = string.Empty;
		internal SubEncoding() { }

		public string RequieredFieldTag { get => _requieredFieldTag; set => _requieredFieldTag = value; }
		internal string RequieredFieldValue { get => _requieredFieldValue; set => _requieredFieldValue = value; }
		internal SubEncodingType SubEncodingType { get => _subEncodingType; set => _subEncodingType = value; }
		internal SubEncoding Clone()
		{
			var result = new SubEncoding()
			{
				_requieredFieldTag = _requieredFieldTag,
				_requieredFieldValue = _requieredFieldValue,
				_subEncodingType = _subEncodingType
			};

			return result;
		}
	}
}
