/*
 * Holds the conditions of one ConditionalTemplate, keeps them sorted by type and then scope, and
 * reports every change back to the owner. Inserting or removing a condition marks the template
 * structure and the citation style dirty. Changes outside initialization also raise a Conditions
 * property change on the template. Adding a person-only or year-only placeholder format condition
 * bars the template from ambiguity resolving unless the style shows additional template options,
 * and removing one lifts that bar only when neither condition remains.
 */
using ZenlaNia.Collections;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
	public class TemplateConditionCollection : NotificationCollection<TemplateCondition>
	{
		#region Properties

		public CitationStyle CitationStyle
		{
			get
			{
				if (ConditionalTemplate == null)
				{
					return null;
				}

				return ConditionalTemplate.CitationStyle;
			}
		}

		public ConditionalTemplate ConditionalTemplate { get; }
		/// <summary>
		/// True only during construction; the insert and change hooks check it and return early so
		/// that setup does not mark anything dirty or raise notifications.
		/// </summary>
		internal bool Initializing { get; set; }

	    #endregion
        #region Methods

        internal TemplateConditionCollection(ConditionalTemplate parent) : base(false, false, false, true)
        {
			// Initializing wraps the setup so that any insert or change hook the base raises in
			// the meantime returns early.
			Initializing = true;

			ConditionalTemplate = parent;
            Comparer = new TemplateConditionSortComparer();
            AutoSort = true;

			Initializing = false;
		}

        /// <summary>
        /// Dirty marking and the ambiguity flag are set before the base hook runs, so anything the
        /// base raises already sees the updated state.
        /// </summary>
        protected override void OnAfterInsertBeforeChangeNotification(int index, TemplateCondition item)
        {
            if (Initializing)
            {
				return;
			}

			ConditionalTemplate.SetStructureDirty(true);
			if (CitationStyle != null)
			{
				CitationStyle.SetDirty(true);
			}
			if (item is BuiltInTemplateCondition builtInItem)
            {
				if (builtInItem.Equals(BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly) || builtInItem.Equals(BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
				{
					// For example, with AmbiguityResolvingShowAdditionalTemplateOptions false,
					// adding the year-only condition sets NeverUseThisForAmbiguityResolving to
					// true.
					if (CitationStyle.AmbiguityResolvingShowAdditionalTemplateOptions == false)
					{
						ConditionalTemplate.NeverUseThisForAmbiguityResolving = true;
					}
				}
			}
			base.OnAfterInsertBeforeChangeNotification(index, item);
        }

		protected override void OnAfterRemove(TemplateCondition item)
		{
			ConditionalTemplate.SetStructureDirty(true);
			CitationStyle.SetDirty(true);
			if (item is BuiltInTemplateCondition builtInItem)
			{
				if (builtInItem.Equals(BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly) || builtInItem.Equals(BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly))
				{
					// The flag is cleared only when neither placeholder format condition is left
					// on the template, so removing one of two keeps the template barred.
					if (CitationStyle.AmbiguityResolvingShowAdditionalTemplateOptions == false && CitationsUtility.ContainsCondition(ConditionalTemplate, BuiltInTemplateCondition.PlaceholderCitationFormatPersonOnly) == false &&
						CitationsUtility.ContainsCondition(ConditionalTemplate, BuiltInTemplateCondition.PlaceholderCitationFormatYearOnly) == false)
					{
						ConditionalTemplate.NeverUseThisForAmbiguityResolving = false;
					}
				}
			}
			base.OnAfterRemove(item);
		}

        protected override void OnCollectionChanged(CollectionChangedEventArgs<TemplateCondition> e)
        {
            if(!Initializing)
            {
                // Raised as a Conditions property change on the owning template, so listeners on
                // the template learn of changes to the collection.
                ConditionalTemplate.OnPropertyChanged(nameof(ConditionalTemplate.Conditions));
            }

            base.OnCollectionChanged(e);
        }
        #endregion

        #region Nested Types

        [Serializable]
        private class TemplateConditionSortComparer : IComparer<TemplateCondition>
        {
            #region IComparer<TemplateCondition> Member

            /// <summary>
            /// Same ordering as TemplateCondition's CompareTo, extended so that null sorts before
            /// any condition and two nulls are equal.
            /// </summary>
            int IComparer<TemplateCondition>.Compare(TemplateCondition a, TemplateCondition b)
            {
                if (a != null && b == null)
                {
                    return 1;
                }
                if (a == null && b != null)
                {
                    return -1;
                }
                if (a == null && b == null)
                {
                    return 0;
                }
                if (a.TemplateConditionType != b.TemplateConditionType)
                {
                    return a.TemplateConditionType.CompareTo(b.TemplateConditionType);
                }
                if (a.Scope != b.Scope)
                {
                    return a.Scope.CompareTo(b.Scope);
                }
                return 0;
            }

            #endregion
        }

        #endregion
    }
}
