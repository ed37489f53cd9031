/*
 * Save kinds: Auto or Manual, each with an Immediate variant.
 */
namespace ZenlaNia.Citavi.Shell
{
    internal enum SaveType
    {
        Auto,
        AutoImmediate,
        Manual,
        ManualImmediate
    }
}
