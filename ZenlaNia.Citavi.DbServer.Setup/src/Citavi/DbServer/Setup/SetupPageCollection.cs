/*
 * Ordered list of setup pages that gives each added page a back-reference to the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class SetupPageCollection : List<PageViewModelBase>
    {
        #region Methods

        /// <summary>
        /// This hides List.Add, so the back-reference is set only when Add is called through a
        /// SetupPageCollection-typed reference.
        /// </summary>
        public new void Add(PageViewModelBase setupPageViewModel)
        {
            base.Add(setupPageViewModel);
            setupPageViewModel.SetupPages = this;
        }

        public int IndexOf(Type type)
        {
            var viewModel = this.FirstOrDefault(p => p.GetType() == type);
            return viewModel == null ? -1 : IndexOf(viewModel);
        }

        #endregion
    }
}
