/*
 * Generates citation keys for a group of references from a template collection given at
 * construction. GenerateAll picks references by mode, regenerates their keys and marks them
 * automatic. GenerateMissingKeys only fills empty keys. GenerateKey takes the reference type's
 * template, restarts its suffix sequence, builds the raw key, strips the collection's characters
 * and cleans the result. Failures go to telemetry and are not thrown.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
    public class CitationKeyAssistant : KeyAssistant
    {
        #region Constructors

        public CitationKeyAssistant(IEnumerable<Reference> references, KeyTemplateCollection templates)
            : base(references, templates)
        {
        }

        #endregion Constructors

        #region Methods

        public override KeyAssistant Clone()
        {
            // The templates are cloned so the copy can be edited on its own, while the same
            // References value is passed on as it is.
            return new CitationKeyAssistant(References, KeyTemplates.Clone());
        }

        public void GenerateAll(CreateKeyType createKeyType)
        {
            IEnumerable<Reference> references = null;
            switch (createKeyType)
            {
                case CreateKeyType.Complete:
                    // Complete targets only references that have no key yet.
                    references = References.Where(reference => string.IsNullOrEmpty(reference.CitationKey));
                    break;

                case CreateKeyType.Overwrite:
                    references = References.ToList();
                    break;

                case CreateKeyType.OverwriteOnlyAuto:
                    // OverwriteOnlyAuto leaves a key alone if it is non-empty and its update type
                    // is not Automatic.
                    references = References.Where(reference => string.IsNullOrEmpty(reference.CitationKey) || reference.CitationKeyUpdateType == UpdateType.Automatic);
                    break;
            }

            // references stays null for any mode not handled above, so such a value does nothing.
            if (references == null || !references.Any())
                return;

            // ToList takes a snapshot of the lazy query first. In Complete mode the filter reads
            // CitationKey, which the loop changes.
            foreach (var reference in references.ToList())
            {
                reference.GenerateCitationKey(false);
                // Every regenerated reference is marked Automatic, so a later OverwriteOnlyAuto
                // run includes it again.
                reference.CitationKeyUpdateType = UpdateType.Automatic;
            }
        }

        public void GenerateMissingKeys(IEnumerable<Reference> references)
        {
            try
            {
                foreach (var reference in references.ToList())
                {
                    if (string.IsNullOrEmpty(reference.CitationKey))
                        reference.GenerateCitationKey(false);
                }
            }
            catch (System.Exception ex)
            {
                // An exception stops the remaining references, but keys already generated stay
                // set.
                Telemetry.TrackException(ex);
            }
        }

        public string GenerateKey(Reference reference)
        {
            try
            {
                // The collection indexer falls back to the None template and adds one if it is
                // missing, so null is not expected here.
                var template = KeyTemplates[reference.ReferenceType.ReferenceTypeId];
                if (template != null)
                {
                    // The reset means the next GenerateKeyAddition call on this template starts a
                    // fresh suffix sequence.
                    template.ResetKeyAddition();
                    var key = template.GenerateKey(reference);
                    KeyTemplates.RemoveChars(ref key);
                    return ReferencePropertyDescriptor.CitationKey.Clean(key);
                }
                Telemetry.TrackTrace("Template not foound", ApplicationInsights.SeverityLevel.Warning, ("ReferenceTypeId", reference.ReferenceType.ReferenceTypeId));
            }
            catch (System.Exception ex)
            {
                Telemetry.TrackException(ex);
            }
            // Reached when no template is found or an exception is caught; callers get an empty
            // key.
            return string.Empty;
        }

        #endregion Methods
    }
}
