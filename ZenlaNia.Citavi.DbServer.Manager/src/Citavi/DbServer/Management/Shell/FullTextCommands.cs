/*
 * Declares two shared routed UI commands, Install and Uninstall, that command bindings can attach
 * handlers to.
 */
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    public static class FullTextCommands
    {
        public static RoutedUICommand Install = new RoutedUICommand();
        public static RoutedUICommand Uninstall = new RoutedUICommand();
    }
}
