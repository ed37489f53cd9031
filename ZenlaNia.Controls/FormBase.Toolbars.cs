using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Commands of a <see cref="FormBase"/>. A <see cref="ToolbarsManager"/> docked within the form hands each tool
	/// click to <see cref="PerformCommand(string, ToolBase, ListToolItem, object)"/>, after
	/// <see cref="OnBeforePerformingCommand"/> had the chance to handle it.
	/// </summary>
	public partial class FormBase : ICanPerformCommand
	{
		readonly List<UltraToolbarsManager> _toolbarsManagers = new List<UltraToolbarsManager>();

		/// <summary>Called by a toolbars manager that docks within this form.</summary>
		internal void RegisterToolbarsManager(UltraToolbarsManager toolbarsManager)
		{
			if (!_toolbarsManagers.Contains(toolbarsManager)) _toolbarsManagers.Add(toolbarsManager);
		}

		/// <summary>Runs the command of a tool. The base reports the command as not handled.</summary>
		protected virtual void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			HandlePerformCommandException(null, key, tool, listToolItem);
		}

		/// <summary>Lets others handle a command before the form performs it.</summary>
		protected virtual void OnBeforePerformingCommand(BeforePerformingCommandEventArgs e)
		{
		}

		/// <summary>
		/// Reports a failed command. Without an exception the command was not known to the form; that is traced.
		/// An exception is shown to the user.
		/// </summary>
		protected void HandlePerformCommandException(Exception exception, string key, ToolBase tool, ListToolItem listToolItem)
		{
			if (exception == null)
			{
				Trace.TraceWarning("{0}: command '{1}' is not handled.", GetType().Name, key);
				return;
			}
			Trace.TraceError("{0}: command '{1}' failed: {2}", GetType().Name, key, exception);
			if (!IsDisposed && !SystemShutdown) MessageBox.Show(this, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>Asks others first, then performs the command; exceptions are reported.</summary>
		internal void RunCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				var e = new BeforePerformingCommandEventArgs(this, key, tool, tag);
				OnBeforePerformingCommand(e);
				if (e.Handled) return;
				PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception exception)
			{
				HandlePerformCommandException(exception, key, tool, listToolItem);
			}
			if (!IsDisposed) UpdateGui();
		}

		protected internal virtual void OnToolClick(ToolClickEventArgs e)
		{
			RunCommand(e.Tool.Key, e.Tool, e.ListToolItem, e.Tool.SharedProps?.Tag);
		}

		protected internal virtual void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
		{
		}

		protected internal virtual void OnAfterToolCloseup(ToolDropdownEventArgs e)
		{
		}

		protected internal virtual void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
		}

		public ReadOnlyCollection<string> GetCommands()
		{
			return _toolbarsManagers.SelectMany(manager => manager.Tools.Cast<ToolBase>()).Select(tool => tool.Key).Where(key => !string.IsNullOrEmpty(key)).Distinct().ToList().AsReadOnly();
		}

		/// <summary>Runs the command of the tool with the given key, as a click on it would.</summary>
		public void PerformCommand(string key, object tag = null)
		{
			var tool = _toolbarsManagers.SelectMany(manager => manager.Tools.Cast<ToolBase>()).FirstOrDefault(t => t.Key == key);
			RunCommand(key, tool, null, tag);
		}
	}
}
