namespace ZenlaNia.Citavi.Shell
{
    partial class MainForm
    {
    }
}
