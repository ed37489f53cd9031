/*
 * Stores the AI assistant summary language as a DWORD under a per-user registry key and reads it
 * back. It falls back to English when the value is absent, not an int, or outside the enum. A read
 * that throws also rewrites the stored value as English.
 */
using Microsoft.Win32;

namespace ZenlaNia.Desktop;

public static class AiAssistantSummaryLanguage
{
    private const string REGISTRY_PATH = @"Software\ZenlaNia Software\Citavi 7";
    private const string AI_ASSISTANT_LANGUAGE_KEY_NAME = "AiAssistantSummaryLanguage";

    public static string ValueString => AiAssistantSummaryLanguage.Value.ToString();

    public static Language Value
    {
        set
        {
            // CreateSubKey opens the key or creates it, so the first write needs no separate
            // setup.
            var key = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);
            key?.SetValue(AI_ASSISTANT_LANGUAGE_KEY_NAME, (int)value, RegistryValueKind.DWord);
        }
        get
        {
            try
            {
                var value = Registry.CurrentUser.OpenSubKey(REGISTRY_PATH, false)
                                                ?.GetValue(AI_ASSISTANT_LANGUAGE_KEY_NAME, null);
                // A value stored as a string or another non-int kind fails this check and yields
                // English without being rewritten; only an exception triggers the rewrite below.
                if (value is int intValue)
                {
                    // For example, a stored 9 is not a defined member, so the getter returns
                    // English.
                    if (System.Enum.IsDefined(typeof(Language), intValue))
                    {
                        return (Language)intValue;
                    }
                }
            }
            catch
            {
                // Write to registry to fix wrong key value.
                var key = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);
                key?.SetValue(AI_ASSISTANT_LANGUAGE_KEY_NAME, (int)Language.English, RegistryValueKind.DWord);
            }

            return Language.English;
        }
    }

    public static int ValueInt => (int)Value;

    public enum Language
    {
        English = 0,
        French = 1,
        German = 2,
        Italian = 3,
        Polish = 4,
        Portuguese = 5,
        Spanish = 6,
        Japanese = 7
    }
}
