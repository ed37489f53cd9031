/*
 * Keeps general user-interface preferences as properties that read and write through the base
 * class's GetValue and SetValue storage. Several setters call Program.OnSettingsChanged only when
 * SetValue returns true. HighContrastMode also copies its value to KnownColors.IsProjectorMode.
 * LoadXml reads an XML settings block element by element and assigns each value through its
 * property, so clamping, cleaning and change notification also run during loading.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
    public class GeneralUISettings : CitaviSettingsBase
    {
        #region Constructors

        public GeneralUISettings(CitaviSettingsProvider provider) : base(provider) { }

        #endregion

        #region Properties

        [DataMember]
        public bool HighContrastMode
        {
            get => GetValue<bool>();
            set
            {
                // Returning when SetValue reports false leaves KnownColors.IsProjectorMode
                // untouched; it follows only a stored value that differs from the current one.
                if (SetValue(value) is false) return;

                KnownColors.IsProjectorMode = value;
            }
        }

        /// <summary>
        /// Milliseconds
        /// </summary>
        public int KeyboardSearchTimerInterval => 300;

        /// <summary>
        /// The manuscripts last formatted, one file or a set of files per entry.
        /// </summary>
        [DataMember]
        public MruFileCollection FormatPublicationMruFiles { get => GetValueOrCreateInstance<MruFileCollection>(); set => SetValue(value); }

        /// <summary>
        /// Gets or sets the focused knowledge item field.
        /// </summary>
        /// <value>
        /// The focused knowledge item field.
        /// </value>
        [DataMember, DefaultValue(KnowledgeItemPropertyId.CoreStatement)]
        public KnowledgeItemPropertyId KnowledgeItemInitiallyFocusedField
        {
            get => GetValue<KnowledgeItemPropertyId>();
            set => SetValue(value);
        }

        [DataMember]
        public string LastProjectPath
        {
            get => GetValue<string>();
            set
            {
                // The path is passed through Clean before SetValue, so the change check compares
                // and stores the cleaned string rather than the raw input.
                value = value.Clean();

                if (SetValue(value) is false) return;

                Program.OnSettingsChanged(this);
            }
        }

        [DataMember, DefaultValue(SearchFormWorkspace.Quick)]
        public SearchFormWorkspace LastSearchFormWorkspace
        {
            get => GetValue<SearchFormWorkspace>();
            set => SetValue(value);
        }

        [DataMember, DefaultValue(5)]
        internal int ModificationInfoCount
        {
            get => GetValue<int>();

            set
            {
                // The count is clamped to the range 1 to 1000 before storing. For example, 0
                // becomes 1, 5000 becomes 1000, and 5 stays 5. The notification fires only if the
                // clamped value differs from the stored one.
                if (SetValue(Math.Max(1, Math.Min(value, 1000))) is false) return;

                Program.OnSettingsChanged(this);
            }
        }

        [DataMember, DefaultValue(ModificationInfoMeasurementUnit.Day)]
        public ModificationInfoMeasurementUnit ModificationInfoMeasurementUnit
        {
            get => GetValue<ModificationInfoMeasurementUnit>();

            set
            {
                if (SetValue(value) is false) return;

                Program.OnSettingsChanged(this);
            }
        }

        /// <summary>
        /// Whether new team project accounts are sent their login by e-mail.
        /// </summary>
        [DataMember]
        public bool NotifyAccounts { get => GetValue<bool>(); set => SetValue(value); }

        [DataMember]
        public bool OpenLastProjectDirectly
        {
            get => GetValue<bool>();

            set
            {
                if (SetValue(value) is false) return;

                Program.OnSettingsChanged(this);
            }
        }

        /// <summary>
        /// Whether the project leader's login of a new team project is remembered.
        /// </summary>
        [DataMember]
        public bool SaveLoginPassword { get => GetValue<bool>(); set => SetValue(value); }

        [DataMember]
        public bool ShowFontNamesInFont
        {
            get => GetValue<bool>();
            set
            {
                if (SetValue(value) is false) return;

                Program.OnSettingsChanged(this);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Hidden from editor browsing; meant to be called with a reader positioned before the
        /// setting elements and with the version of the file being read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal void LoadXml(XmlReader r, Version version)
        {
            // Each element whose name matches no case is left unassigned, so unknown or retired
            // settings do not stop the load.
            while (r.ReadToElement())
            {
                switch (r.Name)
                {
                    case nameof(HighContrastMode):
                        // Assigning through the property runs its setter, so loading high contrast
                        // also updates KnownColors.
                        HighContrastMode = r.ReadElementContentAsBoolean();
                        break;
                    case nameof(LastProjectPath):
                        // The last project path is taken only from files newer than version 3.8. A
                        // 3.8 file skips it, while a 3.9 file loads it.
                        if (version > new Version(3, 8))
                        {
                            LastProjectPath = r.ReadString();
                        }
                        break;
                    case nameof(LastSearchFormWorkspace):
                        LastSearchFormWorkspace = r.ReadEnum<SearchFormWorkspace>();
                        break;
                    case nameof(ModificationInfoCount):
                        // An out-of-range stored count is clamped by the setter. For example, 0 in
                        // the file loads as 1.
                        ModificationInfoCount = r.ReadElementContentAsInt();
                        break;
                    case nameof(ModificationInfoMeasurementUnit):
                        ModificationInfoMeasurementUnit = r.ReadEnum<ModificationInfoMeasurementUnit>();
                        break;
                    case nameof(OpenLastProjectDirectly):
                        OpenLastProjectDirectly = r.ReadElementContentAsBoolean();
                        break;
                    case nameof(ShowFontNamesInFont):
                        ShowFontNamesInFont = r.ReadElementContentAsBoolean();
                        break;
                }
            }
        }

        #endregion
    }
}
