/*
 * Wraps one CitationStyleDerivedInfo for grid binding and tracks edits against a baseline instance
 * built when the source is assigned. Each editable setter returns early on an unchanged value;
 * otherwise it writes through to the source and calls SetDirty. SetDirty recomputes the dirty flag
 * and, for items whose baseline cloud state is ExistingUnchanged, picks the pending cloud action.
 */
using System;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	internal class CitationStyleDerivedInfoDisplayItem : IBindingCollectionWrapperItem<CitationStyleDerivedInfo>, IDisplayItem<CitationStyleDerivedInfo>, IDisposable
	{
		#region Fields
		private CitationStyleDerivedInfo _citationStyleDerivedInfo = null;
		private CitationStyleDerivedInfo _citationStyleDerivedInfoOriginal = null;

		private bool _checked;
		private bool _dirty;
		private string _lastError;
		private UpdateType _fileNameUpdateType = UpdateType.Manual;
		#endregion

		#region Constructors
		public CitationStyleDerivedInfoDisplayItem()
		{
		}
		#endregion

		#region Properties

		#region Internal Properties
		internal CitationStyleDerivedInfo CitationStyleDerivedInfo
		{
			get
			{
				return _citationStyleDerivedInfo;
			}
			set
			{
				_citationStyleDerivedInfo = value;
				// Builds a second instance from the assigned value as the baseline that SetDirty
				// compares against. It runs on every assignment, including through the binding
				// interface.
				_citationStyleDerivedInfoOriginal = new CitationStyleDerivedInfo(value);
			}
		}

		internal CitationStyleDerivedInfo CitationStyleDerivedInfoOriginal
		{
			get
			{
				return _citationStyleDerivedInfoOriginal;
			}
		}
		#endregion

		public string Name
		{
			get
			{
				return CitationStyleDerivedInfo.Name;
			}
			set
			{
				if(value == CitationStyleDerivedInfo.Name) return;
				CitationStyleDerivedInfo.Name = value;
				SetDirty();
			}
		}

		public string Id
		{
			get
			{
				return CitationStyleDerivedInfo.Id.ToString();
			}
		}

		public string Version
		{
			get
			{
				return CitationStyleDerivedInfo.Version.ToString();
			}
		}
		
		public string FileName
		{
			get
			{
				return CitationStyleDerivedInfo.FileName;
			}
			set
			{
				if(value == CitationStyleDerivedInfo.FileName) return;
				CitationStyleDerivedInfo.FileName = value;
				SetDirty();
			}
		}
		
		internal UpdateType FileNameUpdateType
		{
			get
			{
				return _fileNameUpdateType;
			}
			set
			{
				if(value == _fileNameUpdateType) return;
				_fileNameUpdateType = value;
			}
		}

		public string Abbreviations
		{
			get
			{
				return CitationStyleDerivedInfo.Abbreviations;
			}
			set
			{
				if(value == CitationStyleDerivedInfo.Abbreviations) return;
				CitationStyleDerivedInfo.Abbreviations = value;
				SetDirty();
			}
		}

		public string BasedOnStyleName
		{
			get
			{
				return CitationStyleDerivedInfo.BasedOnStyleName;
			}
			set
			{
				if(value == CitationStyleDerivedInfo.BasedOnStyleName) return;
				CitationStyleDerivedInfo.BasedOnStyleName = value;
				SetDirty();
			}
		}

		public ConcentrationArea ConcentrationAreas
		{
			get
			{
				var i = CitationStyleDerivedInfo.ConcentrationAreasInt;
				// A stored 0 maps to ConcentrationArea.None; any other value is cast to the enum
				// as is.
				if(i == 0)
					return ConcentrationArea.None;
				else
					return (ConcentrationArea)i;
			}
			set
			{
				if((int)value == CitationStyleDerivedInfo.ConcentrationAreasInt) return;
				CitationStyleDerivedInfo.ConcentrationAreasInt = (int)value;
				SetDirty();
			}
		}

		public string HelpContext
		{
			get
			{
				return CitationStyleDerivedInfo.HelpContext;
			}
			set
			{
				if(value == CitationStyleDerivedInfo.HelpContext) return;
				CitationStyleDerivedInfo.HelpContext = value;
				SetDirty();
			}
		}

		public string Keywords
		{
			get
			{
				return CitationStyleDerivedInfo.Keywords;
			}
			set
			{
				if(value == CitationStyleDerivedInfo.Keywords) return;
				CitationStyleDerivedInfo.Keywords = value;
				SetDirty();
			}
		}

		public string MasterId
		{
			get
			{
				return CitationStyleDerivedInfo.MasterId.ToString();
			}
		}

		/// <summary>
		/// Checked is kept only on the wrapper, not on the source object. Changing it still calls
		/// SetDirty, because checking an existing cloud item marks it for deletion.
		/// </summary>
		public bool Checked
		{
			get
			{
				return _checked;
			}
			set
			{
				if(value == _checked) return;
				_checked = value;
				SetDirty();
			}
		}

		public CloudState CloudState
		{
			get
			{
				// A null, empty or unparseable stored string reads as CloudState.None.
				if(String.IsNullOrEmpty(CitationStyleDerivedInfo.CloudState)) return CloudState.None;

				CloudState cloudState;
				if(Enum.TryParse(CitationStyleDerivedInfo.CloudState, out cloudState))
				{
					return cloudState;
				}
				return CloudState.None;
			}
			set
			{
				CloudState cloudState;
				// The source is left alone only if its stored string already parses to the
				// requested value. This setter never calls SetDirty, so SetDirty can assign
				// CloudState without recursing.
				if(Enum.TryParse(CitationStyleDerivedInfo.CloudState, out cloudState))
				{
					if(value == cloudState) return;
				}
				CitationStyleDerivedInfo.CloudState = value.ToString();
			}
		}
		
		internal bool IsDirty
		{
			get
			{
				return _dirty;
			}
		}

		internal string LastError
		{
			get
			{
				return _lastError;
			}
			set
			{
				if(value == _lastError) return;
				_lastError = value;
			}
		}
		#endregion

		#region Methods

		#region Public Methods
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if(disposing) { }
		}
		#endregion

		#region Private Methods
		private void SetDirty()
		{
			// A null baseline means no source has been assigned yet. In that case the item counts
			// as dirty and its cloud state is not touched.
			if(CitationStyleDerivedInfoOriginal == null)
			{
				_dirty = true;
				return;
			}

			// The dirty flag is recomputed on every call, so edits that compare equal to the
			// baseline under this operator clear it again.
			if(CitationStyleDerivedInfo != CitationStyleDerivedInfoOriginal)
			{
				_dirty = true;
			}
			else
			{
				_dirty = false;
			}

			CloudState cloudState;
			// Only items whose baseline was ExistingUnchanged are changed here, and Checked takes
			// precedence over edits. For example, checking an edited item gives
			// ExistingToBeDeleted. Unchecking it while it is still dirty gives
			// ExistingToBeUpdated, and with no remaining edits it goes back to ExistingUnchanged.
			if(Enum.TryParse(CitationStyleDerivedInfoOriginal.CloudState, out cloudState))
			{
				if(cloudState == CloudState.ExistingUnchanged)
				{
					if(Checked)
					{
						CloudState = CloudState.ExistingToBeDeleted;
					}
					else if(_dirty)
					{
						CloudState = CloudState.ExistingToBeUpdated;
					}
					else
					{
						CloudState = CloudState.ExistingUnchanged;
					}
				}
			}
		}
		#endregion

		#region Explicit Interface Implementations
		CitationStyleDerivedInfo IBindingCollectionWrapperItem<CitationStyleDerivedInfo>.SourceItem
		{
			get
			{
				return CitationStyleDerivedInfo;
			}
			set
			{
				// Assigning through the property, not the field, also refreshes the baseline
				// snapshot.
				CitationStyleDerivedInfo = value;
			}
		}
		CitationStyleDerivedInfo IDisplayItem<CitationStyleDerivedInfo>.SourceItem
		{
			get
			{
				return CitationStyleDerivedInfo;
			}
		}
		#endregion

		#endregion
	}
}
