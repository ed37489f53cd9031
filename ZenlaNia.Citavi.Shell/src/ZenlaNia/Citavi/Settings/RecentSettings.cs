/*
 * Keeps the list of known project files with the most recently added first, reads it from XML and
 * writes it back, and supplements it by scanning the projects folder once. AddKnownProject moves a
 * path to the front and drops any earlier entry for it, comparing paths case-insensitively.
 * GetKnownProjects runs the one-time scan and otherwise hands out a copy of the list, while
 * RemoveKnownProject and ClearKnownProjects edit it in place. Save writes the list under an
 * element name the caller chooses.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using ZenlaNia.Citavi.Shell;
using CommonStrings = ZenlaNia.Resources.Strings;
using CommonControlTexts = ZenlaNia.Resources.ControlTexts;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Properties;

namespace ZenlaNia.Citavi.Settings
{
    public class RecentSettings
    {
        internal RecentSettings()
        {
        }

        internal RecentSettings(XmlReader r, Version version)
        {
            // Only a KnownProjects element is handled and other element names fall through the
            // switch; a second KnownProjects element replaces the list read before it.
            while (r.ReadToElement())
            {
                switch (r.Name)
                {
                    case "KnownProjects":
                        this._knownProjects = new List<KnownProject>();
                        
                        // Each KnownProject constructor reads through a subtree reader bounded to
                        // its own element, and disposing that reader leaves the parent at the
                        // element's end, ready for the next ReadToFollowing.
                        using (var projectsSubTree = r.ReadSubtree())
                        {
                            while (projectsSubTree.ReadToFollowing("KnownProject"))
                            {
                                using (var projectSubTree = projectsSubTree.ReadSubtree())
                                {
                                    var knownProject = new KnownProject(projectSubTree, version);
                                    this._knownProjects.Add(knownProject);
                                }
                            }
                        }

                        break;
                }
            }
        }

        #region Internals

        internal void AddKnownProject(Project project)
        {
            if (this._knownProjects == null)
            {
                this._knownProjects = new List<KnownProject>();
            }
            // Example: with [A, B, C] and a project whose path matches B in any casing, the list
            // becomes [B', A, C].
            _knownProjects.RemoveAll(knownProject => knownProject.FilePath.Equals(project.ProjectInfo.FilePath, StringComparison.OrdinalIgnoreCase));
            _knownProjects.Insert(0, new KnownProject(project));
        }

        internal KnownProject AddKnownProject(string filePath)
        {
            if (this._knownProjects == null)
            {
                this._knownProjects = new List<KnownProject>();
            }
            // Follows the same move-to-front rule as the overload above, but builds the entry from
            // the bare path and returns it to the caller.
            _knownProjects.RemoveAll(knownProject => knownProject.FilePath.Equals(filePath, StringComparison.OrdinalIgnoreCase));
            var project = new KnownProject(filePath);
            _knownProjects.Insert(0, project);
            return project;
        }

        internal void Save(XmlWriter w, string localName) 
        {
            w.WriteStartElement(localName);

            // A null list writes just the empty outer element, while an empty list still writes an
            // empty KnownProjects element.
            if (this._knownProjects != null)
            {
                w.WriteStartElement("KnownProjects");

                foreach (KnownProject knownProject in this._knownProjects)
                {
                    knownProject.Save(w);
                }

                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        #endregion

        #region Methods

        public void ClearKnownProjects()
        {
            if (this._knownProjects != null)
                this._knownProjects.Clear();
        }

        public List<KnownProject> GetKnownProjects()
        {
            // A null list always leads to a scan, even if one already ran, but a list emptied by
            // ClearKnownProjects does not.
            if (_knownProjects == null)
            {
                _knownProjects = new List<KnownProject>();
            }
            else if (!_scanDrive)
            {
                return _knownProjects.ToList();
            }

            // The flag is cleared before scanning, so a missing folder or a failed scan is not
            // retried on later calls.
            _scanDrive = false;

            try
            {
                DirectoryInfo folder = new DirectoryInfo(Program.Engine.EngineInfo.GetFolderPath(CitaviFolder.Projects));
                if (!folder.Exists)
                {
                    return _knownProjects;
                }
                // Matches files whose extension is 'ct', any one character, then '3', in the
                // folder and all its subfolders; new ones are appended after the existing, more
                // recent entries.
                FileInfo[] files = folder.GetFiles("*.ct?3", SearchOption.AllDirectories);
                foreach (FileInfo fileInfo in files)
                {
                    if (_knownProjects.Exists(item => item.FilePath.Equals(fileInfo.FullName, StringComparison.OrdinalIgnoreCase)) == false)
                    {
                        _knownProjects.Add(new KnownProject(fileInfo.FullName));
                        if (Environment.VerboseLogging) Gibraltar.Agent.Log.Verbose(string.Empty, "KnownProject", "{0}", fileInfo.FullName);
                    }
                }

                foreach (KnownProject knownProject in _knownProjects)
                {
                    // search for open project files
                    ProjectShell shell = Program.ProjectShells.Find(item => item.Project.ProjectInfo.FilePath.Equals(knownProject.FilePath, StringComparison.OrdinalIgnoreCase));
                    if (shell != null)
                    {
                        // learn color schema identifier from the open project file
                        knownProject.ColorSchemeIdentifier = shell.Project.ProjectSettings.ColorScheme.Identifier;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and whatever the list holds at this point is still
                // returned.
                Gibraltar.Agent.Log.Error(ex, string.Empty, ex.Message, null);
            }

            return _knownProjects.ToList();
        }

        public void RemoveKnownProject(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || _knownProjects == null)
                return;
            _knownProjects.RemoveAll(item => item.FilePath.Equals(filePath, StringComparison.OrdinalIgnoreCase));
        }

        #endregion

        #region Variables

        /// <summary>
        /// Null until it is read from XML, added to or requested.
        /// </summary>
        List<KnownProject> _knownProjects;
        // Scanning the drive is expensive so we do it only once
        bool _scanDrive = true;

        #endregion
    }
}
