using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
  /// <summary>
  /// This class gets instantiated with the default values when a new transformer gets created.
  /// When loading a transformer, it will be instantiated again with null values and its Read(XmlTextReader reader) method gets called.
  /// Notice: This class is returend by Citavi.DataExchange.Transformer.Entry.FieldEditing and no field has to be tagged as ProtoMember!
  /// </summary>
  public class ImportFieldEditing : System.MarshalByRefObject
  {
    /// <summary>
    /// An empty splitter is written out as ";".
    /// </summary>
    private string _keywordSplitter = string.Empty;
    private Dictionary<ImportFieldType, List<Substitution>> _substituions = new Dictionary<ImportFieldType, List<Substitution>>();
    private Dictionary<PersonRole, PersonTextParserSettings> _personTextParserSettingsList = new Dictionary<PersonRole, PersonTextParserSettings>();

    /// <summary>
    /// Gets or sets the keyword splitter.
    /// </summary>
    /// <value>The keyword splitter.</value>
    public string KeywordSplitter
    {
      get
      {
        return _keywordSplitter;
      }
      set
      {
        _keywordSplitter = value;
      }
    }

    /// <summary>
    /// Initializes a new instance of the ImportFieldEditing class.
    /// </summary>
    public ImportFieldEditing()
    {
    }

    /// <summary>
    /// Initializes a new instance of the ImportFieldEditing class.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="mapping">The mapping.</param>
    internal ImportFieldEditing(XmlReader reader, Mapping mapping)
    {
      // Read Substitutions
      while (XmlReaderUtility.ReadToElement(reader))
      {
        // Elements are matched by name, and unknown elements are ignored.
        switch (reader.Name)
        {
          case "Substitutions":
            using (var substitutionsReader = reader.ReadSubtree())
            {
              while (substitutionsReader.ReadToFollowing("Field"))
              {
                // Field types that are not enum members become None, and their substitutions are
                // skipped.
                substitutionsReader.MoveToAttribute("type");
                ImportFieldType type;
                // IsDefined is case-sensitive, so a type whose only difference from a member is
                // letter case is skipped.
                if (System.Enum.IsDefined(typeof(ImportFieldType), substitutionsReader.Value))
                {
                  type = System.StringUtility.ParseEnum<ImportFieldType>(substitutionsReader.Value);
                }
                else
                {
                  type = ImportFieldType.None;
                }

                if (type != ImportFieldType.None)
                {
                  substitutionsReader.MoveToElement();
                  using (var substitutionReader = substitutionsReader.ReadSubtree())
                  {
                    while (substitutionReader.ReadToFollowing("Substitution"))
                    {
                      var substitution = new Substitution(substitutionReader);

                      if (!_substituions.ContainsKey(type))
                        _substituions.Add(type, new List<Substitution>());
                      _substituions[type].Add(substitution);

                      // Each substitution is also registered on the mapping's field collection,
                      // and the same instance is kept both here and there.
                      mapping.FieldMappingCollection.AddSubstitution(type, substitution);
                    }
                  }
                }
              }
            }
            break;

          case "KeywordSplitter":
            _keywordSplitter = reader.ReadElementContentAsString();
            break;

          case "PersonTextParserSettings":
            using (var personTextParserSettingsReader = reader.ReadSubtree())
            {
              while (XmlReaderUtility.ReadToElement(personTextParserSettingsReader))
              {
                switch (personTextParserSettingsReader.Name)
                {
                  case "Author":
                  case "Collaborator":
                  case "Editor":
                  case "OtherPerson":
                  case "OthersInvolved":
                  case "Translator":
                    // The element name is parsed straight to PersonRole. "OtherPerson" is accepted
                    // here as well as the role name that Save writes, such as OthersInvolved.
                    var personRole = System.StringUtility.ParseEnum<PersonRole>(personTextParserSettingsReader.Name);
                    var personTextParserSettings = new PersonTextParserSettings();

                    personTextParserSettingsReader.MoveToAttribute("splitter");
                    personTextParserSettings.Splitter = personTextParserSettingsReader.Value;
                    personTextParserSettingsReader.MoveToAttribute("sequence");
                    // Parsed case-insensitively. An unknown value throws and stops the load.
                    personTextParserSettings.Sequence = (PersonNameSequence)System.Enum.Parse(typeof(PersonNameSequence), personTextParserSettingsReader.Value, true);

                    // Add throws on a duplicate role element.
                    _personTextParserSettingsList.Add(personRole, personTextParserSettings);

                    break;
                }
              }
            }
            break;
        }
      }
    }

    /// <summary>
    /// Adds a substitution for a specific fieldType.
    /// </summary>
    /// <param name="fieldType">Type of the field.</param>
    /// <param name="substition">The substition.</param>
    public void AddSubstitution(ImportFieldType fieldType, Substitution substition)
    {
      if (_substituions.ContainsKey(fieldType))
        _substituions[fieldType].Add(substition);
      else
        _substituions.Add(fieldType, new List<Substitution>() { substition });
    }

    /// <summary>
    /// Deletes all substitutions for a specific importFieldType.
    /// </summary>
    /// <param name="importFieldType">Type of the import field.</param>
    public void ClearSubstitution(ImportFieldType importFieldType)
    {
      if (_substituions.ContainsKey(importFieldType))
        _substituions.Remove(importFieldType);
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns></returns>
    internal ImportFieldEditing Clone()
    {
      var clone = new ImportFieldEditing();
      clone._keywordSplitter = _keywordSplitter;
      // Deep copy: substitutions and parser settings are cloned, so edits to the clone do not
      // affect the original.
      foreach (var item in _substituions.ToList())
      {
        var substitutions = new List<Substitution>();

        foreach (var substitution in item.Value)
        {
          substitutions.Add(substitution.Clone());
        }
        clone._substituions.Add(item.Key, substitutions);
      }
      foreach (var item in _personTextParserSettingsList.ToList())
      {
        clone._personTextParserSettingsList.Add(item.Key, item.Value.Clone());
      }

      return clone;
    }

    /// <summary>
    /// Gets the PersonTextParserSettings for a specific importFieldType.
    /// </summary>
    /// <param name="importFieldType">Type of the import field.</param>
    /// <returns></returns>
    public PersonTextParserSettings GetPersonTextParserSettings(ImportFieldType importFieldType)
    {
      switch (importFieldType)
      {
        case ImportFieldType.AuthorsFullName:
        case ImportFieldType.ParentReferenceAuthorsFullName:
          return GetPersonTextParserSettings(PersonRole.Author);
        case ImportFieldType.CollaboratorsFullName:
        case ImportFieldType.ParentReferenceCollaboratorsFullName:
          return GetPersonTextParserSettings(PersonRole.Collaborator);
        case ImportFieldType.EditorsFullName:
        case ImportFieldType.ParentReferenceEditorsFullName:
          return GetPersonTextParserSettings(PersonRole.Editor);
        case ImportFieldType.OthersInvolvedFullName:
        case ImportFieldType.ParentReferenceOthersInvolvedFullName:
          return GetPersonTextParserSettings(PersonRole.OthersInvolved);
        case ImportFieldType.TranslatorsFullName:
        case ImportFieldType.ParentReferenceTranslatorsFullName:
          return GetPersonTextParserSettings(PersonRole.Translator);
        default: return null;
      }
    }

    /// <summary>
    /// Gets the PersonTextParserSettings for a specific personRole.
    /// </summary>
    /// <param name="personRole">The personRole.</param>
    /// <returns></returns>
    public PersonTextParserSettings GetPersonTextParserSettings(PersonRole personRole)
    {
      if (_personTextParserSettingsList.ContainsKey(personRole))
        return _personTextParserSettingsList[personRole];
      else if (_personTextParserSettingsList.Keys.Count > 0)
        return _personTextParserSettingsList[_personTextParserSettingsList.Keys.ToList()[0]].Clone();
      else
      {
        var personTextParserSettings = new PersonTextParserSettings();
        _personTextParserSettingsList.Add(personRole, personTextParserSettings);
        return personTextParserSettings;
      }
    }

    /// <summary>
    /// Gets the substitutions.
    /// </summary>
    /// <param name="importFieldType">Type of the import field.</param>
    /// <returns></returns>
    public List<Substitution> GetSubstitutions(ImportFieldType importFieldType)
    {
      // Returns the stored list itself, or null if there is none; callers that change it change
      // this instance.
      if (_substituions.ContainsKey(importFieldType))
        return _substituions[importFieldType];
      return null;
    }

    /// <summary>
    /// Updates the field subsitutions.
    /// </summary>
    /// <param name="fields">The fields.</param>
    internal void UpdateFieldSubsitutions(List<ImportField> fields)
    {
      foreach (ImportField field in fields)
      {
        // Substitutions are only pushed to fields whose type has an entry.
        if (_substituions.ContainsKey(field.FieldType))
          field.AddSubstitutions(_substituions[field.FieldType]);
      }
    }

    /// <summary>
    /// Saves the specified writer.
    /// </summary>
    /// <param name="writer">The writer.</param>
    internal void Save(XmlWriterSafe writer)
    {
      writer.WriteStartElement("FieldEditing");

      // Write Substitutions
      writer.WriteStartElement("Substitutions");
      foreach (ImportFieldType fieldType in _substituions.Keys)
      {
        writer.WriteStartElement("Field");
        writer.WriteAttributeString("type", fieldType.ToString());
        foreach (Substitution substitution in _substituions[fieldType])
        {
          writer.WriteStartElement("Substitution");
          writer.WriteAttributeString("pattern", substitution.Pattern);
          writer.WriteAttributeString("replaceBy", substitution.ReplaceBy);
          writer.WriteEndElement();
        }
        writer.WriteEndElement();
      }
      writer.WriteEndElement();

      // Write KeywordSplitter
      writer.WriteElementString("KeywordSplitter", _keywordSplitter == string.Empty ? ";" : _keywordSplitter);

      // Write PersonTextParserSettings
      writer.WriteStartElement("PersonTextParserSettings");
      // If nothing is configured, the five default roles are saved before writing, so the written
      // file always lists person settings.
      if (!_personTextParserSettingsList.Any())
        SetDefaultPersonTextParserSettings();
      foreach (PersonRole personRole in _personTextParserSettingsList.Keys)
      {
        writer.WriteStartElement(personRole.ToString());
        writer.WriteAttributeString("splitter", _personTextParserSettingsList[personRole].Splitter);
        writer.WriteAttributeString("sequence", _personTextParserSettingsList[personRole].Sequence.ToString());
        writer.WriteEndElement();
      }
      writer.WriteEndElement();

      writer.WriteEndElement();
    }

    /// <summary>
    /// Sets the default person text parser settings.
    /// </summary>
    private void SetDefaultPersonTextParserSettings()
    {
      // Each role defaults to ";" as the splitter, with names ordered last name, first name.
      _personTextParserSettingsList.Add(PersonRole.Author, new PersonTextParserSettings(";", PersonNameSequence.LastnameFirstnameWithComma));
      _personTextParserSettingsList.Add(PersonRole.Collaborator, new PersonTextParserSettings(";", PersonNameSequence.LastnameFirstnameWithComma));
      _personTextParserSettingsList.Add(PersonRole.Editor, new PersonTextParserSettings(";", PersonNameSequence.LastnameFirstnameWithComma));
      _personTextParserSettingsList.Add(PersonRole.OthersInvolved, new PersonTextParserSettings(";", PersonNameSequence.LastnameFirstnameWithComma));
      _personTextParserSettingsList.Add(PersonRole.Translator, new PersonTextParserSettings(";", PersonNameSequence.LastnameFirstnameWithComma));
    }

    /// <summary>
    /// Sets the PersonTextParserSettings for a specific importFieldType.
    /// </summary>
    /// <param name="importFieldType">Type of the import field.</param>
    /// <param name="parserSettings">The parser settings.</param>
    public void SetPersonTextParserSettings(ImportFieldType importFieldType, PersonTextParserSettings parserSettings)
    {
      switch (importFieldType)
      {
        case ImportFieldType.AuthorsFullName:
        case ImportFieldType.ParentReferenceAuthorsFullName:
          SetPersonTextParserSettings(PersonRole.Author, parserSettings);
          break;
        case ImportFieldType.CollaboratorsFullName:
        case ImportFieldType.ParentReferenceCollaboratorsFullName:
          SetPersonTextParserSettings(PersonRole.Collaborator, parserSettings);
          break;
        case ImportFieldType.EditorsFullName:
        case ImportFieldType.ParentReferenceEditorsFullName:
          SetPersonTextParserSettings(PersonRole.Editor, parserSettings);
          break;
        case ImportFieldType.OthersInvolvedFullName:
        case ImportFieldType.ParentReferenceOthersInvolvedFullName:
          SetPersonTextParserSettings(PersonRole.OthersInvolved, parserSettings);
          break;
        case ImportFieldType.TranslatorsFullName:
        case ImportFieldType.ParentReferenceTranslatorsFullName:
          SetPersonTextParserSettings(PersonRole.Translator, parserSettings);
          break;
      }
    }

    /// <summary>
    /// Sets the PersonTextParserSettings for the specific personRole.
    /// </summary>
    /// <param name="personRole">The personRole.</param>
    /// <param name="parserSettings">The parser settings.</param>
    public void SetPersonTextParserSettings(PersonRole personRole, PersonTextParserSettings parserSettings)
    {
      // Replaces the whole settings object for the role with the one passed in, keeping that
      // reference.
      if (_personTextParserSettingsList.ContainsKey(personRole))
        _personTextParserSettingsList.Remove(personRole);

      _personTextParserSettingsList.Add(personRole, parserSettings);
    }

    /// <summary>
    /// Removes the substitution.
    /// </summary>
    /// <param name="fieldType">Type of the field.</param>
    /// <param name="substitution">The substitution.</param>
    internal void RemoveSubstitution(ImportFieldType fieldType, Substitution substitution)
    {
      if (_substituions.ContainsKey(fieldType))
      {
        _substituions[fieldType].Remove(substitution);
        // An emptied list removes its key, so Save writes no empty Field element.
        if (_substituions[fieldType].Count == 0)
          _substituions.Remove(fieldType);
      }
    }
  }
}
