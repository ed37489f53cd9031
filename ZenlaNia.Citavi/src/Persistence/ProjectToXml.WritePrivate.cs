/*
 * Writes the project's data as one XML element named "CitaviExchangeData", then fills it with one
 * section per table descriptor. The root gets version, name, connection and changeset attributes,
 * followed by optional project and user settings. The table list and the field set for each table
 * depend on Compatibility (Citavi6 or the C5 layout) and on Settings.SaveAsCloudDbXml. Entity
 * tables go through WriteEntities with typed field descriptors. Link tables go through
 * WriteMtoNTable with a function that maps an owner entity to its related items. The method only
 * reads the Collected...ToBeSaved sets and the AreCategoriesToBeSaved flag; it never fills them.
 */
using System.Threading.Tasks;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;

namespace ZenlaNia.Citavi.Persistence
{
	public partial class ProjectToXml
	{
		#region Write

		private void WritePrivate(XmlWriterSafe w, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
		{
			// The default is stored in the shared Settings property rather than a local, so the C5
			// writers that receive Settings later in this call see the same object.
			if (Settings == null)
				Settings = new WriteProjectDataToXmlSettings();

			// A writer in fragment conformance mode does not accept an XML declaration, so the
			// declaration is written only when the output is a whole document.
			if (w.Settings.ConformanceLevel != ConformanceLevel.Fragment)
				w.WriteStartDocument();

			w.WriteStartElement("CitaviExchangeData");


			// This is the version of the running application, not a version stored in the project.
			w.WriteAttributeString("Version", ZenlaNia.Environment.InformationalVersion.ToString());

			if (!string.IsNullOrEmpty(Settings.ProjectName))
				w.WriteAttributeString("Name", Settings.ProjectName);

			// The attribute name comes from nameof, so the XML attribute is literally
			// "ConnectionIdentifier"; renaming the property would change the exported format.
			if (this.Project.DesktopProjectConfiguration != null)
				w.WriteAttributeString(nameof(this.Project.DesktopProjectConfiguration.ConnectionIdentifier), this.Project.DesktopProjectConfiguration.ConnectionIdentifier);

			// Same nameof pattern as above: the attribute is named "Changeset" and holds the
			// changeset's string form.
			if (this.Project.PersistenceManager != null)
				w.WriteAttributeString(nameof(this.Project.PersistenceManager.Changeset), this.Project.PersistenceManager.Changeset.ToString());


			// All root attributes must be written before this point, because once a child element
			// such as the settings starts, the root element cannot take any more attributes.
			if (Settings.WriteProjectSettings)
			{
				Project.ProjectSettings.SaveXml(w);
				Project.ProjectUserSettings.SaveXml(w);
			}

			// One-based counter of tables handled so far, used only for the progress percentage.
			var entityProgress = 0;
			// Only Citavi6 gets the full table list; any other Compatibility value takes the C5
			// table list.
			var tableDescriptors = Compatibility == ProjectXmlExportCompatibility.Citavi6 ? TableDescriptor.GetTableDescriptors() : TableDescriptor.GetTableDescriptorsC5();
			// The count is taken once for the percentage. With an empty list the loop never runs,
			// so the division below cannot hit zero.
			var tableDescriptorsCount = tableDescriptors.Count();
			foreach (var tableDescriptor in tableDescriptors)
			{
				// Cancellation is checked once per table here; inside a table, only the called
				// writers can react to it.
				cancellationToken.ThrowIfCancellationRequested();
				entityProgress++;
				// The counter is incremented before reporting, so the last table reports exactly
				// 100. For example, with 30 tables the integer math gives 3 for the first, 50 for
				// the fifteenth and 100 for the thirtieth. The label is the resource string keyed
				// by the plural table name.
				progress.ReportSafe(ZenlaNia.Resources.Entities.ResourceManager.GetString(tableDescriptor.TableNamePlural), (entityProgress * 100) / tableDescriptorsCount);

				// A descriptor whose TableName matches no case below is skipped without output.
				switch (tableDescriptor.TableName)
				{
					case TableDescriptorId.Annotation:
						// In C5 mode annotations go through a dedicated writer that takes the
						// settings directly; otherwise they use the generic entity writer.
						if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							SaveAnnotationsC5(w, CollectedAnnotationsToBeSaved, Settings, cancellationToken, progress);
						else
						{
							IEnumerable<AnnotationTableFieldDescriptor> tableFieldDescriptors;
							// In cloud mode the field list comes from the table descriptor itself
							// and is cast to the typed descriptor. Cast throws if any element is
							// not of that type.
							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<AnnotationTableFieldDescriptor>();
							else
								tableFieldDescriptors = AnnotationTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedAnnotationsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
						}
						break;

					case TableDescriptorId.Category:
						// The category table depends only on this flag and writes
						// Project.AllCategories, not a collected subset.
						if (AreCategoriesToBeSaved)
						{
							IEnumerable<CategoryTableFieldDescriptor> tableFieldDescriptors;

							if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							{
								// In C5 mode a fixed C5 field set is used, and SaveAsCloudDbXml is
								// ignored for this table.
								tableFieldDescriptors = GetC5CategoryTableFieldDescriptors();
							} else
							{
								if (Settings.SaveAsCloudDbXml)
									tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<CategoryTableFieldDescriptor>();
								else
									tableFieldDescriptors = CategoryTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);
							}

							WriteEntities(w, tableDescriptor, Project.AllCategories, tableFieldDescriptors, cancellationToken, progress);
						}
						break;

					case TableDescriptorId.CategoryCategory:
						if (AreCategoriesToBeSaved)
						{
							// The parent/child links between categories have their own writer,
							// which also receives Compatibility.
							WriteCategoryHierarchy(w, tableDescriptor, Project.AllCategories, cancellationToken, Compatibility);
						}
						break;

					case TableDescriptorId.EntityLink:
						// Entity links follow the same pattern as annotations: a dedicated C5
						// writer, otherwise field descriptors chosen by SaveAsCloudDbXml.
						if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							SaveEntityLinksC5(w, CollectedEntityLinksToBeSaved, Settings, cancellationToken, progress);
						else
						{
							IEnumerable<EntityLinkTableFieldDescriptor> tableFieldDescriptors;
							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<EntityLinkTableFieldDescriptor>();
							else
								tableFieldDescriptors = EntityLinkTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedEntityLinksToBeSaved, tableFieldDescriptors, cancellationToken, progress);
						}
						break;

					// Groups have no C5 branch, so the same field choice applies in every
					// compatibility mode.
					case TableDescriptorId.Group:
						{
							IEnumerable<GroupTableFieldDescriptor> tableFieldDescriptors;

							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<GroupTableFieldDescriptor>();
							else
								tableFieldDescriptors = GroupTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedGroupsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					// Import groups also have no C5 branch.
					case TableDescriptorId.ImportGroup:
						{
							IEnumerable<ImportGroupTableFieldDescriptor> tableFieldDescriptors;

							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<ImportGroupTableFieldDescriptor>();
							else
								tableFieldDescriptors = ImportGroupTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedImportGroupsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					case TableDescriptorId.ImportGroupReference:
						// This link table is written only when both sides have collected entries.
						if (CollectedReferencesToBeSaved.Any() && CollectedImportGroupsToBeSaved.Any())
						{
							// The pairs are taken from the owner side: for each collected import
							// group, its _references list gives the linked references.
							WriteMtoNTable(w, tableDescriptor, CollectedImportGroupsToBeSaved, importGroup => importGroup._references, cancellationToken);
						}
						break;

					// Keywords use the same field choice in every compatibility mode.
					case TableDescriptorId.Keyword:
						{
							IEnumerable<KeywordTableFieldDescriptor> tableFieldDescriptors;

							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<KeywordTableFieldDescriptor>();
							else
								tableFieldDescriptors = KeywordTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedKeywordsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					// Knowledge items use a dedicated C5 writer, like annotations and entity
					// links.
					case TableDescriptorId.KnowledgeItem:
						if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							SaveKnowledgeItemsC5(w, CollectedKnowledgeItemsToBeSaved, Settings, cancellationToken, progress);
						else
						{
							IEnumerable<KnowledgeItemTableFieldDescriptor> tableFieldDescriptors;

							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<KnowledgeItemTableFieldDescriptor>();
							else
								tableFieldDescriptors = KnowledgeItemTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedKnowledgeItemsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
						}
						break;

					case TableDescriptorId.KnowledgeItemCategory:
						// Gated on the category flag instead of on a collected category set,
						// because categories are taken from Project.AllCategories.
						if (AreCategoriesToBeSaved && CollectedKnowledgeItemsToBeSaved.Any())
						{
							// This overload also passes a function that gives the knowledge item's
							// position in the category's KnowledgeItems list, so WriteMtoNTable
							// receives that position along with each pair.
							WriteMtoNTable(w, tableDescriptor, CollectedKnowledgeItemsToBeSaved, knowledgeItem => knowledgeItem._categories, (knowledgeItem, category) => category.KnowledgeItems.IndexOf(knowledgeItem), cancellationToken);
						}
						break;

					case TableDescriptorId.KnowledgeItemGroup:
						if (CollectedGroupsToBeSaved.Any() && CollectedKnowledgeItemsToBeSaved.Any())
						{
							WriteMtoNTable(w, tableDescriptor, CollectedKnowledgeItemsToBeSaved, knowledgeItem => knowledgeItem._groups, cancellationToken);
						}
						break;

					case TableDescriptorId.KnowledgeItemKeyword:
						if (CollectedKeywordsToBeSaved.Any() && CollectedKnowledgeItemsToBeSaved.Any())
						{
							// As with categories, each pair comes with the knowledge item's
							// position in the keyword's KnowledgeItems list.
							WriteMtoNTable(w, tableDescriptor, CollectedKnowledgeItemsToBeSaved, knowledgeItem => knowledgeItem._keywords, (knowledgeItem, keyword) => keyword.KnowledgeItems.IndexOf(knowledgeItem), cancellationToken);
						}
						break;

					case TableDescriptorId.Library:
						{
							IEnumerable<LibraryTableFieldDescriptor> tableFieldDescriptors;

							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<LibraryTableFieldDescriptor>();
							else
								tableFieldDescriptors = LibraryTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedLibrariesToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					case TableDescriptorId.Location:
						if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							SaveLocationsC5(w, CollectedLocationsToBeSaved, Settings, cancellationToken, progress);
						else
						{
							IEnumerable<LocationTableFieldDescriptor> tableFieldDescriptors;
							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<LocationTableFieldDescriptor>();
							else
								tableFieldDescriptors = LocationTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false);

							WriteEntities(w, tableDescriptor, CollectedLocationsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
						}
						break;

					case TableDescriptorId.Periodical:
						{
							IEnumerable<PeriodicalTableFieldDescriptor> tableFieldDescriptors;

							// Periodicals, persons, references and task items use a fixed C5 field
							// set in C5 mode, and SaveAsCloudDbXml applies only outside it.
							if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							{
								tableFieldDescriptors = GetC5PeriodicalTableFieldDescriptors();
							} else
							{
								if (Settings.SaveAsCloudDbXml)
									tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<PeriodicalTableFieldDescriptor>();
								else
									tableFieldDescriptors = PeriodicalTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);
							}

							WriteEntities(w, tableDescriptor, CollectedPeriodicalsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					case TableDescriptorId.Person:
						{
							IEnumerable<PersonTableFieldDescriptor> tableFieldDescriptors;

							if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							{
								tableFieldDescriptors = GetC5PersonTableFieldDescriptors();
							} else
							{
								if (Settings.SaveAsCloudDbXml)
									tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<PersonTableFieldDescriptor>();
								else
									tableFieldDescriptors = PersonTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);
							}

							WriteEntities(w, tableDescriptor, CollectedPersonsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					case TableDescriptorId.Publisher:
						{
							IEnumerable<PublisherTableFieldDescriptor> tableFieldDescriptors;

							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<PublisherTableFieldDescriptor>();
							else
								tableFieldDescriptors = PublisherTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedPublishersToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					case TableDescriptorId.Reference:
						{
							IEnumerable<ReferenceTableFieldDescriptor> tableFieldDescriptors;

							if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							{
								tableFieldDescriptors = GetC5ReferenceTableFieldDescriptors();
							} else
							{
								if (Settings.SaveAsCloudDbXml)
									tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<ReferenceTableFieldDescriptor>();
								else
									tableFieldDescriptors = ReferenceTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);
							}

							WriteEntities(w, tableDescriptor, CollectedReferencesToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					case TableDescriptorId.ReferenceAuthor:
						// Author, collaborator, editor, organization, others-involved and
						// publisher links have no emptiness check, so the collected references go
						// straight to WriteMtoNTable even when there are none.
						WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._authors, cancellationToken);
						break;

					case TableDescriptorId.ReferenceCategory:
						// Reference categories are gated only on the category flag, with no check
						// for collected references.
						if (AreCategoriesToBeSaved)
							WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._categories, cancellationToken);
						break;

					case TableDescriptorId.ReferenceCollaborator:
						WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._collaborators, cancellationToken);
						break;

					case TableDescriptorId.ReferenceGroup:
						if (CollectedReferencesToBeSaved.Any() && CollectedGroupsToBeSaved.Any())
						{
							WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._groups, cancellationToken);
						}
						break;

					case TableDescriptorId.ReferenceEditor: // ReferenceEditor
						WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._editors, cancellationToken);
						break;

					case TableDescriptorId.ReferenceKeyword:
						if (CollectedReferencesToBeSaved.Any() && CollectedKeywordsToBeSaved.Any())
						{
							WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._keywords, cancellationToken);
						}
						break;

					case TableDescriptorId.ReferenceOrganization: // ReferenceOrganization
						WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._organizations, cancellationToken);
						break;

					case TableDescriptorId.ReferenceOthersInvolved:
						WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._othersInvolved, cancellationToken);
						break;

					case TableDescriptorId.ReferencePublisher:
						WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._publishers, cancellationToken);
						break;

					case TableDescriptorId.ReferenceReference:
						if (CollectedReferencesToBeSaved.Any())
						{
							// Only references that have a parent take part. This sequence is
							// deferred, so it is evaluated again each time it is enumerated.
							var childReferences = CollectedReferencesToBeSaved.Where(r => r._parentReference != null);
							// The owners of this table are the distinct parents of the collected
							// children, so a parent appears here even if it is not in the
							// collected set itself.
							var parentReferences = childReferences.Select(r => r._parentReference).Distinct();

							// For each parent, the children are found by reference identity on
							// _parentReference. For example, if B and C both have parent P, then
							// parentReferences is {P} and the function returns B and C for P. Each
							// parent triggers a full scan of the collected references.
							WriteMtoNTable(w, tableDescriptor, parentReferences, reference => childReferences.Where(r => ReferenceEquals(r._parentReference, reference)), cancellationToken);
						}
						break;

					case TableDescriptorId.ReferenceTranslator:
						// Translator links are left out in C5 mode.
						if (Compatibility != ProjectXmlExportCompatibility.Citavi5)
							WriteMtoNTable(w, tableDescriptor, CollectedReferencesToBeSaved, reference => reference._translators, cancellationToken);
						break;

					case TableDescriptorId.SeriesTitle:
						{
							IEnumerable<SeriesTitleTableFieldDescriptor> tableFieldDescriptors;

							if (Settings.SaveAsCloudDbXml)
								tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<SeriesTitleTableFieldDescriptor>();
							else
								tableFieldDescriptors = SeriesTitleTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);

							WriteEntities(w, tableDescriptor, CollectedSeriesTitlesToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}

					case TableDescriptorId.SeriesTitleEditor:
						// Series title editors are written with no emptiness check, like the
						// reference person links.
						WriteMtoNTable(w, tableDescriptor, CollectedSeriesTitlesToBeSaved, seriesTitle => seriesTitle._editors, cancellationToken);
						break;

					case TableDescriptorId.TaskItem:
						{
							IEnumerable<TaskItemTableFieldDescriptor> tableFieldDescriptors;

							if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
							{
								// The task item C5 field set comes from
								// GetC5TableFieldDescriptors, the C5 helper without a
								// table-specific name.
								tableFieldDescriptors = GetC5TableFieldDescriptors();
							} else
							{
								if (Settings.SaveAsCloudDbXml)
									tableFieldDescriptors = tableDescriptor.GetCloudDbXmlTableFieldDescriptors(Settings.WriteCreationAndModificationInfo, false).Cast<TaskItemTableFieldDescriptor>();
								else
									tableFieldDescriptors = TaskItemTableFieldDescriptor.GetTableFieldDescriptors(Settings.WriteCreationAndModificationInfo);
							}

							WriteEntities(w, tableDescriptor, CollectedTaskItemsToBeSaved, tableFieldDescriptors, cancellationToken, progress);
							break;
						}
				}
			}

			// Closes the "CitaviExchangeData" root. Every table above must have been written
			// inside it.
			w.WriteEndElement();
			// Flushing pushes any buffered output to the underlying target before the final
			// progress report.
			w.Flush();
			// A final 100 is reported even when the table list was empty and the loop reported
			// nothing.
			progress.ReportSafe(100);
		}

		#endregion
	}
}
