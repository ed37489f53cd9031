using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	/// <summary>
	/// Keeps a case-insensitive index of every assigned citation key to the reference that owns it,
	/// so generated keys stay unique across the given references.
	/// </summary>
	public class BibTeXKeyAssistant : KeyAssistant
	{
		private Dictionary<string, Guid> _bibTeXKeyDictionary;
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BibTeXKeyAssistant"/> class.
		/// </summary>
		/// <param name="references">References.</param>
		public BibTeXKeyAssistant(IEnumerable<Reference> references, KeyTemplateCollection templates) :  base(references, templates)
		{
			// OrdinalIgnoreCase makes "Smith2020" and "smith2020" collide, so two keys never
			// differ only by case.
			_bibTeXKeyDictionary = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
			// When two references carry the same key, the later one in enumeration order wins the
			// entry.
			foreach (var reference in references)
				if (!string.IsNullOrEmpty(reference.BibTeXKey)) _bibTeXKeyDictionary[reference.BibTeXKey] = reference.Id;
		}
		#endregion Constructors

		#region Properties

		#region Citavi Specific

		internal Dictionary<string, Guid> BibTeXKeyDictionary { get { return _bibTeXKeyDictionary; } }

		#endregion Citavi Specific

		#endregion Properties

		#region Methods

		#region Public

		#region KeyAssistant Member

		/// <summary>
		/// Returns a clone of this object
		/// </summary>
		/// <returns></returns>
		public override KeyAssistant Clone()
		{
			return new BibTeXKeyAssistant(References, KeyTemplates.Clone());
		}

		/// <summary>
		/// Generates keys for all references.
		/// </summary>
		/// <param name="createKeyType">Type of the create key.</param>
		/// <param name="validateCoreFields"></param>
		public void GenerateAll(CreateKeyType createKeyType, bool validateCoreFields = false)
		{
			// Overwrite regenerates every reference; otherwise only references without a key are
			// processed.
			var items = (createKeyType == CreateKeyType.Overwrite) ?
				References.ToList() :
				References.Where(item => string.IsNullOrEmpty(item.BibTeXKey));

			// Clearing on overwrite lets new keys reuse values that the old keys held.
			if (createKeyType == CreateKeyType.Overwrite)
				_bibTeXKeyDictionary.Clear();

			// ToList snapshots the deferred Where query, since generating a key sets BibTeXKey and
			// would change what the filter yields during enumeration.
			foreach (Reference item in items.ToList())
				item.GenerateBibTeXKey(validateCoreFields);
		}

		/// <summary>
		/// Generates a key for a reference.
		/// </summary>
		/// <param name="reference">The reference.</param>
		/// <param name="validateCoreFields"></param>
		/// <returns></returns>
		public string GenerateKey(Reference reference, bool validateCoreFields = false)
		{
			try
			{
				KeyTemplate template = KeyTemplates[reference.ReferenceType.ReferenceTypeId];

				if (template == null || !template.ValidateReference(
						reference,
						validateCoreFields))
				{
					ZenlaNia.ApplicationInsights.Telemetry.TrackTrace("GenerateKey.ValidateReference failed", ApplicationInsights.SeverityLevel.Verbose, ("ReferenceTitle", reference.Title));
					return string.Empty;
				}

				// While generating a key the addition index might be incremented.
				// So we need to reset this value for subsequent key generations.
				template.ResetKeyAddition();

				string key = template.GenerateKey(reference);

				// Caps the suffix search at one attempt per reference plus one, so the loop ends
				// even if every addition collides.
				var count = References.Count();

				// Remove invalid citation key characters
				KeyTemplates.RemoveChars(ref key);

				//Replaces special characters with latin characters and replaces "ß" with "ss"
				if (KeyTemplates.NormalizeKeys)
					key = Normalize(key);

				string addition = string.Empty;
				// An empty key counts as valid, so an empty result is returned without a suffix
				// and is not registered as a collision.
				while (!ValidateKey(reference, key + addition))
				{
					// Generate addition.
					addition = template.GenerateKeyAddition();

					// After the cap is spent, the last key tried is returned even if it still
					// collides with another reference.
					if (count == 0) break;
					count--;
				}

				var generatedKey = key + addition;
				// Cleaning happens after the uniqueness check, so the registered key may differ
				// from the key that was validated.
				generatedKey = Metadata.ReferencePropertyDescriptor.BibTeXKey.Clean(generatedKey);
				// The first owner keeps the entry; a duplicate produced after the cap runs out is
				// not recorded.
				if (!_bibTeXKeyDictionary.ContainsKey(generatedKey))
					_bibTeXKeyDictionary.Add(generatedKey, reference.Id);

				return generatedKey;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			// Any exception is logged and turned into an empty key instead of reaching the caller.
			return string.Empty;
		}

		/// <summary>
		/// Fills in keys only for references that have none and leaves existing keys untouched.
		/// </summary>
		public void GenerateMissingKeys(IEnumerable<Reference> references)
		{
			try
			{
				// A failure on one reference stops the whole batch, because the catch is outside
				// the loop.
				foreach (var reference in references.ToList())
				{
					if (string.IsNullOrEmpty(reference.BibTeXKey))
						reference.GenerateBibTeXKey(false);
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// The template preview normalises only when the template's own collection asks for it,
		/// unlike the key preview.
		/// </summary>
		public override string GenerateTemplatePreview(KeyTemplate template, Reference reference)
		{
			string key = base.GenerateTemplatePreview(template, reference);

			// Remove invalid citation key characters
			KeyTemplates.RemoveChars(ref key);

			//Replaces special characters with latin characters and replaces "ß" with "ss"
			if (template.Parent.NormalizeKeys)
				key = Normalize(key);

			return key;
		}

		public override string GenerateKeyPreview(KeyItem keyItem, Reference reference)
		{
			string key = base.GenerateKeyPreview(keyItem, reference);

			// Remove invalid citation key characters
			KeyTemplates.RemoveChars(ref key);

			return key;
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			// These defaults are set before KeyTemplates.Reset runs.
			KeyTemplates.AutoUpdate = false;
			KeyTemplates.NormalizeKeys = true;
			KeyTemplates.Reset();
		}

		/// <summary>
		/// Determines whether BibTeX is valid for the specified reference.
		/// </summary>
		/// <param name="reference">The reference.</param>
		/// <param name="key">bibtex key</param>
		/// <returns>
		///   <c>true</c> if this instance is BibTeX valid for the specified reference; otherwise, <c>false</c>.
		/// </returns>
		public bool ValidateKey(Reference reference, string key)
		{
			if (string.IsNullOrEmpty(key))
				return true;

			// Query if dictionary contains key
			Guid referenceId;
			// A key is free when nobody owns it or when the same reference already owns it, so
			// regenerating an unchanged key does not force a suffix.
			return !_bibTeXKeyDictionary.TryGetValue(key, out referenceId) || reference.Id == referenceId;
		}

		#endregion KeyAssistant Member

		#endregion Public

		#endregion Methods
	}
}
