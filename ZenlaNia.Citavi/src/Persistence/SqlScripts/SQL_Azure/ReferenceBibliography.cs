namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Azure
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    [SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "<Pending>")]
    public class ReferenceBibliography : ReferenceBibliographyBase
    {
        public ReferenceBibliography(CloudProjectSubsetParameters parameters)
        {
            this.Parameters = parameters;
        }
        
        public CloudProjectSubsetParameters Parameters
        {
            get;
            set;
        }
        
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("\n");
            
            #line 1 "ReferenceBibliography.tt"

#line default
#line hidden
            this.Write("\n\nset nocount on;\n\ndeclare @AllReferenceIDs CitaviFunctions.IDTable;\ndeclare @Reference table(");

#line 5 "ReferenceBibliography.tt"

    this.Write(this.Parameters.GetMainTableDefinitionSql(CloudProjectSubset.ReferenceBibliography));

#line default
#line hidden
            this.Write(");\r\ndeclare @ReferenceAuthor table(ReferenceID uniqueidentifier, PersonID uniqueidentifier, PersonIndex integer);\r\ndeclare @ReferenceCollaborator table(ReferenceID uniqueidentifier, PersonID uniqueidentifier, PersonIndex integer);\r\ndeclare @ReferenceEditor table(ReferenceID uniqueidentifier, PersonID uniqueidentifier, PersonIndex integer);\r\ndeclare @ReferenceOrganization table(ReferenceID uniqueidentifier, PersonID uniqueidentifier, PersonIndex integer);\r\ndeclare @ReferenceOthersInvolved table(ReferenceID uniqueidentifier, PersonID uniqueidentifier, PersonIndex integer);\r\ndeclare @ReferenceParentReference table(ParentID uniqueidentifier, ChildID uniqueidentifier);\r\ndeclare @ReferenceTranslator table(ReferenceID uniqueidentifier, PersonID uniqueidentifier, PersonIndex integer);\r\ndeclare @ReferencePublisher table(ReferenceID uniqueidentifier, PublisherID uniqueidentifier, PublisherIndex integer);\r\n\r\n");

#line 13 "ReferenceBibliography.tt"

    this.Write(this.Parameters.GetInsertIntoMainTableSql("@Reference"));

#line default
#line hidden
            this.Write("\n\n-- Find all Parent References\ninsert into @ReferenceParentReference\nselect rr.ParentReferenceID ParentID, rr.ChildReferenceID ChildID\nfrom [");

#line 16 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferenceReference (nolock) rr\r\ninner join @Reference r on rr.ChildReferenceID = r.ID;\r\n\r\nWITH ReferenceQuery as\r\n(\r\n\tselect distinct ReferenceIDs.ID\r\n\tfrom \r\n\t(\r\n\t\tselect ChildID ID from @ReferenceParentReference\r\n\t\tunion\r\n\t\tselect ParentID ID from @ReferenceParentReference\r\n\t\tunion\r\n\t\tselect ID ID from @Reference\r\n\t) ReferenceIDs\r\n)\r\n\r\ninsert into @AllReferenceIDs \r\nselect ID FROM ReferenceQuery;\r\n\r\ninsert into @ReferenceAuthor\r\nselect rp.ReferenceID, rp.PersonID, rp.[Index]\r\nfrom [");

#line 34 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferenceAuthor (nolock) rp\ninner join @AllReferenceIDs r on rp.ReferenceID = r.ID\nwhere rp.[Index] < 10;\n\ninsert into @ReferenceCollaborator\nselect rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");

#line 37 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferenceCollaborator (nolock) rp\ninner join @AllReferenceIDs r on rp.ReferenceID = r.ID\nwhere rp.[Index] < 10;\n\ninsert into @ReferenceEditor\nselect rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");

#line 40 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferenceEditor (nolock) rp\ninner join @AllReferenceIDs r on rp.ReferenceID = r.ID\nwhere rp.[Index] < 10;\n\ninsert into @ReferenceOrganization\nselect rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");

#line 43 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferenceOrganization (nolock) rp\ninner join @AllReferenceIDs r on rp.ReferenceID = r.ID\nwhere rp.[Index] < 10;\n\ninsert into @ReferenceOthersInvolved\nselect rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");

#line 46 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferenceOthersInvolved (nolock) rp\ninner join @AllReferenceIDs r on rp.ReferenceID = r.ID\nwhere rp.[Index] < 10;\n\ninsert into @ReferenceTranslator\nselect rp.ReferenceID, rp.PersonID, rp.[Index]\nfrom [");

#line 49 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferenceTranslator (nolock) rp\ninner join @AllReferenceIDs r on rp.ReferenceID = r.ID\nwhere rp.[Index] < 10;\n\ninsert into @ReferencePublisher\nselect rp.ReferenceID, rp.PublisherID, rp.[Index]\nfrom [");

#line 52 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].ReferencePublisher (nolock) rp\ninner join @AllReferenceIDs r on rp.ReferenceID = r.ID\nwhere rp.[Index] < 10;\n\n-- Periodicals\n");

#line 55 "ReferenceBibliography.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.PeriodicalFull));

#line default
#line hidden
            this.Write("\ninner join (select distinct p2.ID from [");

#line 56 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Periodical (nolock) p2\n\t\t\tinner join [");

#line 57 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Reference (nolock) r on p2.ID = r.PeriodicalID\n\t\t\tinner join @AllReferenceIDs q on q.ID = r.ID) pDist\non a.ID = pDist.ID;\n\n-- SeriesTitles\n");

#line 61 "ReferenceBibliography.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.SeriesTitleFull));

#line default
#line hidden
            this.Write("\ninner join (select distinct p2.ID from [");

#line 62 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].SeriesTitle (nolock) p2\n\t\t\tinner join [");

#line 63 "ReferenceBibliography.tt"
 this.Write(this.Parameters.Schema);

#line default
#line hidden
            this.Write("].Reference (nolock) r on p2.ID = r.SeriesTitleID\n\t\t\tinner join @AllReferenceIDs q on q.ID = r.ID) pDist\non a.ID = pDist.ID;\n\n\n-- Reference\n");

#line 66 "ReferenceBibliography.tt"
if (string.IsNullOrEmpty(this.Parameters.OrderBy)) { 
#line default
#line hidden
            this.Write("\n\n");

#line 68 "ReferenceBibliography.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceBibliography));

#line default
#line hidden
            this.Write("\ninner join @AllReferenceIDs q on a.ID = q.ID;\n\n");
            this.Write("\n");
#line 70 "ReferenceBibliography.tt"
} else {
#line default
#line hidden
            this.Write("\n\n");

#line 72 "ReferenceBibliography.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.ReferenceBibliography));

#line default
#line hidden
            this.Write("\ninner join @AllReferenceIDs q on a.ID = q.ID ");

#line 73 "ReferenceBibliography.tt"
 this.Write(this.Parameters.GetOrderBy(CloudProjectSubset.ReferenceBibliography));

#line default
#line hidden
            this.Write(";\n\n");
#line 75 "ReferenceBibliography.tt"
}
#line default
#line hidden
            this.Write("\r\n\r\n-- ParentReference > ChildReference relationship\r\nselect * from @ReferenceParentReference;\r\n\r\n-- Reference > Authors/Collaborators/Editors/Organizations/OthersInvolved relationship\r\nselect * from @ReferenceAuthor order by PersonIndex;\r\nselect * from @ReferenceCollaborator order by PersonIndex;\r\nselect * from @ReferenceEditor order by PersonIndex;\r\nselect * from @ReferenceOrganization order by PersonIndex;\r\nselect * from @ReferenceOthersInvolved order by PersonIndex;\r\nselect * from @ReferenceTranslator order by PersonIndex;\r\n\r\nselect * from @ReferencePublisher order by PublisherIndex;\r\n\r\nWITH PersonQuery as\r\n(\r\n\tselect distinct PersonIDs.ID\r\n\tfrom \r\n\t(\r\n\t\tselect PersonID ID from @ReferenceAuthor\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceCollaborator\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceEditor\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceOrganization\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceOthersInvolved\r\n\t\tunion\r\n\t\tselect PersonID ID from @ReferenceTranslator\r\n\t) PersonIDs\r\n)\r\n\r\n-- Persons\r\n");

#line 97 "ReferenceBibliography.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.PersonFull));

#line default
#line hidden
            this.Write("\ninner join PersonQuery q on a.ID = q.ID;\n\n-- Publishers\n");

#line 100 "ReferenceBibliography.tt"
 this.Write(this.Parameters.GetSelectStatementSql(CloudProjectSubset.PublisherFull));

#line default
#line hidden
            this.Write("\ninner join (select distinct rp.PublisherID from @ReferencePublisher rp) q on a.ID = q.PublisherID");
            return this.GenerationEnvironment.ToString();
        }
    }
}
