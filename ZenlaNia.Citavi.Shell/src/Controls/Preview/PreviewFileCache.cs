/*
 * Keeps an in-memory list that pairs source URIs with the local cache files used to preview them,
 * shared by static methods. Put appends entries without checking for duplicates, and every lookup
 * uses the first matching entry. Delete and Clear remove both the entries and the files on disk.
 * TranslateToSource and FindCacheFileForSource map between the two kinds of URI in either
 * direction.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    /// <summary>
    /// Read-only record of one cache entry; HideFromTranslation keeps TranslateToSource from
    /// mapping its cache URI back to the source.
    /// </summary>
    internal class PreviewFileCacheInfo
    {
        #region Constructors

        public PreviewFileCacheInfo(Uri sourceUri, Uri cacheUri, bool hideFromTranslation = false, bool isRandomFileName = false)
        {
            SourceUri = sourceUri;
            CacheUri = cacheUri;
            HideFromTranslation = hideFromTranslation;
            IsRandomFileName = isRandomFileName;

        }
        #endregion
        #region Public Properties

        public bool HideFromTranslation { get; private set; }
        public Uri CacheUri { get; private set; }
        public bool IsRandomFileName { get; private set; }

        public Uri SourceUri { get; private set; }
        #endregion
    }
    internal static class PreviewFileCache
    {
        #region Fields

        private static List<PreviewFileCacheInfo> _innerList;
        #endregion

        #region Constructors
        static PreviewFileCache()
        {
            _innerList = new();
        }
        #endregion
        #region Public Methods
        public static void Clear()
        {
            try
            {
                // Deletes the whole preview cache folder recursively, and any failure is tracked
                // and swallowed. The list is cleared afterwards either way, so entries are gone
                // even if files remain.
                if (Directory.Exists(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.PreviewCache)))
                {
                    Directory.Delete(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.PreviewCache), true);
                }
            }
            catch (Exception exception)
            {
                exception.TrackException(ExceptionFlow.Eat);
            }

            _innerList.Clear();
        }

        public static void Delete(Uri uri)
        {
            // Matches the URI both as a cache URI and as a source URI, and for either match the
            // cache file, not the source, is deleted in the background. Uri equality compares
            // values, not references.
            var cachedItems = _innerList.FindAll(item => item.CacheUri == uri);

            foreach (var item in cachedItems)
            {
                new DeleteFileTask(UriUtility.GetLocalPathSafe(item.CacheUri)).Start();
            }

            cachedItems = _innerList.FindAll(item => item.SourceUri == uri);
            foreach (var item in cachedItems)
            {
                new DeleteFileTask(UriUtility.GetLocalPathSafe(item.CacheUri)).Start();
            }

            _innerList.RemoveAll(item => item.CacheUri == uri);
            _innerList.RemoveAll(item => item.SourceUri == uri);
        }

        public static Uri FindCacheFileForSource(Uri sourceUri)
        {
            var result = _innerList.Find(item => item.SourceUri == sourceUri);
            // A registered entry whose file is missing yields null but stays in the list.
            if (result == null || !File.Exists(UriUtility.GetLocalPathSafe(result.CacheUri))) return null;
            return result.CacheUri;
        }

        public static bool IsCacheFile(Uri cacheUri)
        {
            return _innerList.Any(item => item.CacheUri == cacheUri);
        }

        public static bool IsRandomFileName(Uri cacheUri)
        {
            var result = _innerList.Where(item => item.CacheUri == cacheUri).FirstOrDefault();
            return result is not null && result.IsRandomFileName;
        }

        public static void Put(Uri sourceUri, Uri cacheUri, bool hideFromTranslation = false, bool isRandomFileName = false)
        {
            _innerList.Add(new PreviewFileCacheInfo(sourceUri, cacheUri, hideFromTranslation,isRandomFileName));
        }

        public static Uri TranslateToSource(Uri cacheUri)
        {
            // Example: an entry (S, C) with HideFromTranslation false maps C to S; with it true,
            // or with no entry, C comes back unchanged.
            var result = _innerList.Find(item => !item.HideFromTranslation && item.CacheUri == cacheUri);
            if (result == null) return cacheUri;
            return result.SourceUri;
        }
        #endregion
    }
}
