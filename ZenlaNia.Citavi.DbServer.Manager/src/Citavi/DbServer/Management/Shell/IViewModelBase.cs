using System;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Reports an error text of a view model to its view.
    /// </summary>
    public delegate void ExceptionNotified(string message);

    /// <summary>
    /// What a view listens to on its view model: errors to show and a change of language (the culture
    /// comes as the sender).
    /// </summary>
    public interface IViewModelBase
    {
        event ExceptionNotified ExceptionNotified;
        event EventHandler Localized;
    }
}
