/*
 * Strips the navigation area and navigation splitter bar out of an explorer bar's group area after
 * the control has built its child elements, and gives their height to the group element.
 * BeforeCreateChildElements lets default creation run; AfterCreateChildElements then edits the
 * result. Any exception during this is swallowed, so the layout stays as far as it had been
 * changed.
 */
using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;

namespace ZenlaNia.Citavi.Shell
{
    internal class ExplorerBarRemoveSplitterCreationFilter : IUIElementCreationFilter
    {
        #region Constructors

        public ExplorerBarRemoveSplitterCreationFilter() { }

        #endregion
        /// <summary>
        /// Runs each time an element's children are created. Only a GroupAreaUIElement is changed.
        /// </summary>
        public void AfterCreateChildElements(UIElement parent)
        {
            try
            {
                if (parent is GroupAreaUIElement)
                {
                    var navArea = parent.GetDescendant(typeof(Infragistics.Win.UltraWinExplorerBar.NavigationAreaUIElement)) as Infragistics.Win.UltraWinExplorerBar.NavigationAreaUIElement;
                    if (navArea != null)
                    {
                        // The height is read before removal, while the element still holds its
                        // rectangle.
                        var height = navArea.Rect.Height;
                        parent.ChildElements.Remove(navArea);
                        // The group element is searched from the group area's parent, not inside
                        // the group area itself.
                        var groupUIElement = parent.Parent.GetDescendant(typeof(Infragistics.Win.UltraWinExplorerBar.GroupUIElement));
                        // For example, a 30-pixel navigation area makes a 200-pixel group 230
                        // pixels tall.
                        groupUIElement.Rect = new Rectangle(groupUIElement.Rect.Left, groupUIElement.Rect.Top, groupUIElement.Rect.Width, groupUIElement.Rect.Height + height);
                    }

                    var splitter = parent.GetDescendant(typeof(Infragistics.Win.UltraWinExplorerBar.NavigationSplitterBarUIElement)) as Infragistics.Win.UltraWinExplorerBar.NavigationSplitterBarUIElement;
                    if (splitter != null)
                    {
                        var height = splitter.Rect.Height;
                        parent.ChildElements.Remove(splitter);
                        var groupUIElement = parent.Parent.GetDescendant(typeof(Infragistics.Win.UltraWinExplorerBar.GroupUIElement));
                        // One pixel less than the splitter is added: a 6-pixel splitter turns a
                        // 200-pixel group into 205.
                        groupUIElement.Rect = new Rectangle(groupUIElement.Rect.Left, groupUIElement.Rect.Top, groupUIElement.Rect.Width, groupUIElement.Rect.Height + height - 1);
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returning false lets the control build the child elements itself, so the removal above
        /// has elements to act on.
        /// </summary>
        public bool BeforeCreateChildElements(UIElement parent)
        {
            return false;
        }
    }
}
