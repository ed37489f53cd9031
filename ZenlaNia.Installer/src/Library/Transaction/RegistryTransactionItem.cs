using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace ZenlaNia.Installer.Library.Transaction
{
    /// <summary>
    /// Creates one registry key with string and integer values. Uninstall deletes only those
    /// values, and the key only when it is then empty.
    /// </summary>
    class RegistryTransactionItem : TransactionItem
    {
        private RegistryKey _rootKey;
        private string _subKey;
        private RegistryKey _subKeyRKey;

        /// <summary>
        /// Value names are unique because they come from dictionary keys; an empty name stands for
        /// the key's default value.
        /// </summary>
        private Dictionary<string, string> _keyValueStringPair = new Dictionary<string, string>();
        private Dictionary<string, int> _keyValueIntPair = new Dictionary<string, int>();

        /// <summary>
        /// Erstellt ein RegistryTransactionItem zur Installation mit Int und String Values.
        /// </summary>
        /// <param name="rootKey">Der übergeordneten RegistryKey unter dem der SubKey erstellt werden soll.</param>
        /// <param name="subKey">Der Schlüssel der angelegt werden soll.</param>
        /// <param name="keyValueStringPair">Die Values, denen wiederum Value-Werte zugeordnet werden können.</param>
        internal RegistryTransactionItem(RegistryKey rootKey, string subKey, Dictionary<string, string> keyValueStringPair, Dictionary<string, int> keyValueIntPair)
        {
            // The entries are copied, so later changes to the caller's dictionaries do not affect
            // this item. Null dictionaries throw here.
            foreach (var item in keyValueIntPair.Keys)
            {
                this._keyValueIntPair.Add(item, keyValueIntPair[item]);
            }

            foreach (var item in keyValueStringPair.Keys)
            {
                this._keyValueStringPair.Add(item, keyValueStringPair[item]);
            }

            this._rootKey = rootKey;
            this._subKey = subKey;
            // Example: HKEY_CLASSES_ROOT and ".abc" give "HKEY_CLASSES_ROOT\.abc".
            this.Description = string.Format(@"{0}\{1}", this._rootKey.Name, this._subKey);
        }

        /// <summary>
        /// Erstellt ein RegistryTransactionItem zur Installation unter Ausschluss von Int Values.
        /// </summary>
        /// <param name="rootKey">Der übergeordneten RegistryKey unter dem der SubKey erstellt werden soll.</param>
        /// <param name="subKey">Der Schlüssel der angelegt werden soll.</param>
        /// <param name="keyValuePair">Die Values, denen wiederum Value-Werte zugeordnet werden können.</param>
        internal RegistryTransactionItem(RegistryKey rootKey, string subKey, Dictionary<string, string> keyValuePair)
        {
            foreach (var item in keyValuePair.Keys)
            {
                this._keyValueStringPair.Add(item, keyValuePair[item]);
            }

            this._rootKey = rootKey;
            this._subKey = subKey;
            this.Description = string.Format(@"{0}\{1}", this._rootKey.Name, this._subKey);
        }

        /// <summary>
        /// Erstellt ein RegistryTransactionItem zur Installation unter Ausschluss von String Values.
        /// </summary>
        /// <param name="rootKey">Der übergeordneten RegistryKey unter dem der SubKey erstellt werden soll.</param>
        /// <param name="subKey">Der Schlüssel der angelegt werden soll.</param>
        /// <param name="keyValuePair">Die Values, denen wiederum Value-Werte zugeordnet werden können.</param>
        internal RegistryTransactionItem(RegistryKey rootKey, string subKey, Dictionary<string, int> keyValuePair)
        {
            foreach (var item in keyValuePair.Keys)
            {
                this._keyValueIntPair.Add(item, keyValuePair[item]);
            }

            this._rootKey = rootKey;
            this._subKey = subKey;
            this.Description = string.Format(@"{0}\{1}", this._rootKey.Name, this._subKey);
        }

        /// <summary>
        /// Führt keine Aufgabe aus. RegistryTransactionItems sind reaydonly.        
        /// </summary>
        internal override void CleanUp()
        {

        }

        /// <summary>
        /// Erstellt den Schlüssel und alle untergeordneten Values.        
        /// </summary>
        internal override Exception Commit()
        {
            try
            {
                // CreateSubKey opens an existing key for writing or creates it with any missing
                // parents.
                this._subKeyRKey = this._rootKey.CreateSubKey(_subKey);
                Diagnostics.Trace(this._subKeyRKey.Name, "Open/Create RegKey");

                foreach (string item in this._keyValueStringPair.Keys)
                {
                    Diagnostics.Trace(this._keyValueStringPair[item], item);
                    // A string argument is written as REG_SZ.
                    this._subKeyRKey.SetValue(item, this._keyValueStringPair[item]);
                }

                foreach (string item in this._keyValueIntPair.Keys)
                {
                    Diagnostics.Trace(this._keyValueIntPair[item].ToString(), item);
                    // An int argument is written as REG_DWORD.
                    this._subKeyRKey.SetValue(item, this._keyValueIntPair[item]);
                }
            }
            catch (Exception ex)
            {
                // A failure leaves the key with only the values written so far; Commit returns
                // the exception.
                Diagnostics.Trace(ex);
                return ex;
            }

            return null;
        }

        /// <summary>
        /// Erstellt die Registry Keys und die Direktimport-Values
        /// </summary>               
        internal static List<TransactionItem> CreateDirectImportItems(String name, String extension, String displayName,
            String contentType, String command, String mimeString)
        {
            // The order matters: the collection uninstalls in reverse, so the MIME key and then
            // command, open and shell are removed before the file type key. Each key is therefore
            // empty by the time it is checked.
            List<TransactionItem> Items = new List<TransactionItem>();
            RegistryTransactionItem Item;
            Dictionary<string, string> KeyValuePair = new Dictionary<string, string>();


            // Create the extension key.
            KeyValuePair.Add(string.Empty, name);
            // The extension key's default value names the file type key created next, which links
            // the extension to its open command.
            KeyValuePair.Add(@"Content Type", contentType);
            Item = new RegistryTransactionItem(Registry.ClassesRoot, extension, KeyValuePair);
            Items.Add(Item);

            // Create the file type key.
            KeyValuePair = new Dictionary<string, string>();
            KeyValuePair.Add(string.Empty, displayName);
            Item = new RegistryTransactionItem(Registry.ClassesRoot, name, KeyValuePair);
            Items.Add(Item);

            // Create the file type\Shell key.
            KeyValuePair = new Dictionary<string, string>();
            // Empty value sets: these items only create the intermediate keys, and on uninstall
            // delete them once they are empty.
            Item = new RegistryTransactionItem(Registry.ClassesRoot, name + "\\shell", KeyValuePair);
            Items.Add(Item);

            // Create the file type\Shell Open key.
            KeyValuePair = new Dictionary<string, string>();
            Item = new RegistryTransactionItem(Registry.ClassesRoot, name + "\\shell\\open", KeyValuePair);
            Items.Add(Item);

            // Create the file type\Shell Open command key.
            KeyValuePair = new Dictionary<string, string>();
            KeyValuePair.Add(string.Empty, command);
            Item = new RegistryTransactionItem(Registry.ClassesRoot, name + "\\shell\\open\\command", KeyValuePair);
            Items.Add(Item);

            // Create the MIME-Settings
            KeyValuePair = new Dictionary<string, string>();
            // The extension is stored upper-cased, e.g. ".abc" becomes ".ABC".
            KeyValuePair.Add(@"Extension", extension.ToUpper());
            Item = new RegistryTransactionItem(Registry.ClassesRoot, mimeString, KeyValuePair);
            Items.Add(Item);

            return Items;
        }

        /// <summary>
        /// Führt kein Rollback aus. Alle Schlüssel werden in der Transaction normalerweise erst am Ende committed. Treten zuvor Fehler auf, gibt es
        /// nichts rückgängig zu machen. Keine Commits, kein Rollback.
        /// </summary>        
        internal override bool Rollback()
        {
            // Always true, so the collection's rollback never stops at a registry item.
            return true;
        }

        /// <summary>
        /// Löscht den Schlüssel, sofern er existiert.        
        /// </summary>
        internal override bool Uninstall()
        {
            try
            {
                // CreateSubKey is used to get a writable handle; a missing key is created here and
                // deleted again below, since it is empty.
                RegistryKey WriteKey = this._rootKey.CreateSubKey(this._subKey);

                // DeleteValue with false does not throw for values that are already gone.
                foreach (string item in this._keyValueStringPair.Keys)                
                    WriteKey.DeleteValue(item, false);

                foreach (string item in this._keyValueIntPair.Keys)                
                    WriteKey.DeleteValue(item, false);

                // Values or child keys added by others keep the key in place, and Uninstall still
                // returns true.
                if (WriteKey.SubKeyCount == 0 && WriteKey.ValueCount == 0)
                    this._rootKey.DeleteSubKey(this._subKey);
            }
            catch (Exception ex)
            {
                Diagnostics.Trace(ex);
                return false;
            }

            return true;
        }


    }
}
