/*
 * Holds the component parts of one citation style for one scope, and keeps the style's templates
 * in step with it. Inserting checks the part's scope, moves a part from another style only when
 * that style no longer holds it, rejects duplicates and marks the style dirty. Removing or
 * clearing first strips the part, or every part, from each template in every rule set's use cases.
 * While Initializing is true, the overrides act as a plain list with no checks, template updates
 * or dirty flag. Replacing an item by index is refused.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Citations
{
    [Serializable]
    public class CitationStyleComponentPartCollection : Collection<ComponentPart>
    {
        #region Fields

        CitationStyle _citationStyle;
        /// <summary>
        /// When true, ClearItems, InsertItem and RemoveItem pass straight to the base list.
        /// </summary>
        bool _initializing;
        ComponentPartScope _scope;

        #endregion

        #region Constructors

        internal CitationStyleComponentPartCollection(CitationStyle parent, ComponentPartScope scope)
        {
            _citationStyle = parent;
            _scope = scope;
        }

        #endregion

        #region Properties

        public CitationStyle CitationStyle
        {
            get { return _citationStyle; }
        }

        internal bool Initializing
        {
            get { return _initializing; }
            set { _initializing = value; }
        }

        public ComponentPartScope Scope
        {
            get { return _scope; }
        }

        #endregion

        #region Methods

        public ComponentPart Add(string name)
        {
            // Appending goes through Insert, so the new part gets this collection's style and
            // scope.
            return Insert(Count, name);
        }

        public ComponentPart FindId(string id)
        {
            foreach (ComponentPart item in this)
            {
                // Ids match by ordinal, case-sensitive comparison; the first match wins, and null
                // comes back when none matches.
                if (string.CompareOrdinal(item.Id, id) == 0)
                    return item;
            }

            return null;
        }

        public ComponentPart Insert(int index, string name)
        {
			var componentPart = new ComponentPart(CitationStyle, Scope, name);

			Insert(index, componentPart);

			return componentPart;
		}

		public bool TryGetItem(ReferencePropertyId propertyId, out ComponentPart componentPart)
		{
			foreach(ComponentPart item in this)
			{
				// Only a part made of exactly one field element counts, so a part holding that
				// field plus a literal is not found.
				if ((item.Elements.Count == 1) && (item.Elements[0] is FieldElement element) && (element.PropertyId == propertyId))
				{
					componentPart = item;
					return true;
				}
			}

			componentPart = null;
			return false;
		}

		public bool TryGetItem(string text, StringComparison stringComparison, out ComponentPart componentPart)
		{
			foreach(ComponentPart item in this)
			{
				// This uses the same single-element rule as the overload above, but matches a
				// literal element's text using the caller's comparison.
				if ((item.Elements.Count == 1) && (item.Elements[0] is LiteralElement element) && string.Compare(element.Text, text, stringComparison) == 0)
				{
					componentPart = item;
					return true;
				}
			}

			componentPart = null;
			return false;
		}

		protected override void ClearItems()
		{
			if (_initializing)
			{
				base.ClearItems();
				return;
			}

			foreach (var ruleSet in _citationStyle.RuleSets)
			{
				foreach (var useCase in ruleSet.TemplateUseCases)
				{
					foreach (var template in useCase.Templates)
					{
						// This empties every template's part list, not just the entries that
						// belong to this collection.
						template.ComponentParts.Clear();
					}
				}
			}
			base.ClearItems();
            CitationStyle.SetDirty(true);
        }

		protected override void InsertItem(int index, ComponentPart item)
		{
			if (_initializing)
			{
				base.InsertItem(index, item);
				return;
			}

            if (item.CitationStyle != CitationStyle)
            {
                // A part still listed by its old style cannot move; once it is removed there, it
                // passes the scope check and is rebound to this style.
                if(item.CitationStyle.ComponentParts.Contains(item))
                    throw new InvalidOperationException("Cannot insert a ComponentPart of a different CitationStyle.");
                if (item.Scope != Scope)
                    throw new InvalidOperationException("Cannot insert a ComponentPart with a different scope in this collection.");
                item.SetCitationStyle(CitationStyle);
            }
            else if (item.Scope != Scope)
                throw new InvalidOperationException("Cannot insert a ComponentPart with a different scope in this collection.");

            if (Contains(item))
				throw new InvalidOperationException("ComponentPart item is already a member of this CitationStyle's ComponentParts collection.");

			base.InsertItem(index, item);
			CitationStyle.SetDirty(true);
		}

		protected override void RemoveItem(int index)
		{
			if (_initializing)
			{
				base.RemoveItem(index);
				return;
			}

			var item = this[index];

			foreach (var ruleSet in _citationStyle.RuleSets)
			{
				foreach (var useCase in ruleSet.TemplateUseCases)
				{
					foreach (var template in useCase.Templates)
					{
						// A template can hold the same part more than once, and each Remove call
						// drops only one occurrence.
						while (template.ComponentParts.Contains(item))
						{
							template.ComponentParts.Remove(item);
						}
					}
				}
			}
			base.RemoveItem(index);
			CitationStyle.SetDirty(true);
		}

		protected override void SetItem(int index, ComponentPart item)
        {
            // Index assignment would bypass the template cleanup in RemoveItem, so parts change
            // only through insert and remove.
            throw new NotSupportedException("SetItem is not supported by this collection.");
        }

        #endregion
    }
}
