/*
 * Fetches OpenUrl details for the options dialog from the back-office service, looking them up by
 * the stored id or by URL, and keeps the result in _openUrlInfo.
 */
#region Using Directives
using System;
using System.Threading.Tasks;
using ZenlaNia.Controls;
#endregion

namespace ZenlaNia.Citavi.Shell
{
    public partial class OptionsDialog : FormBase
    {
        #region Methods

        private async Task GetOpenUrlInfoAsync()
        {
            // If either request throws, _openUrlInfo keeps whatever value it held before.
            try
            {
                // An empty Guid means no id is stored, so the lookup uses the configured URL as a
                // query argument instead.
                if (Program.Engine.Settings.DataExchange.OpenUrl.Id == Guid.Empty)
                {
                    var openUrlInfo = await new Citavi.BackOffice.ServiceManager(BackOffice.ControllerType.OpenUrl).GetAsync<Citavi.BackOffice.OpenUrlInfo>("GetByUrl", args: $"url={Program.Engine.Settings.DataExchange.OpenUrl.Url}");
                    _openUrlInfo = openUrlInfo;
                }
                else
                {
                    var openUrlInfo = await new Citavi.BackOffice.ServiceManager(BackOffice.ControllerType.OpenUrl).GetByIdAsync<Citavi.BackOffice.OpenUrlInfo>(Program.Engine.Settings.DataExchange.OpenUrl.Id.ToString());
                    _openUrlInfo = openUrlInfo;
                }
            }
            catch
            {
                //fail silently
            }
        }

        #endregion
    }
}
