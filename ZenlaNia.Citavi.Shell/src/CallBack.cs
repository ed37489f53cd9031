/*
 * Delegate taking a window handle and an integer, and returning bool.
 */
namespace ZenlaNia.Citavi.Shell
{
	internal delegate bool CallBack(int hwnd, int lParam);
}
