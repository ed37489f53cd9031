/*
 * The two views a time-path diagram can show, Default being 0.
 */
namespace ZenlaNia.Citavi.Shell
{
	enum TimePathDiagramViews
	{
        Default,

        CommonTags
    }
}
