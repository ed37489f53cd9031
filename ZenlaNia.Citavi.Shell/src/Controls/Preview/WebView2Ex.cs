// Stands in for the program's Edge browser control: WebView2 from its package, which needs the Windows WebView2
// runtime; these machines lack it, so the browser does not start here.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
    /// <summary>
    /// The preview's browser: WebView2 with the edit commands of the page and access to its text and selection.
    /// </summary>
    public class WebView2Ex : WebView2
    {
        /// <summary>
        /// Zoom of a newly shown page, in percent.
        /// </summary>
        public const int DefaultBrowserZoom = 100;

        /// <summary>
        /// The selection last read by the preview toolbar update, as RTF.
        /// </summary>
        public string CopySelectedText { get; set; } = string.Empty;

        public void Copy() => ExecuteCommand("copy");

        public void Cut() => ExecuteCommand("cut");

        public void Delete() => ExecuteCommand("delete");

        public void Paste() => ExecuteCommand("paste");

        public void Redo() => ExecuteCommand("redo");

        public void SelectAll() => ExecuteCommand("selectAll");

        public void Undo() => ExecuteCommand("undo");

        /// <summary>
        /// The selected text as the script returns it: a JSON string, quotes and escapes included. Empty before the
        /// browser is ready.
        /// </summary>
        public async Task<string> GetSelectedTextAsync()
        {
            if (CoreWebView2 == null) return string.Empty;
            return await ExecuteScriptAsync("window.getSelection().toString()") ?? string.Empty;
        }

        /// <summary>
        /// The whole text of the page.
        /// </summary>
        public async Task<string> GetAllTextAsync()
        {
            if (CoreWebView2 == null) return string.Empty;
            return JsonConvert.DeserializeObject<string>(await ExecuteScriptAsync("document.body ? document.body.innerText : ''")) ?? string.Empty;
        }

        /// <summary>
        /// The selection as RTF: with <paramref name="keepFormatting"/> converted from its HTML, otherwise from its plain
        /// text. Empty when nothing is selected.
        /// </summary>
        public async Task<string> GetSelectedRtfAsync(bool keepFormatting)
        {
            if (CoreWebView2 == null) return string.Empty;

            if (keepFormatting)
            {
                var html = JsonConvert.DeserializeObject<string>(await ExecuteScriptAsync(
                    "(function(){var s=window.getSelection();if(!s||s.rangeCount==0)return '';var d=document.createElement('div');for(var i=0;i<s.rangeCount;i++)d.appendChild(s.getRangeAt(i).cloneContents());return d.innerHTML;})()"));
                return string.IsNullOrWhiteSpace(html) ? string.Empty : RtfUtility.HtmlToDocument(html, false).DocumentToRtf();
            }

            var text = JsonConvert.DeserializeObject<string>(await GetSelectedTextAsync());
            return string.IsNullOrWhiteSpace(text) ? string.Empty : RtfUtility.PlainTextToDocument(text).DocumentToRtf();
        }

        /// <summary>
        /// <see cref="GetSelectedRtfAsync"/> for callers on the UI thread: the script result arrives through the message
        /// loop, so messages are processed while waiting.
        /// </summary>
        public string GetSelectedRtf(bool keepFormatting)
        {
            var task = GetSelectedRtfAsync(keepFormatting);
            while (!task.IsCompleted)
            {
                Application.DoEvents();
            }
            return task.GetAwaiter().GetResult();
        }

        private void ExecuteCommand(string command)
        {
            if (CoreWebView2 == null) return;
            _ = ExecuteScriptAsync("document.execCommand('" + command + "')");
        }
    }
}
