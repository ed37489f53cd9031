using Microsoft.CodeAnalysis;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class CustomTemplateCondition : TemplateCondition, INotifyPropertyChanged, IUpdatableCitationStyleElement
    {
        #region Constructors

        /// <summary>
        /// Creates a new Instance of <see cref="CustomTemplateCondition"/>.
        /// </summary>
        /// <param name="citationStyle">The <see cref="CitationStyle"/> on which the <see cref="CustomTemplateCondition"/> depends.</param>
        /// <param name="customCondition">The customCondition that should be copied.</param>
        public CustomTemplateCondition(CitationStyle citationStyle, CustomTemplateCondition customCondition = null)
            : base()
        {
            if (citationStyle == null)
                throw new ArgumentNullException(nameof(citationStyle));

            _citationStyle = citationStyle;
            Id = Guid.NewGuid().ToString();

            if (customCondition != null)
            {
                _name = customCondition.Name;
                _notes = customCondition.Notes;
                _macroCode = customCondition.MacroCode;
            }
        }

        /// <summary>
        /// Creates a new Instance of <see cref="CustomTemplateCondition"/> from an <see cref="XmlReader" />.
        /// </summary>
        /// <param name="citationStyle">The <see cref="CitationStyle"/> on which the <see cref="CustomTemplateCondition"/> depends.</param>
        /// <param name="r">The r.</param>
        /// <param name="id">The <see cref="Guid"/> of the deserialized <see cref="TemplateCondition"/>.</param>
        /// <param name="version">The version that has been used to create this <see cref="TemplateCondition"/>. <see langword="null" /> for previous versions.</param>
        public CustomTemplateCondition(CitationStyle citationStyle, XmlReader r, Guid id, Version version)
        {
            _citationStyle = citationStyle;
            Id = id.ToString();
            Version = version;

            bool skipRead = false;
            while (skipRead || r.Read())
            {
                skipRead = false;
                if (r.NodeType == XmlNodeType.Element)
                {
                    switch (r.Name)
                    {
                        case "Name":
                            _name = r.ReadElementContentAsString();
                            skipRead = true;
                            break;
                        case "Notes":
                            _notes = r.ReadElementContentAsString();
                            skipRead = true;
                            break;
                        case "Macro":
                            _macroCode = r.ReadElementContentAsString();
                            skipRead = true;
                            break;
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether assemvly creation was not successful, in which case the condition is unusable and won’t count as matched.
        /// </summary>
        /// <value><see langword="true" /> if assembly creation was not successful, <see langword="false" /> when ok and <see langword="null" /> if not yet tried.</value>
        public bool? AssemblyCreationFailed
        {
            get => _assemblyCreationFailed;
            private set
            {
                if (value == _assemblyCreationFailed)
                    return;

                if (value == true && string.IsNullOrWhiteSpace(_macroCode))
                    return;

                _assemblyCreationFailed = value;
                OnPropertyChanged(nameof(AssemblyCreationFailed));
            }
        }

        /// <summary>
        /// Assigns the custom condition a new ID.
        /// The ID is used by templates to identify, which condition they use. When the ID changes, the template conditions which use the condition do not use it anymore.
        /// </summary>
        public void AssignNewIdAndRemoveVersion()
        {
            _id = Guid.NewGuid().ToString();
            Version = null;
            this.CitationStyle.SetDirty(true);
        }

        /// <summary>
        /// Gets the <see cref="CitationStyle"/> on which this <see cref="CustomTemplateCondition"/> depends.
        /// </summary>
        /// <value>
        /// The <see cref="CitationStyle"/> on which this <see cref="CustomTemplateCondition"/> depends
        /// </value>
        public CitationStyle CitationStyle => _citationStyle;

        /// <summary>
        /// Indicates whether the macro used for the custom tempate condition could not be compiled.
        /// </summary>
        /// <value><see langword="true" /> if compilation failed, <see langword="false" /> when ok and <see langword="null" /> if not yet tried.</value>
        public bool? CompilationFailed
        {
            get => _compilationFailed;
            private set
            {
                if (value == _compilationFailed)
                    return;

                if (value == true && string.IsNullOrWhiteSpace(_macroCode))
                    return;

                _compilationFailed = value;
                OnPropertyChanged(nameof(CompilationFailed));
            }
        }

        /// <summary>
        /// A note which describes what the custom condition checks.
        /// This note is shown in the list of available conditions in the style editor.
        /// </summary>
        /// <value>
        /// The note.
        /// </value>
        public override string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                value = StringUtility.Clean(value, false);

                if (value != Notes)
                {
                    _notes = value;
                    this.CitationStyle.SetDirty(true);
                }
            }
        }

        /// <inheritdoc />
        public override bool HasUserDefinedName => !string.IsNullOrWhiteSpace(_name);

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public string Id
        {
            get => _id;
            private set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Indicates whether the macro (<see cref="MacroCode"/>) is compiled and will be used in the correct situations.
        /// This is <see langword="true" /> only if the custom template condition code in the <see cref="MacroCode"/> is compiled and will actually work..
        /// </summary>
        /// <value>
        ///   <see langword="true" /> if this instance is compiled; otherwise, <see langword="false" />.
        /// </value>
        public bool IsCompiled
        {
            get => _isCompiled;
            private set
            {
                if (value == _isCompiled)
                    return;

                if (value == true && string.IsNullOrWhiteSpace(_macroCode))
                    return;

                _isCompiled = value;
                OnPropertyChanged(nameof(IsCompiled));
            }
        }

        /// <summary>
        /// Gets or sets the macro code.
        /// </summary>
        /// <value>
        /// The macro code.
        /// </value>
        public string MacroCode
        {
            get
            {
                if (string.IsNullOrEmpty(_macroCode))
                    return CodeResources.MacroEditor_CodeTemplate_CustomTemplateCondition;

                return _macroCode;
            }
            set
            {
                if (string.Equals(value, _macroCode, StringComparison.Ordinal))
                    return;

                if (string.IsNullOrEmpty(value))
                    _macroCode = CodeResources.MacroEditor_CodeTemplate_CustomTemplateCondition;
                else
                    _macroCode = value;

                //Set caches to null to indicate a potentially change.
                _compilationFailed = null;
                _assemblyCreationFailed = null;
                _templateConditionMacro = null;
                _macroCodeNormalized = null;
                _runtimeErrorOccurred = false;

                //CitationStyle may still be null, if the property has been changed during deserialization.
                if (this.CitationStyle == null)
                    return;

                this.CitationStyle.SetDirty(true);
            }
        }

        internal string MacroCodeNormalized
        {
            get
            {
                if (!string.IsNullOrEmpty(_macroCode)
                    && string.IsNullOrEmpty(_macroCodeNormalized))
                {
                    _macroCodeNormalized = _whitespaceRegex.Replace(_macroCode, string.Empty);
                }

                return _macroCodeNormalized;
            }
        }

        static Regex _whitespaceRegex = new Regex(@"\s+");

        /// <inheritdoc />
        public override string Name
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_name))
                    return _name;

                if (_index == 0)
                {
                    foreach (var customTemplateCondition in this.CitationStyle.CustomTemplateConditions)
                    {
                        if (!customTemplateCondition.HasUserDefinedName)
                            _index++;

                        if (customTemplateCondition == this)
                            break;
                    }
                }

                return $"{StyleEditor.UnnamedCustomTemplateCondition} {_index}";
            }
            set
            {
                value = StringUtility.Clean(value, IllegalCharacters.All);

                if (!string.IsNullOrWhiteSpace(value) && string.Equals(value, _name))
                    return;

                if (!string.IsNullOrWhiteSpace(value) && !string.Equals(value, _name))
                {
                    _name = value;
                    this.CitationStyle.SetDirty(true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(_name))
                {
                    _name = string.Empty;
                    this.CitationStyle.SetDirty(true);
                }
            }
        }

        /// <summary>
        /// Indicates whether a runtime error occurred when calling <see cref="IsMet(Template, Citation)"/>, in which case the template condition is considered invalid and won’t count as met.
        /// </summary>
        /// <value><see langword="true" /> if a runtime error occurred, <see langword="false" /> if none occurred.</value>
        public bool RuntimeErrorOccurred => _runtimeErrorOccurred;

        /// <inheritdoc />
        public override TemplateConditionScope Scope => TemplateConditionScope.Other;

        /// <inheritdoc />
        public sealed override TemplateConditionType TemplateConditionType => TemplateConditionType.Custom;


        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        /// <remarks>
        /// This property will be removed, when the user removes an element of this CitationStyle. After that, the style cannot be marked as CoreStyle anymore.
        /// </remarks>
        public Version Version { get; set; }

        #endregion

        #region Methods

        internal void Compile()
        {
            if (AssemblyCreationFailed == true)
                return;

            if (this.CitationStyle == null)
                return;

            if (string.IsNullOrEmpty(_macroCode))
            {
                AssemblyCreationFailed = null;
                CompilationFailed = null;
                IsCompiled = false;
                return;
            }

            // Dashes aren’t allowed in class names.
            string idCleaned = Id.Replace("-", "");
            string code = PrepareMacroCodeForCompilation(_macroCode, idCleaned);
            string className = $"ZenlaNia.Citavi.Citations.CustomTemplateCondition{idCleaned}";
            CSharpCompilerResult result = CSharpCompiler.Compile(code);
            if (result.Success)
            {
                object createdInstance = result.CompiledAssembly.CreateInstance(className);
                _templateConditionMacro = createdInstance as ITemplateConditionMacro;
                if (_templateConditionMacro == null)
                {
                    AssemblyCreationFailed = true;
                    CompilationFailed = false;
                    IsCompiled = false;
                    Telemetry.TrackTrace(new GarretraTraceTelemetry
                    {
                        Message = "CustomTemplateCondition Macro Error",
                        SeverityLevel = SeverityLevel.Error,
                        Properties =
                        {
                            { "Description", "CreateInstance of Assembly for CustomTemplateCondition macro has failed despite no compilation errors." },
                            { "MacroName", String.IsNullOrEmpty(Name) ? "unnamed custom template condition macro" : Name },
                            { "MacroId", String.IsNullOrEmpty(Id) ? "unknown Id" : Id },
                            { "CitationStyle", this.CitationStyle.Name },
                            { "MacroCode", String.IsNullOrEmpty(_macroCode) ? "no code" : _macroCode },
                        },
                    });
                }
                else
                {
                    AssemblyCreationFailed = false;
                    CompilationFailed = false;
                    IsCompiled = true;
                }
            }
            else
            {
                AssemblyCreationFailed = true;
                CompilationFailed = true;
                IsCompiled = false;

                foreach (Diagnostic error in result.Errors)
                    Telemetry.TrackTrace("CustomTemplateCondition Macro Error", SeverityLevel.Error, ("MacroId", Id), ("Description", error.ToString()));
            }
        }

        /// <inheritdoc />
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
        }

        /// <inheritdoc />
        public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(Name))
                return Name;

            if (!string.IsNullOrEmpty(Id))
                return Id;

            return "Neither Name nor Key property have been set for this CustomTemplateCondition.";
        }

        internal override bool IsMet(Citation citation)
        {
            ConditionalTemplate ct = null;
            return IsMet(ct, citation);
        }

        /// <inheritdoc />
        public override bool IsMet(Template template, Citation citation)
        {
            if (string.IsNullOrEmpty(_macroCode))
                return false;

            if (_templateConditionMacro == null && !_assemblyCreationFailed.HasValue)
                Compile();

            if (_templateConditionMacro == null)
                return false;

            if (_runtimeErrorOccurred)
                return false;

            ConditionalTemplate ct = template as ConditionalTemplate;
            if (ct == null)
                return false;

            try
            {
                return _templateConditionMacro.IsTemplateForReference(ct, citation);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(new GarretraExceptionTelemetry
                {
                    Exception = ex,
                    SeverityLevel = SeverityLevel.Error,
                    Properties =
                    {
                        { "Description", "Runtime error occurred in 'IsMet' of CustomTemplateCondition macro has failed." },
                        { "Macroname", Name },
                        { "MacroId", Id },
                        { "CitationStyle", this.CitationStyle?.Name },
                    },
                });
                _runtimeErrorOccurred = true;
                return false;
            }
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
        {
            return true;
        }

        /// <inheritdoc />
        public override bool IsRelevantFor(RuleSetType ruleSetType)
        {
            return true;
        }

        [OnDeserialized] private void OnDeserialized(StreamingContext context)
        {
            _templateConditionMacro = null;
            _compilationFailed = null;
            _assemblyCreationFailed = null;
            _runtimeErrorOccurred = false;
        }

        private static string PrepareMacroCodeForCompilation(string code, string idCleaned)
        {
            var replaceBy = $"public class CustomTemplateCondition{idCleaned} : ITemplateConditionMacro";
            code = _customTemplateConditionRegex.Replace(code, replaceBy);
            return code;
        }

        /// <summary>
        /// Serializes this instance of <see cref="CustomTemplateCondition"/>.
        /// </summary>
        /// <param name="w">The w.</param>
        public void Save(XmlWriterSafe w)
        {
            w.WriteStartElement("CustomTemplateCondition");
            w.WriteAttributeString("id", Id);

            if (Version != null)
                w.WriteAttributeString("version", Version.ToString());

            string name = (HasUserDefinedName)
                ? Name
                : string.Empty;

            w.WriteElementString("Name", name);

            w.WriteStartElement("Notes");

            if (!string.IsNullOrEmpty(Notes))
                w.WriteCData(Notes);

            w.WriteEndElement();

            w.WriteStartElement("Macro");
            w.WriteCData(_macroCode);
            w.WriteEndElement();

            w.WriteEndElement();
        }

        internal void SetCitationStyle(CitationStyle value)
        {
            _citationStyle = value;
        }

        #endregion

        #region Eventhandlers

        /// <inheritdoc />
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Fields

        static Regex _customTemplateConditionRegex = new Regex(@"(public\s*class\s*CustomTemplateCondition)(\s*:\s*ITemplateConditionMacro)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        [NonSerialized] private ITemplateConditionMacro _templateConditionMacro = null;
        private bool? _assemblyCreationFailed;
        private CitationStyle _citationStyle;
        private bool? _compilationFailed;
        private string _notes;
        private string _id;
        private bool _isCompiled;
        private string _macroCode;
        private string _macroCodeNormalized = string.Empty;
        private int _index = 0;
        private string _name = string.Empty;
        private bool _runtimeErrorOccurred = false;

        #endregion
    }
}
