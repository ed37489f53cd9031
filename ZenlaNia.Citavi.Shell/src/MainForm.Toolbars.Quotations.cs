/*
 * Narrows the pinboard's quotation list to one kind of item. The parameterless
 * ApplyQuotationFilter reads the current value of _pinboardToolItemsFilter and passes it to the
 * overload. The overload turns an enum value and an option name into a filter on
 * Project.QuotationItems.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Ribbons;
using ZenlaNia.Citavi.Shell.Ribbons.Filtering;
using ZenlaNia.Citavi.Shell.Services;
using ZenlaNia.Controls;
using ZenlaNia.Shell;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        #region ReferenceFilter
        private void ApplyQuotationFilter()
        {
            // Apply basic by-list selection.
            ApplyQuotationFilter(_pinboardToolItemsFilter.Value.Item.Value);

            #region Set RibbonHelp
            if (_activeRibbon != null)
                SetupDynamicRibbon();
            #endregion
        }

        private void ApplyQuotationFilter(object filter)
        {
            if (!Project.QuotationItems.Any())
            {
                // With no quotations, the ribbon is rebuilt without checking _activeRibbon, an
                // empty list is applied, badges are cleared and the overlay is hidden.
                SetupDynamicRibbon();
                contentDetailsHost.PinboardItemListView.ApplyFilter(new Filter<KnowledgeItem> { Items = new List<KnowledgeItem>(Project.QuotationItems) });
                ClearBadgesFromDynamicRibbonItems(ribbonRight);
                transparentOverlayControl.Visible = false;
                return;
            }

            // The filter must be a boxed (Enum, string) tuple, and a null or any other value makes
            // this unboxing cast throw.
            var quotationFilter = (ValueTuple<Enum, string>)filter;
            switch (quotationFilter.Item2)
            {
                case nameof(FilterOptions.Quotation_ShowDirectQuotations):
                    // Item1 is cast to QuotationType here and to KnowledgeItemType in the next
                    // case, so its enum type must match the option named in Item2. Any other name
                    // shows all quotations.
                    contentDetailsHost.PinboardItemListView.ApplyFilter(new Filter<KnowledgeItem> { Items = new List<KnowledgeItem>(Project.QuotationItems.Where(k => k.QuotationType == (QuotationType)quotationFilter.Item1)) });
                    break;
                case nameof(FilterOptions.Quotation_ShowVisualizations):
                    contentDetailsHost.PinboardItemListView.ApplyFilter(new Filter<KnowledgeItem> { Items = new List<KnowledgeItem>(Project.QuotationItems.Where(k => k.KnowledgeItemType == (KnowledgeItemType)quotationFilter.Item1)) });
                    break;
                default:
                    contentDetailsHost.PinboardItemListView.ApplyFilter(new Filter<KnowledgeItem> { Items = new List<KnowledgeItem>(Project.QuotationItems) });
                    break;
            }

            #region Set RibbonHelp
            if (_activeRibbon != null)
                SetupDynamicRibbon();
            #endregion
        }
        #endregion

        #endregion
    }
}
