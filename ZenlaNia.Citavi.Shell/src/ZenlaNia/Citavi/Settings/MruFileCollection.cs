using Newtonsoft.Json;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZenlaNia.Citavi.Settings
{
	#region MruSingleFile : IMruFile
	// Single file implementation
	class MruSingleFile : IMruFile
	{
		/// <summary>
		/// Starts empty rather than null so ToString can read Length on an instance built by the
		/// private deserialization constructor before FileName is set.
		/// </summary>
		private string _fileName = string.Empty;

		// default constructor needed for Json deserialization.
		// private because access must be controlled.
		[JsonConstructor]
		private MruSingleFile() { }

		// uses throw pattern
		internal MruSingleFile(string fileName)
		{
			// Null and empty both throw ArgumentNullException, so callers cannot tell them apart
			// by exception type.
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException("fileName");

			if (fileName.IndexOfAny(System.IO.Path.GetInvalidPathChars()) != -1)
				throw new ArgumentException("Invalid file name.");

			_fileName = fileName;
		}

		[JsonIgnore]
		public bool Exists => System.IO.File.Exists(_fileName);

		[JsonProperty]
		public string FileName
		{
			get { return _fileName; }
			private set { _fileName = value; }
		}

		public override string ToString()
		{
			// Paths under 40 characters are shown whole; longer ones keep the root and file name
			// and elide the folders between.
			if (_fileName.Length < 40)
				return FileName;

			var pathRoot = System.IO.Path.GetPathRoot(_fileName);
			var fileName = System.IO.Path.GetFileName(_fileName);

			// True when the file sits directly under the root, so there are no folders to elide
			// and no "..." is shown before the name.
			if (StringComparer.OrdinalIgnoreCase.Compare(_fileName, string.Format("{0}{1}", pathRoot, fileName)) == 0)
			{
				// A file name over 45 characters keeps only its last 40, e.g. a 50-character name
				// becomes "..." plus characters 10 to 49.
				if (fileName.Length > 45)
					fileName = string.Format("...{0}", fileName.Substring(fileName.Length - 40));

				return string.Format("{0}{1}", pathRoot, fileName);
			}
			else
			{
				if (fileName.Length > 45)
					fileName = string.Format("...{0}", fileName.Substring(fileName.Length - 40));

				// Example: a long path under "C:\" with file "a.txt" shows as "C:\...\a.txt".
				return string.Format("{0}...{1}{2}", pathRoot, System.IO.Path.DirectorySeparatorChar, fileName);
			}
		}
	}
	#endregion MruSingleFile : IMruFile

    /// <summary>
    /// Most recent entry is at index 0; the list holds at most _maxLength entries, and re-adding a
    /// known entry moves it to the front instead of duplicating it.
    /// </summary>
    public class MruFileCollection : ReadOnlyCollection<IMruFile>
    {
        #region Fields
        /// <summary>
        /// Loading older XML settings overwrites this cap, which only trims when a new entry is
        /// added.
        /// </summary>
        private int _maxLength = 6;
        #endregion

        #region Constructors

		public MruFileCollection() : base(new List<IMruFile>()) { }

		// constructor needed for Json deserialization.
		[JsonConstructor]
		public MruFileCollection(List<IMruFile> items) : base(items) { }

        #endregion

        public void AddFile(string fileName)
        {
            var existingFile = GetByFileName(fileName);
            if (existingFile == null)
            {
                // Insert then trim: with a cap of 6, a seventh entry lands at 0 and the oldest,
                // now at index 6, is dropped.
                Items.Insert(0, new MruSingleFile(fileName));
                if (Count > _maxLength)
                    // remove the last item in the collection
                    RemoveAt(_maxLength);
            }
            else if (IndexOf(existingFile) != 0)
            {
                Items.Remove(existingFile);
                Items.Insert(0, existingFile);
            }
        }

		public void AddMultiFile(string[] fileNames)
		{
			// Match only when the same names appear in the same order, ignoring case; a different
			// order adds a new entry.
			var existingFile = GetByFileName(fileNames);
			if (existingFile == null)
			{
				Items.Insert(0, new MruMultiFile(fileNames));
				if (Count > _maxLength)
					// remove the last item in the collection
					RemoveAt(_maxLength);
			}
			else if (IndexOf(existingFile) != 0)
			{
				Items.Remove(existingFile);
				Items.Insert(0, existingFile);
			}
		}

		public void Clear()
		{
			Items.Clear();
		}

        public bool Remove(IMruFile mruFile)
        {
            return Items.Remove(mruFile);
        }

        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }

		/// <summary>
		/// Gets the mru file by file name.
		/// </summary>
		public IMruFile GetByFileName(string fileName)
        {
            // fails quietly with null if no fileName, not even in existing Mru
            if (string.IsNullOrEmpty(fileName))
                return null;

            // Only single-file entries are searched here, so a name inside a group never matches a
            // single-file lookup.
            foreach (var mru in this)
            {
				if (mru is MruSingleFile)
					if (StringComparer.OrdinalIgnoreCase.Compare(((MruSingleFile)mru).FileName, fileName) == 0)
						return mru;
            }
            return null;
        }

		/// <summary>
		/// Gets the mru file by file name.
		/// </summary>
		public IMruFile GetByFileName(string[] fileNames)
        {
            // fails quietly with null if no fileName, not even in existing Mru
            if (fileNames == null || fileNames.Length == 0)
                return null;

            foreach (var fileName in fileNames)
            {
                // Any null or empty member makes the whole lookup miss, and AddMultiFile then
                // throws from the MruMultiFile constructor.
                if (string.IsNullOrEmpty(fileName))
                    return null;
            }

            // the reason we can't get by find is that the method
            // signatures don't work.
            foreach (var mru in this)
			{
				// we want to get out of here as soon as array strings aren't the same
				var different = false;

				if (mru is MruMultiFile)
				{
					var multiFile = (MruMultiFile)mru;
					// Groups of a different size are skipped before comparing names element by
					// element.
					if (fileNames.Length != multiFile.Count)
						continue;

					for (var i = 0; i < fileNames.Length; i++)
					{
						if (StringComparer.OrdinalIgnoreCase.Compare(fileNames[i], multiFile[i].FileName) != 0)
						{
							different = true;
							break;
						}
					}

					if (!different)
						return multiFile;
				}
            }
            return null;
        }

        internal void LoadC4Settings(System.Xml.XmlReader r, Version version)
        {
            // Expects MaxLength before MruFiles; the cap read here replaces the default 6 for all
            // later adds.
            r.ReadToFollowing("MaxLength");
			_maxLength = r.ReadElementContentAsInt();

			r.ReadToFollowing("MruFiles");

            var subtree = r.ReadSubtree();
            while (subtree.ReadToFollowing("MruFile"))
            {
                subtree.MoveToFirstAttribute();
                // Reads through the outer reader, which shares the position of the subtree
                // positioned on the isMultiFile attribute.
                var isMultiFile = r.ReadContentAsBoolean();

				// reset the reader
				subtree.MoveToElement();

				if (isMultiFile)
                {
					subtree.ReadToFollowing("FileNames");
					var subtree2 = subtree.ReadSubtree();
					var fileNames = new List<string>();
					while (subtree2.ReadToFollowing("FileName"))
                    {
						fileNames.Add(subtree2.ReadElementContentAsString());
					}
					// converting from List<string> to string[] bc that's what the
					// multi file ctor supports (List<String> causes trouble with
					// Json serialization, string[] does not).
					var arrayFileNames = new string[fileNames.Count];
					fileNames.CopyTo(arrayFileNames);
					// Loaded entries are appended in file order, preserving the saved
					// most-recent-first order, and are not trimmed to the cap.
					Items.Add(new MruMultiFile(arrayFileNames));
                }
                else
                {
					subtree.ReadToFollowing("FileName");
					Items.Add(new MruSingleFile(subtree.ReadElementContentAsString()));
                }
			}
        }

		/// <summary>
		/// Removes MruFiles from the collection if they don't exist on the disk anymore.
		/// </summary>
		public void Refresh()
        {
			// strategy:
			// - we want to detach from the collection while enumerating.
			// so have to do something around the edges.

			var singleFilesToRemove = new List<IMruFile>();
			// Removals are collected and applied after the loop because changing the list during
			// foreach would throw.
			foreach (var item in this)
            {
				if (item is MruSingleFile)
                {
					var singleFile = (MruSingleFile)item;
					// if this single file doesn't need to be removed, move on.
					if (System.IO.File.Exists(singleFile.FileName))
						continue;

					// remove the file.
					singleFilesToRemove.Add(singleFile);
				}
				else if (item is MruMultiFile)
                {
					var multiFile = (MruMultiFile)item;

					var singleFilesToRemoveFromMulti = new List<MruSingleFile>();
					foreach (var singleFile in multiFile)
                    {
						if (!System.IO.File.Exists(singleFile.FileName))
							singleFilesToRemoveFromMulti.Add(singleFile);
					}

					// the file can't exists because none of the member IMruFiles exists
					if (singleFilesToRemoveFromMulti.Count == multiFile.Count)
						singleFilesToRemove.Add(multiFile);
					else
                    {
						foreach (var singleFile in singleFilesToRemoveFromMulti)
							multiFile.Remove(singleFile);
                    }
				}
			}

			// done, since the multifile enumeration is done, we can remove the single files.
			foreach (var singleFile in singleFilesToRemove)
				Remove(singleFile);
		}

        /// <summary>
        /// Writes the layout LoadC4Settings reads: MaxLength, then MruFiles with one MruFile per
        /// entry and an isMultiFile attribute.
        /// </summary>
        internal void Save(System.Xml.XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);
            w.WriteElementString("MaxLength", _maxLength.ToString());
            w.WriteStartElement("MruFiles");
            foreach (var mruFile in this)
            {
                w.WriteStartElement("MruFile");
                if (mruFile is MruSingleFile)
                {
                    w.WriteAttributeString("isMultiFile", "false");
                    w.WriteElementString("FileName", ((MruSingleFile)mruFile).FileName);
                }
                else if (mruFile is MruMultiFile)
                {
                    w.WriteAttributeString("isMultiFile", "true");
                    var multiFile = (MruMultiFile)mruFile;
                    w.WriteStartElement("FileNames");
                    foreach (var file in multiFile)
                        w.WriteElementString("FileName", file.FileName);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
		}
    }

	/// <summary>
	/// A group of files opened together, kept in the order given; an empty array throws.
	/// </summary>
	class MruMultiFile : ReadOnlyCollection<MruSingleFile>, IMruFile
	{
		internal MruMultiFile(string[] fileNames) : base(new List<MruSingleFile>())
		{
			if (fileNames == null || fileNames.Length == 0)
				throw new ArgumentNullException("fileNames");

			// using an "in beteween" bc it avoids re-entrancy form enumerating
			// on multiple collections.
			var inbetweenList = new List<MruSingleFile>();
			foreach (var fileName in fileNames)
				inbetweenList.Add(new MruSingleFile(fileName));

			foreach (var singleFile in inbetweenList)
				Items.Add(singleFile);
		}

		internal void Remove(MruSingleFile singleFile)
        {
			Items.Remove(singleFile);
        }

		#region IMruFile member
		/// <summary>
		/// A single remaining member shows as that file alone; otherwise the first file plus the
		/// count of the others.
		/// </summary>
		public override string ToString()
		{
			// It would seem odd that MruMultiFile instances would not have at least two
			// single files. However, I'm leaving the Count == 1 question in there for clarity
			// sake and because it won't cost us.
			return Items.Count == 1 ? base[0].ToString() : StringUtility.FormatSmart(Strings.MruMultiFileToString_Smart, new object[] { Items[0].ToString(), Count - 1 });
		}
		#endregion IMruFile member
	}
}
