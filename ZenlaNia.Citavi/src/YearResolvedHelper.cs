/*
 * Picks the text shown as a reference's year. A filter that reports it handled the reference
 * decides first. Next, if asked, comes the original publication of the reference or its parent.
 * Then the rule depends on the type: proceedings fall back from Year to SpecificField4, internet
 * documents from Year to Date, and others try Date, then Year, then the parent, each only for core
 * fields the type has.
 */
namespace ZenlaNia.Citavi
{
	public static class YearResolvedHelper
	{
		#region Methods

		public static string BuildYearResolved( Reference reference, bool includeOriginalPublication )
		{
			return BuildYearResolved( reference, includeOriginalPublication, null );
		}

		public static string BuildYearResolved( Reference reference, bool includeOriginalPublication, IReferenceStringPropertyFilter filter )
		{
			if ( filter != null )
			{
				string s = filter.GetFilterResult( reference, out bool handled );

				if ( handled )
				{
					return s;
				}
			}

			if ( includeOriginalPublication )
			{
				if ( !string.IsNullOrEmpty( reference.OriginalPublication ) )
				{
					return reference.OriginalPublication;
				}
				else if ( reference._parentReference != null && !string.IsNullOrEmpty( reference._parentReference.OriginalPublication ) )
				{
					return reference._parentReference.OriginalPublication;
				}
			}

			switch ( reference.ReferenceType.ReferenceTypeId )
			{
				case ReferenceTypeId.ConferenceProceedings:
					// When the year is empty, the SpecificField4 field is used instead.
					if ( string.IsNullOrEmpty( reference.Year ) )
					{
						return reference.SpecificField4;
					}

					return reference.Year;
				case ReferenceTypeId.InternetDocument:
					if ( string.IsNullOrEmpty( reference.Year ) )
					{
						return reference.Date;
					}

					return reference.Year;
				default:
					if ( reference.HasCoreField( ReferenceTypeCoreFieldId.Date ) && !string.IsNullOrEmpty( reference.Date ) )
					{
						return reference.Date;
					}

					if ( reference.HasCoreField( ReferenceTypeCoreFieldId.Year ) && !string.IsNullOrEmpty( reference.Year ) )
					{
						return reference.Year;
					}

					if ( reference.HasCoreField( ReferenceTypeCoreFieldId.ParentReference ) && reference._parentReference != null )
					{
						// Recursion keeps the flag and filter; e.g. with empty Date and Year and a
						// parent Year of "1999", the result is "1999".
						return BuildYearResolved( reference.ParentReference, includeOriginalPublication, filter );
					}

					return string.Empty;
			}
		}

		#endregion Methods
	}
}
