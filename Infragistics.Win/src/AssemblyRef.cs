using System;

namespace Infragistics
{
    /// <summary>
    /// Every member is a compile-time const, so referencing assemblies bake these values in and
    /// must be rebuilt after any change here. Design, AssemblyName and AssemblyProduct all derive
    /// from AssemblyPrefix, so editing the prefix renames all three together.
    /// </summary>
    class AssemblyRef
	{
		// this constant is used for loading the base resource from the assemly
		internal const string BaseResourceName = "Infragistics.Win.AppStyling.RunTime.strings";

		// This the prefix with which most Infragistics assemblies are created
		private const string AssemblyPrefix = "Infragistics";
		 
		// This constant contains a reference to the design assembly
		public const string Design = AssemblyPrefix + ".Win.v25.2.Design, Version=" + "25.2.20252.41" +
									 "" +
									 ", Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		// This constant holds the name of this assembly
		internal const string AssemblyName = AssemblyPrefix + ".Win.AppStylistSupport.v25.2";
		 
		// This constant contains the common product name that the assembly belongs to
		internal const string AssemblyProduct = AssemblyPrefix + ".Win.AppStylistSupport";
			
		// This constants holds the description that we want present for this assembly
		internal const string AssemblyDescriptionBase = "Infragistics AppStylistSupport Control class library";
			
		// This constant holds the extra description that belongs to this assembly
		// (if any) this assembly might not have any
		internal const string ProductTitleSuffix = "";
			
		// This constant holds the build configuration for the assembly : Debug or Release
		internal const string Configuration = "Release";
	}
}
