/*
 * Registry cleanup helpers that tolerate failure: one empties the open command of a file type only
 * if that command names a particular executable, the other removes a whole subtree. Both swallow
 * every exception, so callers never see whether anything changed.
 */
using Microsoft.Win32;
using System;

namespace ZenlaNia.Installer.Library
{
    static class RegistryUtil
    {
        static internal void DeleteDirectImportKey(string name)
        {
            try
            {

                // Opens the command key writable; if it is missing, the resulting null access
                // throws and is swallowed.
                using (RegistryKey CommandKey = Registry.ClassesRoot.OpenSubKey(name + "\\shell\\open\\command", true))
                {
                    string CommandValue = (string)CommandKey.GetValue(string.Empty, string.Empty);
                    // The match is case-sensitive, so a command naming the executable with other
                    // casing is left alone.
                    if (CommandValue.IndexOf("Citavi.exe") != -1)
                    {
                        // Only the default value is emptied; the key itself stays.
                        CommandKey.SetValue(string.Empty, string.Empty);
                    }
                }
            }
            catch
            {
            }
        }

        static internal void DeleteSubKeyTree(RegistryKey rootKey, string subKey)
        {
            try
            {
                // Removes the subkey with all its children.
                rootKey.DeleteSubKeyTree(subKey);
            }
            catch
            {
                // Wenn der Schlüssel nicht vorhanden ist, Exception abfangen 
            }

        }


    }
}
