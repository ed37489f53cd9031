using System.ComponentModel;

namespace Infragistics.Win.UltraWinToolbars
{	
	#region IOptionSetsCollectionDesignerInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IOptionSetsCollectionDesignerInfo
    {
        /// <summary>
        /// Creates an option set from the designer. When allowAllUp is true, every tool in the set
        /// may be unchecked at once.
        /// </summary>
        int Add(bool allowAllUp, string key);
    }
	#endregion //IOptionSetsCollectionDesignerInfo

	#region IOptionSetsCollectionTypeEditorFormInfo
	/// <summary>
	/// Internal interface to be used by designer types to accomodate shared functionality between WinForms and Wpf designers.
	/// </summary>
    internal interface IOptionSetsCollectionTypeEditorFormInfo
    {
        object[] OptionSets { get; }
        														
		/// <summary>
		/// Adds an option set from the collection editor form; the returned int comes from the
		/// underlying collection's Add.
		/// </summary>
		int Add(bool allowAllUp, string key);

		IComponent ComponentForPropertyGrid{ get; }	

		/// <summary>
		/// Lets the editor check whether a key is already taken before it calls Add, so a duplicate
		/// key is not created.
		/// </summary>
		bool Exists(string key);

		/// <summary>
		/// An option set that comes from an inherited form is reported here, so the editor can
		/// treat it differently from a local one.
		/// </summary>
		bool GetInherited(object optionSet);

		string GetKey(object optionSet);

		void RemoveOptionSet(object optionSet);
	}
	#endregion //IOptionSetsCollectionTypeEditorFormInfo
}
