/*
 * Holds the application's licenses in a concurrent collection and reports whether any license, or
 * any of a given type, reports IsValid. Additions and removals go through the internal wrappers
 * around the base class's protected methods.
 */
using ZenlaNia.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Licensing
{
    /// <summary>
    /// A collection for all CitaviLicerenses
    /// </summary>
    /// <seealso cref="System.Collections.IEnumerable" />
    /// <seealso cref="ConcurrentCollection&lt;ZenlaNia.Citavi.Licensing.CitaviLicense&gt;" />
    public class LicenseCollection : ConcurrentCollection<CitaviLicense>
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether [any valid license].
        /// </summary>
        public bool AnyValidLicense => this.Any(i => i.IsValid);

        /// <summary>
        /// Gets the first valid license.
        /// </summary>
        internal CitaviLicense FirstValidLicense => this.FirstOrDefault(i => i.IsValid);

        #endregion

        #region Methods

        internal void AddInternal(CitaviLicense license)
        {
            AddProtected(license);
        }

        internal void RemoveInternal(CitaviLicense license)
        {
            RemoveProtected(license);
        }

        internal void RemoveAllLicensesOfType<T>() where T : CitaviLicense
        {
            // The matches are copied to a list before removal, so the collection is not changed
            // while it is being enumerated.
            var licensesOfType = this.OfType<T>().ToList();
            if (licensesOfType == null)
            {
                return;
            }

            foreach (var license in licensesOfType)
            {
                RemoveProtected(license);
            }
        }

        internal bool HasValidLicenseOfType<T>() where T : CitaviLicense
        {
            // True when at least one license of type T reports IsValid; for DbServerLicense that
            // holds for any instance, because its IsValid is always true.
            return this.OfType<T>().Any(i => i.IsValid);
        }

        #endregion
    }
}
