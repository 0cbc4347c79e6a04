/*
 * Member names are the root names that SplitRegistryPath parses from the first segment of a full
 * registry path.
 */
namespace BraneDex.Lib.RegEdit
{
    public enum RootRegistryKeysEnum
    {
        HKEY_CLASSES_ROOT,
        HKEY_CURRENT_CONFIG,
        HKEY_CURRENT_USER,
        HKEY_DYN_DATA, 
        HKEY_LOCAL_MACHINE,
        HKEY_PERFORMANCE_DATA, 
        HKEY_USERS 
    }
}
