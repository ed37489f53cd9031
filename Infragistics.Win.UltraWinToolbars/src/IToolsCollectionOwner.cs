/*
 * Implemented by the object that owns a tools collection. The collection asks it policy questions
 * (read-only, duplicate keys, empty keys, cloning on add, whether a tool may be added) and
 * notifies it before removal, after removal and after each add.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	internal interface IToolsCollectionOwner
	{
		UltraToolbarsManager ToolbarsManager { get; }
		object Object { get; }
		bool CollectionIsReadOnly( ToolsCollectionBase toolsCollection );
		AllowDuplicates AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection );
		bool AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection );
		bool CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection );
		void OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection );
		void OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection );
		void OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection );
		bool CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection );
	}
}
