/*
 * Sorts citations with a user-written C# macro that belongs to a rule set of a citation style. The
 * macro source is kept as text, rewritten so its class name carries this comparer's Id, compiled
 * on the first Compare, and instantiated through the ICustomCitationComparerMacro interface.
 * Status flags record whether compilation and instantiation worked; setting MacroCode or
 * deserializing resets them and drops the compiled instance, so the next Compare compiles again.
 * Any failure makes Compare return 0, treating the citations as equal. Name, Notes and Macro
 * round-trip through Save and the XmlReader constructor, and edits mark the owning style dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public class CustomMacroCitationComparer : IComparer<Citation>, INotifyPropertyChanged, IUpdatableCitationStyleElement
{
	#region Events

	[field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

	private void OnPropertyChanged(string propertyName)
	{
		var eventHandler = this.PropertyChanged;
		if (eventHandler != null)
		{
			eventHandler(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	#endregion Events

	#region Fields

	/// <summary>
	/// Matches the template's class declaration with any whitespace so the class can be renamed per
	/// comparer; a declaration written differently is left as it is.
	/// </summary>
	private static Regex _prepareMacroCodeForCompilation = new Regex(@"(public\s*class\s*CustomCitationComparer)(\s*:\s*ICustomCitationComparerMacro)");
	private static Regex _whitespaceRegex = new Regex(@"\s+");

	/// <summary>
	/// Not serialized; OnDeserialized clears it along with the status flags.
	/// </summary>
	[NonSerialized] private ICustomCitationComparerMacro _customCitationComparerMacro;
	/// <summary>
	/// Null means no attempt has been made yet. Compare compiles only while this has no value, so
	/// once it holds true or false, further compile attempts stop until MacroCode changes.
	/// </summary>
	private bool? _assemblyCreationFailed;
	private bool? _compilationFailed;
	private string _id;
	private bool _isCompiled;
	private string _macroCode;
	/// <summary>
	/// Cache for MacroCodeNormalized; an empty string means it has not been computed yet.
	/// </summary>
	private string _macroCodeNormalized = string.Empty;
	private string _name = string.Empty;
	private string _notes;
	private RuleSet _ruleSet;
	/// <summary>
	/// Once set, Compare returns 0 for every pair without calling the macro, until MacroCode is
	/// assigned or the object is deserialized.
	/// </summary>
	private bool _runtimeErrorOccurred;

	#endregion Fields

	#region Constructors

	/// <summary>
	/// Without a rule set, CitationStyle is null, so Compile returns before trying; Compare then
	/// attempts Compile on every call and returns 0.
	/// </summary>
	public CustomMacroCitationComparer() => _id = Guid.NewGuid().ToString();

	public CustomMacroCitationComparer(RuleSet ruleSet)
	{
		if (ruleSet == null)
		{
			throw new ArgumentNullException("RuleSet");
		}

		_ruleSet = ruleSet;
		_id      = Guid.NewGuid().ToString();
	}

	public CustomMacroCitationComparer(XmlReader r, Guid id, Version version)
	{
		Id      = id.ToString();
		Version = version;

		// ReadElementContentAsString moves the reader past the element it reads, so only other
		// nodes need an explicit Read. Unknown elements are entered rather than skipped, so their
		// child elements are examined too, and a nested Name, Notes or Macro element would also be
		// taken.
		r.Read();
		while (!r.EOF)
		{
			if (r.NodeType == XmlNodeType.Element)
			{
				switch (r.Name)
				{
					case "Name":
						_name = r.ReadElementContentAsString();
						break;

					case "Notes":
						_notes = r.ReadElementContentAsString();
						break;

					case "Macro":
						_macroCode = r.ReadElementContentAsString();
						break;

					default:
						r.Read();
						break;
				}
			}
			else
			{
				r.Read();
			}
		}
	}

	/// <summary>
	/// The XML constructor runs first, so the null check happens only after reading.
	/// </summary>
	public CustomMacroCitationComparer(RuleSet ruleSet, XmlReader r, Guid id, Version version) : this(r, id, version)
	{
		if (ruleSet == null)
		{
			throw new ArgumentNullException("RuleSet");
		}

		_ruleSet = ruleSet;
	}

	#endregion Constructors

	#region Properties

	public bool? AssemblyCreationFailed
	{
		get => _assemblyCreationFailed;
		private set
		{
			if (value == _assemblyCreationFailed)
			{
				return;
			}

			// A failure cannot be recorded while there is no macro code; the same rule guards
			// CompilationFailed and IsCompiled.
			if (value is true && string.IsNullOrWhiteSpace(_macroCode))
			{
				return;
			}

			_assemblyCreationFailed = value;
			OnPropertyChanged(nameof(AssemblyCreationFailed));
		}
	}

	public bool? CompilationFailed
	{
		get => _compilationFailed;
		private set
		{
			if (value == _compilationFailed)
			{
				return;
			}

			if (value is true && string.IsNullOrWhiteSpace(_macroCode))
			{
				return;
			}

			_compilationFailed = value;
			OnPropertyChanged(nameof(CompilationFailed));
		}
	}

	public CitationStyle CitationStyle
	{
		get
		{
			if (_ruleSet == null)
			{
				return null;
			}

			return this._ruleSet.CitationStyle;
		}
	}

	public bool HasUserDefinedName => !string.IsNullOrWhiteSpace(_name);

	public string Id
	{
		get => _id;
		private set => _id = value;
	}

	public bool IsCompiled
	{
		get => _isCompiled;
		private set
		{
			if (value == _isCompiled)
			{
				return;
			}

			if (value && string.IsNullOrWhiteSpace(_macroCode))
			{
				return;
			}

			_isCompiled = value;
			OnPropertyChanged(nameof(IsCompiled));
		}
	}

	/// <summary>
	/// The getter falls back to the code template when nothing is stored, and the setter stores the
	/// template for null or empty input. Any real change clears the normalized cache, the status
	/// flags, the compiled instance and the runtime-error flag, so the next Compare compiles the
	/// new code.
	/// </summary>
	public string MacroCode
	{
		get
		{
			if (string.IsNullOrEmpty(_macroCode))
			{
				return CodeResources.MacroEditor_CodeTemplate_CustomCitationComparer;
			}

			return _macroCode;
		}
		set
		{
			if (string.Equals(value, _macroCode, StringComparison.Ordinal))
			{
				return;
			}

			if (string.IsNullOrEmpty(value))
			{
				_macroCode = CodeResources.MacroEditor_CodeTemplate_CustomCitationComparer;
			}
			else
			{
				_macroCode = value;
			}

			_macroCodeNormalized     = string.Empty;
			_compilationFailed       = default(bool?);
			_assemblyCreationFailed  = default(bool?);
			_customCitationComparerMacro = null;
			_runtimeErrorOccurred    = false;
			CitationStyle?.SetDirty(true);
		}
	}

	/// <summary>
	/// Lazily strips all whitespace, for example turning a b c into abc, and keeps the result until
	/// the MacroCode setter clears it.
	/// </summary>
	internal string MacroCodeNormalized
	{
		get
		{
			if (!string.IsNullOrEmpty(_macroCode) && string.IsNullOrEmpty(_macroCodeNormalized))
			{
				_macroCodeNormalized = _whitespaceRegex.Replace(_macroCode, string.Empty);
			}

			return _macroCodeNormalized;
		}
	}

	/// <summary>
	/// When no user name is set, the getter returns the Id, which is why Save checks
	/// HasUserDefinedName before writing. The setter cleans the value first; a blank value clears a
	/// stored name, and the style is marked dirty only on an actual change.
	/// </summary>
	public string Name
	{
		get
		{
			if (!string.IsNullOrWhiteSpace(_name))
			{
				return _name;
			}

			return _id.ToString();
		}

		set
		{
			value = StringUtility.Clean(value, IllegalCharacters.LeadingOrTrailingWhiteSpace);

			if (!string.IsNullOrWhiteSpace(value) && string.Equals(value, _name))
			{
				return;
			}

			if (!string.IsNullOrWhiteSpace(value) && !string.Equals(value, _name))
			{
				_name = value;
				CitationStyle?.SetDirty(true);
			}
			else if (string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(_name))
			{
				_name = string.Empty;
				CitationStyle?.SetDirty(true);
			}
		}
	}

	public string Notes
	{
		get => _notes;
		set
		{
			value = StringUtility.Clean(value, false);

			if (value != Notes)
			{
				_notes = value;
				CitationStyle?.SetDirty(true);
			}
		}
	}

	public RuleSet RuleSet => _ruleSet;

	public bool RuntimeErrorOccurred => _runtimeErrorOccurred;

	public Version Version { get; set; }

	#endregion Properties

	#region Methods

	public void AssignNewIdAndRemoveVersion()
	{
		_id     = Guid.NewGuid().ToString();
		Version = null;
		CitationStyle.SetDirty(true);
	}

	/// <summary>
	/// Returns early when an earlier instantiation failed or there is no style. For an Id such as
	/// 1a2b-3c4d, the macro class is renamed CustomMacroCitationComparer1a2b3c4d and looked up in
	/// the ZenlaNia.Citavi.Comparers namespace, so the macro must declare that namespace for
	/// CreateInstance to find it.
	/// </summary>
	internal void Compile()
	{
		if (AssemblyCreationFailed is true)
		{
			return;
		}

		if (CitationStyle == null)
		{
			return;
		}

		if (string.IsNullOrEmpty(_macroCode))
		{
			AssemblyCreationFailed = default(bool?);
			CompilationFailed      = default(bool?);
			IsCompiled             = false;
			return;
		}

		var idCleaned        = Id.Replace("-", "");
		var code             = PrepareMacroCodeForCompilation(_macroCode, idCleaned);
		var className        = $"ZenlaNia.Citavi.Comparers.CustomMacroCitationComparer{idCleaned}";

		var compilerResults = CSharpCompiler.Compile(code);

		if (compilerResults.Success)
		{
			var macroInstance = compilerResults.CompiledAssembly.CreateInstance(className);

			_customCitationComparerMacro = macroInstance as ICustomCitationComparerMacro;

			if (_customCitationComparerMacro == null)
			{
				AssemblyCreationFailed = true;
				CompilationFailed      = false;
				IsCompiled             = false;
				var errorString = "CreateInstance of Assembly for CustomCitationComparer macro has failed despite no compilation errors.";
				var properties = new GarretraTraceTelemetry
				{
					Message = "CustomCitationComparer Macro Error",
					SeverityLevel = SeverityLevel.Error,

					Properties =
						{
							{ "Description", errorString},
							{ "MacroName", string.IsNullOrEmpty(Name)?"unnamed custom citation comparer macro":Name },
							{ "MacroId", string.IsNullOrEmpty(Id)?"unknown Id":Id },
							{ "CitationStyle", CitationStyle.Name },
							{ "MacroCode", string.IsNullOrEmpty(_macroCode)?"no code":_macroCode }
						}
				};
				Telemetry.TrackTrace(properties);
				return;
			}

			AssemblyCreationFailed = false;
			CompilationFailed      = false;
			IsCompiled             = true;
		}
		else
		{
			// A compile error also sets AssemblyCreationFailed, so later Compile calls return at
			// once and Compare no longer retries. Each compiler error is sent to telemetry
			// separately.
			AssemblyCreationFailed = true;
			CompilationFailed      = true;
			IsCompiled             = false;

			foreach (var err in compilerResults.Errors)
			{
				Telemetry.TrackTrace("CustomCitationComparer Macro Error", SeverityLevel.Error, ("MacroId", Id), ("Description", err.ToString()));
			}
		}
	}

	/// <summary>
	/// Null citations sort before non-null ones, and two nulls are equal; only non-null pairs reach
	/// the macro. The first exception thrown by the macro sets the runtime-error flag, so this call
	/// and every later call return 0.
	/// </summary>
	public int Compare(Citation x, Citation y)
	{
		// In case there is no macro code, we don't have to execute the rest.
		if (string.IsNullOrEmpty(_macroCode))
		{
			return 0;
		}

		if (_customCitationComparerMacro == null && !_assemblyCreationFailed.HasValue)
		{
			Compile();
		}

		if (_customCitationComparerMacro == null)
		{
			return 0;
		}

		if (_runtimeErrorOccurred)
		{
			return 0;
		}

		var result = 0;

		if (x == null && y == null)
		{
			result = 0;
		}
		else if (x == null)
		{
			result = -1;
		}
		else if (y == null)
		{
			result = 1;
		}
		else
		{
			try
			{
				result = _customCitationComparerMacro.Compare(x, y);
			}
			catch (Exception e)
			{
				var properties = new GarretraExceptionTelemetry
				{
					Exception = e,
					SeverityLevel = SeverityLevel.Error,

					Properties =
						{
							{ "Description", "Runtime error occurred in 'Compare(Citation x, Citation y)' of CustomCitationComparer macro" },
							{ "Macroname", Name },
							{ "MacroId", Id }
						}
				};
				properties.Properties.Add("CitationStyle", CitationStyle?.Name);


				_runtimeErrorOccurred = true;
				return 0;
			}
		}

		return result;
	}

	/// <summary>
	/// The macro instance is not serialized, so the flags are reset to let the next Compare
	/// recompile; IsCompiled keeps its deserialized value.
	/// </summary>
	[OnDeserialized]
	private void OnDeserialized(StreamingContext context)
	{
		_customCitationComparerMacro = null;
		_compilationFailed      = default(bool?);
		_assemblyCreationFailed = default(bool?);
		_runtimeErrorOccurred   = false;
	}

	private static string PrepareMacroCodeForCompilation(string code, string idCleaned)
	{
		code = _prepareMacroCodeForCompilation.Replace
			(code, $"public class CustomMacroCitationComparer{idCleaned} : ICustomCitationComparerMacro");
		return code;
	}

	/// <summary>
	/// Writes the element counterpart of the XmlReader constructor: id and an optional version as
	/// attributes, Name only when user-defined so the Id fallback is not stored, and Notes plus the
	/// raw macro field as CDATA. It writes the stored field, not the template that the MacroCode
	/// getter returns.
	/// </summary>
	public void Save(XmlWriterSafe w)
	{
		w.WriteStartElement("CustomReferenceComparer");
		w.WriteAttributeString("id", Id);

		if (Version != null)
		{
			w.WriteAttributeString("version", Version.ToString());
		}

		var name = HasUserDefinedName ? Name : string.Empty;
		w.WriteElementString("Name", name);

		w.WriteStartElement("Notes");
		if (!string.IsNullOrEmpty(Notes))
		{
			w.WriteCData(Notes);
		}

		w.WriteEndElement();

		w.WriteStartElement("Macro");
		w.WriteCData(_macroCode);
		w.WriteEndElement();

		w.WriteEndElement();
	}

	#endregion Methods
}
