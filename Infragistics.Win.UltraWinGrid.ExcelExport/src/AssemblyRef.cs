/*
 * Holds compile-time string constants naming this library's assembly, product, description, build
 * configuration, string resource base name and a design-time assembly. Because they are const,
 * each value is copied into any code that uses it when that code is compiled.
 */
using System;



internal class AssemblyRef
{

	internal const string AssemblyPrefix = "Infragistics";
	internal const string DesignAssemblyPrefix = "Infragistics";
	
    public const string BaseResourceName = "Infragistics.Win.UltraWinGrid.ExcelExport.strings";
	/// <summary>
	/// A fully qualified assembly name (name, version, culture, public key token), in the form used
	/// to refer to an assembly by string.
	/// </summary>
	public const string Design = "Infragistics.Win.v25.2.Design, Version=25.2.20252.41, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	internal const string AssemblyName = "Infragistics.Win.UltraWinGrid.ExcelExport.v25.2";
	internal const string AssemblyProduct = "Infragistics.Win.UltraWinGrid.ExcelExport";
	internal const string AssemblyDescriptionBase = "Infragistics UltraWinGrid Excel Export class library";
	internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";
}
