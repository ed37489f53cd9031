using System;
using System.Reflection;
using System.Threading;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Xunit;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Tests.Shell
{
	/// <summary>
	/// The main window's designer parts that its knowledge organizer and task planner look up before any project data
	/// is bound (the window itself cannot run under Mono: its preview is WPF-hosted, and nothing here touches it).
	/// </summary>
	[Collection("Program")]
	public class MainFormDesignerTests
	{
		[Fact]
		public void KnowledgeOrganizerAndTaskPlannerFindTheirTopNodesAndColumns()
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try
				{
					using (var form = new MainForm())
					{
						T Field<T>(string name) => (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
						// Looked up by key when the organizers are set up and localized, and by index when filtering references.
						foreach (var tree in new[] { Field<UltraTree>("knowledgeOrganizerCategoriesTopTree"), Field<UltraTree>("referenceEditorCategoriesTopTree") })
						{
							Assert.Same(tree.Nodes[0], tree.Nodes["All"]);
							Assert.Same(tree.Nodes[1], tree.Nodes["NoCategory"]);
						}
						Assert.NotNull(Field<UltraGrid>("knowledgeOrganizerGrid").DisplayLayout.Bands[0].Columns["CoreStatement"]);
						// InitializeTaskPlanner lays out the grid's columns before it binds the tasks.
						typeof(MainForm).GetMethod("ResetTaskPlannerGrid", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
						Assert.True(Field<UltraGrid>("taskPlannerGrid").DisplayLayout.Bands[0].Columns["ModifiedBy"].Hidden);

						// Localizing the toolbars (Localize does it once the project is loaded) gives the tools captions instead of their keys.
						var mainTBM = Field<ZenlaNia.Controls.ToolbarsManager>("MainTBM");
						typeof(ZenlaNia.Controls.FormBase).GetMethod("RegisterToolbarsManager", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { mainTBM });
						typeof(MainForm).GetMethod("LocalizeToolbars", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(form, null);
						Assert.Equal("&File", mainTBM.Tools["FileMenu"].SharedProps.Caption);
						Assert.Equal("Create backup", mainTBM.Tools["CreateBackup"].SharedProps.Caption);
					}
				}
				catch (Exception exception) { error = exception; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			Assert.Null(error);
		}
	}
}
