/*
 * Host contract exposing a word processor control and a read-write paper source.
 */
using ZenlaNia.Controls.WordProcessor;

namespace ZenlaNia.Citavi.Shell
{
	public interface IWordProcessorParent
	{
		string PaperSource { get; set; }

		WordProcessorControl WordProcessor { get; }
	}
}
