/*
 * Models a fixed set of multi-user special actions as shared instances, with None written as an
 * empty string and other values as their enum name.
 */
using System;

namespace ZenlaNia.Citavi.Persistence
{
	internal class MultiUserSpecialActions
	{
		#region Enums

		private enum MultiUserSpecialActionsEnum
		{
			None,
			RefreshCategoriesHierarchy,
		}

		#endregion

		#region Static Properties

		public static readonly MultiUserSpecialActions None = new MultiUserSpecialActions(MultiUserSpecialActionsEnum.None);
		public static readonly MultiUserSpecialActions RefreshCategoriesHierarchy = new MultiUserSpecialActions( MultiUserSpecialActionsEnum.RefreshCategoriesHierarchy );

		#endregion

		#region Methods

		public static MultiUserSpecialActions FromString(string value)
		{
			// Null or empty input maps to None, which matches ToString, so None round-trips
			// through an empty string.
			if (string.IsNullOrEmpty(value))
				return None;
			
			switch (System.StringUtility.ParseEnum<MultiUserSpecialActionsEnum>(value))
			{
				case MultiUserSpecialActionsEnum.None:
					return None;
				case MultiUserSpecialActionsEnum.RefreshCategoriesHierarchy:
					return RefreshCategoriesHierarchy;
			}
			// Reached only when the parsed value matches neither case.
			throw new ArgumentException( $"Could not process {nameof( MultiUserSpecialActions)} value: \"{value}\"" );
		}

		public override string ToString()
		{
			if (_value == MultiUserSpecialActionsEnum.None)
				return string.Empty;
			return _value.ToString();
		}

		#endregion

		/// <summary>
		/// The constructor is private, so the two static fields are the only instances and callers
		/// can compare by reference.
		/// </summary>
		private MultiUserSpecialActions(MultiUserSpecialActionsEnum value)
		{
			_value = value;
		}

		private MultiUserSpecialActionsEnum _value;
	}
}
