/*
 * Holds the switches that decide how strictly two copies of each kind of project entity are
 * compared. CheckDifferenceOptions bundles one options object per entity kind. Each per-kind class
 * carries a CheckCreationAndModificationInfo flag that starts false, and a few add flags that
 * start true or a LinkedResourceComparisonMode. The task item variant is read by
 * TaskItemTableFieldDescriptor.ValueEquals, where a null options object or a false flag makes the
 * created and modified fields count as equal. Nothing is validated here; each instance is a plain
 * mutable set of settings.
 */
namespace ZenlaNia.Citavi.Metadata
{
    /// <summary>
    /// Lets a caller pass one bundle that covers every entity kind. Every property starts null, and
    /// TaskItemTableFieldDescriptor.ValueEquals treats null task item options like a false
    /// CheckCreationAndModificationInfo.
    /// </summary>
    public class CheckDifferenceOptions
    {
        public CheckAnnotationDifferenceOptions CheckAnnotationDifferenceOptions { get; set; }
        public CheckCategoryDifferenceOptions CheckCategoryDifferenceOptions { get; set; }
        public CheckEntityLinkDifferenceOptions CheckEntityLinkDifferenceOptions { get; set; }
        public CheckGroupDifferenceOptions CheckGroupDifferenceOptions { get; set; }
        public CheckImportGroupDifferenceOptions CheckImportGroupsDifferenceOptions { get; set; }
        public CheckKeywordDifferenceOptions CheckKeywordDifferenceOptions { get; set; }
        public CheckKnowledgeItemDifferenceOptions CheckKnowledgeItemDifferenceOptions { get; set; }
        public CheckLibraryDifferenceOptions CheckLibraryDifferenceOptions { get; set; }
        public CheckLocationDifferenceOptions CheckLocationDifferenceOptions { get; set; }
        public CheckPeriodicalDifferenceOptions CheckPeriodicalDifferenceOptions { get; set; }
        public CheckPersonDifferenceOptions CheckPersonDifferenceOptions { get; set; }
        public CheckPublisherDifferenceOptions CheckPublisherDifferenceOptions { get; set; }
        public CheckReferenceDifferenceOptions CheckReferenceDifferenceOptions { get; set; }
        public CheckSeriesTitleDifferenceOptions CheckSeriesTitleDifferenceOptions { get; set; }
        public CheckTaskItemDifferenceOptions CheckTaskItemDifferenceOptions { get; set; }
    }

    public class CheckAnnotationDifferenceOptions
    {
        /// <summary>
        /// Starts false, so creation and modification info is not checked unless a caller turns it
        /// on.
        /// </summary>
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckCategoryDifferenceOptions
    {
        /// <summary>
        /// CheckStaticIds is the one flag in this class that starts true; creation and modification
        /// info starts false, as in the other classes.
        /// </summary>
        public bool CheckCreationAndModificationInfo { get; set; }
        public bool CheckStaticIds { get; set; } = true;
    }

    public class CheckEntityLinkDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckGroupDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckImportGroupDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckKeywordDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckKnowledgeItemDifferenceOptions
    {
        /// <summary>
        /// Starts false, like every CheckCreationAndModificationInfo backing field in this file.
        /// </summary>
        private bool _checkCreationAndModificationInfo;

        /// <summary>
        /// Defaults to true through the initializer on the backing field declared right after the
        /// property's closing brace.
        /// </summary>
        public bool AllowCleaningOfControlChars
        {
            get { return _allowCleaningOfControlChars; }
            set { _allowCleaningOfControlChars = value; }
        } private bool _allowCleaningOfControlChars = true;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }

        /// <summary>
        /// An auto-property without an initializer, so it starts at the enum's zero value.
        /// </summary>
        public LinkedResourceComparisonMode LinkedResourceComparisonMode { get; set; }
    }

    public class CheckLibraryDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }

        /// <summary>
        /// Starts true through the backing field initialized after the property, unlike the
        /// creation and modification flag above it.
        /// </summary>
        public bool CheckLocations
        {
            get { return _checkLocations; }
            set { _checkLocations = value; }
        } private bool _checkLocations = true;
    }

    public class CheckLocationDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value, as in the knowledge item and
        /// reference options.
        /// </summary>
        public LinkedResourceComparisonMode LinkedResourceComparisonMode { get; set; }

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }

        /// <summary>
        /// Starts true, mirroring CheckLocations in CheckLibraryDifferenceOptions.
        /// </summary>
        public bool CheckLibrary
        {
            get { return _checkLibrary; }
            set { _checkLibrary = value; }
        } private bool _checkLibrary = true;
    }

    public class CheckPeriodicalDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckPersonDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckPublisherDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    public class CheckReferenceDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }

        /// <summary>
        /// Has the same true default as the knowledge item flag, written here as an auto-property
        /// initializer instead of a backing field.
        /// </summary>
        public bool AllowCleaningOfControlChars { get; set; } = true;
        public LinkedResourceComparisonMode LinkedResourceComparisonMode { get; set; }
    }

    public class CheckSeriesTitleDifferenceOptions
    {
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }

    /// <summary>
    /// Read by TaskItemTableFieldDescriptor.ValueEquals. CreatedBy, CreatedOn, ModifiedBy and
    /// ModifiedOn are compared only when CheckCreationAndModificationInfo is true. Otherwise, and
    /// when no options object is passed at all, those fields count as equal.
    /// </summary>
    public class CheckTaskItemDifferenceOptions
    {
        /// <summary>
        /// Starts false, so a new instance behaves the same as passing null options.
        /// </summary>
        private bool _checkCreationAndModificationInfo;

        public bool CheckCreationAndModificationInfo
        {
            get { return _checkCreationAndModificationInfo; }
            set { _checkCreationAndModificationInfo = value; }
        }
    }
}
