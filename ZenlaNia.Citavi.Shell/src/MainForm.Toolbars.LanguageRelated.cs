/*
 * Builds and drives the toolbar's UI-language picker. InitializeLanguageMenu empties the given
 * list tool and calls CreateAndReplaceListToolItem once for each entry of Shell.Languages. Each
 * call adds a value-list entry keyed by the two-letter ISO name with the native name as display
 * text, loads a flag image and marks the current UI culture. The click handler applies the chosen
 * code to the engine settings from a one-shot timer tick, and the value-changed handler forwards
 * the picker's value to ChangeUILanguage.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Connect;
using ZenlaNia.Citavi.Metadata.ConnectionSettings;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Remoting.Proxies;
using ZenlaNia.Citavi.Remoting.Proxies.Security;
using ZenlaNia.Net.Security;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Shell.Ribbons;
using ZenlaNia.Citavi.Shell.Services;
using ZenlaNia.Licensing;
using ZenlaNia.Shell;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods

        #region Language-Switcher
        private void CreateAndReplaceListToolItem(ListToolItem listToolItem, CultureInfo culture)
        {
            // The flag key joins the two-letter name and the Windows three-letter name, so a
            // culture with names "xx" and "XXX" looks up "Flag_xxXXX".
            var cultureName = culture.TwoLetterISOLanguageName + culture.ThreeLetterWindowsLanguageName;

            if (culture.EnglishName.Equals("invariant country"))
                cultureName = "en";

            // InitializeLanguageMenu passes the same item for every culture. Tag, SharedProps.Tag
            // and the image are therefore overwritten on each call and keep the last language's
            // values, while ValueListItems grows by one entry per call.
            listToolItem.SharedProps.Tag = culture.EnglishName;
            listToolItem.ValueListItems.Add(culture.TwoLetterISOLanguageName, culture.NativeName);

            switch (culture.TwoLetterISOLanguageName)
            {
                // Chinese uses a fixed image instead of a flag lookup.
                case "zh":
                    listToolItem.SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.List5;
                    break;
                default:
                    // Any exception from the lookup, the cast or ClearBorders is only logged, and
                    // the item keeps the image it already had.
                    try
                    {
                        // If we find the key in our flag resource, we display the flag.
                        listToolItem.SharedProps.AppearancesSmall.Appearance.Image = ((System.Drawing.Bitmap)(Resources.ResourceManager.GetObject($"Flag_{cultureName}"))).ClearBorders();
                    }
                    catch (Exception exc)
                    {
                        ZenlaNia.ApplicationInsights.Telemetry.TrackException(exc);
                    }
                    break;
            }


            // Value is set only for the culture that equals the current UI culture. Because the
            // item is shared, it stays set during later calls.
            if (Program.Engine.Settings.General.UICulture.Equals(culture))
                listToolItem.Value = culture.TwoLetterISOLanguageName;

            listToolItem.Tag = culture;

            // The tooltip is set only once a value exists, so cultures processed before the
            // current one leave it unset.
            if (listToolItem.Value == null)
                return;
            listToolItem.SharedProps.ToolTipText = listToolItem.Value.ToString();
        }
        private void InitializeLanguageMenu(ListToolItem listToolItem)
        {
            listToolItem.ValueListItems.Clear();

            for (int i = 0; i < Shell.Languages.Length; i++)
            {
                CreateAndReplaceListToolItem(listToolItem, Shell.Languages[i]);
            }
        }

        #endregion

        #region EventHandlers

        private void buttonTool_ChangeUILanguageClick(object sender, EventArgs e)
        {
            var listToolItem = sender as Infragistics.Win.UltraWinToolbars.ListToolItem;
            // A 1 ms WinForms timer defers the language change to a later message-loop pass, after
            // this click handler has returned. The selected code is captured in Tag beforehand.
            var timer = new Timer();
            timer.Interval = 1;
            timer.Tag = ((Infragistics.Win.UltraWinToolbars.ListToolItem)sender).Value.ToString();
            timer.Tick += (s, i) =>
            {
                // Disabling the timer first keeps the tick from firing again while the change
                // runs.
                timer.Enabled = false;
                if (listToolItem == null)
                    return;
                try
                {
                    Cursor = Cursors.WaitCursor;
                   
                    // Tag holds the two-letter code, for example "de". An unknown code makes
                    // GetCultureInfo throw, and the catch below only logs it.
                    var uiCulture = CultureInfo.GetCultureInfo(timer.Tag.ToString());
                    Program.Engine.Settings.General.UICulture = uiCulture;

                    ZenlaNia.ApplicationInsights.Telemetry.TrackTrace(nameof(ChangeUILanguage), SeverityLevel.Information, ("CurrentUI ISO language name", System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));
                }
                catch (Exception exception)
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackException(exception);
                }
                finally
                {
                    // The cursor is restored and the timer disposed whether or not the change
                    // succeeded.
                    Cursor = Cursors.Default;
                    timer.Dispose();
                    timer = null;
                }
            };
            timer.Start();
        }
        /// <summary>
        /// Only the "ToolGroup_ChangeUILanguage" key is handled, and the ListToolItem read is the
        /// one held in the tool's SharedProps.Tag.
        /// </summary>
        private void ultraToolbarsManager_Tools_ToolValueChanged(object sender, ToolEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ToolGroup_ChangeUILanguage":
                    ChangeUILanguage(((ListToolItem)e.Tool.SharedProps.Tag).Value.ToString());
                    break;
                default:
                    break;
            }
        }

        #endregion

        #endregion
    }
}
