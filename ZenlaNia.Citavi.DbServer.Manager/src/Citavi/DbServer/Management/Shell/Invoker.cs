namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// A parameterless method handed to the dispatcher.
    /// </summary>
    internal delegate void Invoker();
}
