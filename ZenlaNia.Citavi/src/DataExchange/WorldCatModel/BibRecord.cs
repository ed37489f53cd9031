using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ZenlaNia.Citavi.DataExchange.WorldCatModel
{
    /// <summary>
    /// Data contract for a full bibliographic record; every member is optional, and null members
    /// and a zero TotalEditions are left out because EmitDefaultValue is false.
    /// </summary>
    [DataContract(Name = "BibRecord")]
    public class BibRecord : IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BibRecord" /> class.
        /// </summary>
        /// <param name="identifier">identifier.</param>
        /// <param name="title">title.</param>
        /// <param name="contributor">contributor.</param>
        /// <param name="subjects">subjects.</param>
        /// <param name="classification">classification.</param>
        /// <param name="publishers">publishers.</param>
        /// <param name="date">date.</param>
        /// <param name="language">language.</param>
        /// <param name="edition">edition.</param>
        /// <param name="source">source.</param>
        /// <param name="note">note.</param>
        /// <param name="format">format.</param>
        /// <param name="musicInfo">musicInfo.</param>
        /// <param name="digitalAccessAndLocations">digitalAccessAndLocations.</param>
        /// <param name="description">description.</param>
        /// <param name="related">related.</param>
        /// <param name="work">work.</param>
        /// <param name="editionCluster">editionCluster.</param>
        /// <param name="totalEditions">totalEditions.</param>
        /// <param name="database">database.</param>
        /// <param name="localTitle">localTitle.</param>
        /// <param name="localContributor">localContributor.</param>
        /// <param name="localSubjects">localSubjects.</param>
        /// <param name="localNote">localNote.</param>
        /// <param name="localGenres">localGenres.</param>
        public BibRecord(Identifier identifier = default(Identifier), Title title = default(Title), Contributor contributor = default(Contributor), List<Subject> subjects = default(List<Subject>), Classification classification = default(Classification), List<Publisher> publishers = default(List<Publisher>), DateObject date = default(DateObject), Language language = default(Language), EditionInfo edition = default(EditionInfo), List<Source> source = default(List<Source>), Note note = default(Note), Format format = default(Format), MusicInfo musicInfo = default(MusicInfo), List<DigitalAccessAndLocation> digitalAccessAndLocations = default(List<DigitalAccessAndLocation>), Description description = default(Description), Related related = default(Related), Work work = default(Work), Edition editionCluster = default(Edition), int totalEditions = default(int), Database database = default(Database), Title localTitle = default(Title), Contributor localContributor = default(Contributor), List<Subject> localSubjects = default(List<Subject>), Note localNote = default(Note), List<string> localGenres = default(List<string>))
        {
            // Each argument is stored as given, with no null checks, so any member may stay null
            // and readers must check before use.
            this.Identifier = identifier;
            this.Title = title;
            this.Contributor = contributor;
            // Lists are kept by reference, not copied, so a caller who changes the list afterwards
            // also changes this record.
            this.Subjects = subjects;
            this.Classification = classification;
            this.Publishers = publishers;
            this.Date = date;
            this.Language = language;
            // Edition holds an EditionInfo, while EditionCluster further down holds an Edition;
            // the two hold different types and are easy to mix up.
            this.Edition = edition;
            this.Source = source;
            this.Note = note;
            this.Format = format;
            this.MusicInfo = musicInfo;
            this.DigitalAccessAndLocations = digitalAccessAndLocations;
            this.Description = description;
            this.Related = related;
            this.Work = work;
            this.EditionCluster = editionCluster;
            // A TotalEditions of zero is treated as a default value and is not written out, so a
            // reader cannot tell zero from missing.
            this.TotalEditions = totalEditions;
            this.Database = database;
            // The Local members mirror Title, Contributor, Subjects and Note with the same types
            // but are kept as separate values, so setting one does not change the other.
            this.LocalTitle = localTitle;
            this.LocalContributor = localContributor;
            this.LocalSubjects = localSubjects;
            this.LocalNote = localNote;
            // LocalGenres is the only list of plain strings here; the other list members hold
            // model objects.
            this.LocalGenres = localGenres;
        }

        /// <summary>
        /// Gets or Sets Identifier
        /// </summary>
        [DataMember(Name = "identifier", EmitDefaultValue = false)]
        public Identifier Identifier { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name = "title", EmitDefaultValue = false)]
        public Title Title { get; set; }

        /// <summary>
        /// Gets or Sets Contributor
        /// </summary>
        [DataMember(Name = "contributor", EmitDefaultValue = false)]
        public Contributor Contributor { get; set; }

        /// <summary>
        /// Gets or Sets Subjects
        /// </summary>
        [DataMember(Name = "subjects", EmitDefaultValue = false)]
        public List<Subject> Subjects { get; set; }

        /// <summary>
        /// Gets or Sets Classification
        /// </summary>
        [DataMember(Name = "classification", EmitDefaultValue = false)]
        public Classification Classification { get; set; }

        /// <summary>
        /// Gets or Sets Publishers
        /// </summary>
        [DataMember(Name = "publishers", EmitDefaultValue = false)]
        public List<Publisher> Publishers { get; set; }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public DateObject Date { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name = "language", EmitDefaultValue = false)]
        public Language Language { get; set; }

        /// <summary>
        /// Gets or Sets Edition
        /// </summary>
        [DataMember(Name = "edition", EmitDefaultValue = false)]
        public EditionInfo Edition { get; set; }

        /// <summary>
        /// Gets or Sets Source
        /// </summary>
        [DataMember(Name = "source", EmitDefaultValue = false)]
        public List<Source> Source { get; set; }

        /// <summary>
        /// Gets or Sets Note
        /// </summary>
        [DataMember(Name = "note", EmitDefaultValue = false)]
        public Note Note { get; set; }

        /// <summary>
        /// Gets or Sets Format
        /// </summary>
        [DataMember(Name = "format", EmitDefaultValue = false)]
        public Format Format { get; set; }

        /// <summary>
        /// Gets or Sets MusicInfo
        /// </summary>
        [DataMember(Name = "musicInfo", EmitDefaultValue = false)]
        public MusicInfo MusicInfo { get; set; }

        /// <summary>
        /// Gets or Sets DigitalAccessAndLocations
        /// </summary>
        [DataMember(Name = "digitalAccessAndLocations", EmitDefaultValue = false)]
        public List<DigitalAccessAndLocation> DigitalAccessAndLocations { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public Description Description { get; set; }

        /// <summary>
        /// Gets or Sets Related
        /// </summary>
        [DataMember(Name = "related", EmitDefaultValue = false)]
        public Related Related { get; set; }

        /// <summary>
        /// Gets or Sets Work
        /// </summary>
        [DataMember(Name = "work", EmitDefaultValue = false)]
        public Work Work { get; set; }

        /// <summary>
        /// Gets or Sets EditionCluster
        /// </summary>
        [DataMember(Name = "editionCluster", EmitDefaultValue = false)]
        public Edition EditionCluster { get; set; }

        /// <summary>
        /// Gets or Sets TotalEditions
        /// </summary>
        [DataMember(Name = "totalEditions", EmitDefaultValue = false)]
        public int TotalEditions { get; set; }

        /// <summary>
        /// Gets or Sets Database
        /// </summary>
        [DataMember(Name = "database", EmitDefaultValue = false)]
        public Database Database { get; set; }

        /// <summary>
        /// Gets or Sets LocalTitle
        /// </summary>
        [DataMember(Name = "localTitle", EmitDefaultValue = false)]
        public Title LocalTitle { get; set; }

        /// <summary>
        /// Gets or Sets LocalContributor
        /// </summary>
        [DataMember(Name = "localContributor", EmitDefaultValue = false)]
        public Contributor LocalContributor { get; set; }

        /// <summary>
        /// Gets or Sets LocalSubjects
        /// </summary>
        [DataMember(Name = "localSubjects", EmitDefaultValue = false)]
        public List<Subject> LocalSubjects { get; set; }

        /// <summary>
        /// Gets or Sets LocalNote
        /// </summary>
        [DataMember(Name = "localNote", EmitDefaultValue = false)]
        public Note LocalNote { get; set; }

        /// <summary>
        /// Gets or Sets LocalGenres
        /// </summary>
        [DataMember(Name = "localGenres", EmitDefaultValue = false)]
        public List<string> LocalGenres { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>string presentation of the object</returns>
        public override string ToString()
        {
            // The text form lists every member in the order they are declared, one per line, as
            // "Name: value".
            StringBuilder sb = new StringBuilder();
            sb.Append("class BibRecord {\n");
            sb.Append("  Identifier: ").Append(Identifier).Append("\n");
            sb.Append("  Title: ").Append(Title).Append("\n");
            sb.Append("  Contributor: ").Append(Contributor).Append("\n");
            // List members print their type name, not their items, because List does not override
            // ToString; nested objects print through their own ToString.
            sb.Append("  Subjects: ").Append(Subjects).Append("\n");
            sb.Append("  Classification: ").Append(Classification).Append("\n");
            sb.Append("  Publishers: ").Append(Publishers).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  Language: ").Append(Language).Append("\n");
            sb.Append("  Edition: ").Append(Edition).Append("\n");
            sb.Append("  Source: ").Append(Source).Append("\n");
            sb.Append("  Note: ").Append(Note).Append("\n");
            sb.Append("  Format: ").Append(Format).Append("\n");
            sb.Append("  MusicInfo: ").Append(MusicInfo).Append("\n");
            sb.Append("  DigitalAccessAndLocations: ").Append(DigitalAccessAndLocations).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  Related: ").Append(Related).Append("\n");
            sb.Append("  Work: ").Append(Work).Append("\n");
            sb.Append("  EditionCluster: ").Append(EditionCluster).Append("\n");
            // TotalEditions is printed even when it is zero, unlike the serialized form, which
            // leaves a zero out.
            sb.Append("  TotalEditions: ").Append(TotalEditions).Append("\n");
            sb.Append("  Database: ").Append(Database).Append("\n");
            sb.Append("  LocalTitle: ").Append(LocalTitle).Append("\n");
            sb.Append("  LocalContributor: ").Append(LocalContributor).Append("\n");
            sb.Append("  LocalSubjects: ").Append(LocalSubjects).Append("\n");
            sb.Append("  LocalNote: ").Append(LocalNote).Append("\n");
            sb.Append("  LocalGenres: ").Append(LocalGenres).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Serialization walks the whole object graph, so a nested member that throws while
            // being serialized makes the whole call fail.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so a record with every member null still passes validation.
            yield break;
        }
    }
}
