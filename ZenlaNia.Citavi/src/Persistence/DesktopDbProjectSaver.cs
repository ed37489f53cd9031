/*
 * Base for savers that write a project through a database connection. It lazily creates a database
 * multi-user manager and adds category consolidation after the base consolidation. It fills the
 * change map with all non-detached live entries in their existing order. Before settings are
 * saved, it points the project and project-user settings stores at the current Connection.
 */
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Settings;
using System.Linq;
using Breeze.ContextProvider;
using ZenlaNia.Resources;
using Strings = ZenlaNia.Resources.Strings;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Persistence
{
    internal abstract class DesktopDbProjectSaver : DesktopProjectSaver
    {
        public DesktopDbProjectSaver(Project project) : base(project)
        {
        }

        public DbConnection Connection { get; internal set; }

        private DesktopDbMultiUserManager _dbMultiUserManager;
        protected override DesktopMultiUserManager MultiUserManager
        {
            get { return LazyInitializer.EnsureInitialized(ref _dbMultiUserManager, () => new DesktopDbMultiUserManager(Project)); }
        }

        /// <summary>
        /// The base consolidation runs first, and categories are consolidated after it.
        /// </summary>
        protected override async Task ConsolidateAsync(CancellationToken cancellationToken)
        {
            await base.ConsolidateAsync(cancellationToken);

            ConsolidateCategories();
        }

        protected override void FillChangeMapFromLiveMap()
        {
            Project.PersistenceManager.ChangeMap = ChangeMapUtility.Clone(Project.PersistenceManager.LiveMap.Where(pair => !pair.Value.EntityState.HasFlag(EntityState.Detached)));
        }

        protected override Task SaveSettingsAsync(CancellationToken cancellationToken)
        {
            // We must make sure that the connection to the db is updated!
            // That's why we need to obtain the connection immediately after doing the changes!

            var projectCitaviDbSettingsStore = Project.ProjectSettings.Provider?.LocalStore as CitaviDbSettingsStore;

            // Each store is rebound only if it is a CitaviDbSettingsStore. Other stores, or a
            // missing provider, are left unchanged before the base settings save runs.
            if (projectCitaviDbSettingsStore != null)
            {
                projectCitaviDbSettingsStore.Connection = Connection;
            }

            var projectUserCitaviDbSettingsStore = Project.ProjectUserSettings.Provider?.LocalStore as CitaviDbSettingsStore;

            if (projectUserCitaviDbSettingsStore != null)
            {
                projectUserCitaviDbSettingsStore.Connection = Connection;
            }

            return base.SaveSettingsAsync(cancellationToken);
        }

    }
}
