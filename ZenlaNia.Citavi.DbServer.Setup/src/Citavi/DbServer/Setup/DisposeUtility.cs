/*
 * Extension that disposes any IDisposable while ignoring null and swallowing exceptions from
 * Dispose.
 */
using System;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public static class DisposeUtility
    {
        #region Methods

        /// <summary>
        /// Clears the managed resources.
        /// </summary>
        /// <param name="disposeable">The disposeable.</param>
        public static void SafeDispose(this IDisposable disposeable)
        {
            try
            {
                // Extension methods may be called on a null receiver, so the null-conditional call
                // is the null guard.
                disposeable?.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                disposeable = null;
            }
        }

        #endregion Methods
    }
}
