/*
 * Turns an SQLite error code into a user-facing message from the resource strings, with a generic
 * message for codes without their own case.
 */
using System.Data.SQLite;
using ZenlaNia.Resources;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi;

public static class SQLiteExceptionUtility
{
	#region Methods

	public static string GetExtendedMessage(this SQLiteErrorCode errorCode)
	{
		switch (errorCode)
		{
			case SQLiteErrorCode.Ok:
				return Strings.ProjectInfo_NoErrorMessage;
			case SQLiteErrorCode.Busy:
			// Busy and Locked share one message.
			case SQLiteErrorCode.Locked:
				return Strings.SQLiteError_Busy_FriendlyText;
			case SQLiteErrorCode.CantOpen:
				return Strings.SQLiteError_CantOpen_FriendlyText;
			case SQLiteErrorCode.Corrupt:
				return Strings.SQLiteError_Corrupt_FriendlyText;
			case SQLiteErrorCode.Error:
				return Strings.SQLiteError_Error_FriendlyText;
			case SQLiteErrorCode.Full:
				return Strings.SQLiteError_Full_FriendlyText;
			case SQLiteErrorCode.IoErr:
				return Strings.SQLiteError_IOErr_FriendlyText;
			case SQLiteErrorCode.NotADb:
				return Strings.UnknownFileFormat;
			case SQLiteErrorCode.ReadOnly:
				return Strings.SQLiteError_ReadOnly_FriendlyText;
			default:
				// The unspecific format is filled with the enum name of the code.
				return string.Format(Strings.SQLiteErrorCodeUnspecific, errorCode.GetEnumName());
		}
	}

	#endregion Methods
}
