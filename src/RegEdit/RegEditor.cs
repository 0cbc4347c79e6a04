/*
 * Reads, writes and deletes registry values addressed either by a root-key enum plus a subkey
 * path, or by one full path whose first segment names the root. The full-path overloads validate
 * the string, split off the root with SplitRegistryPath and pass the root and the remainder to the
 * enum-based overloads. Reads open keys read-only, deletes open them writable, and writes create a
 * missing subkey path.
 */
using System;
using Microsoft.Win32;

namespace BraneDex.Lib.RegEdit
{
    public static class RegEditor
    {
        /// <summary>
        /// Maps each enum member to the matching predefined root key from Microsoft.Win32.Registry;
        /// a value outside the enum reaches the throw.
        /// </summary>
        private static RegistryKey GetRegistryKey(RootRegistryKeysEnum rootRegistryKey)
        {
            switch (rootRegistryKey)
            {
                case RootRegistryKeysEnum.HKEY_CLASSES_ROOT:  return Registry.ClassesRoot;
                case RootRegistryKeysEnum.HKEY_CURRENT_CONFIG: return Registry.CurrentConfig;
                case RootRegistryKeysEnum.HKEY_CURRENT_USER: return Registry.CurrentUser;
                case RootRegistryKeysEnum.HKEY_DYN_DATA: return Registry.DynData; 
                case RootRegistryKeysEnum.HKEY_LOCAL_MACHINE: return Registry.LocalMachine;
                case RootRegistryKeysEnum.HKEY_PERFORMANCE_DATA: return Registry.PerformanceData;
                case RootRegistryKeysEnum.HKEY_USERS:  return Registry.Users; 
            }
            
            throw new BraneDexLibraryException($"GetRegistryKey not implement for {rootRegistryKey}");
        }

        /// <summary>
        /// Cuts the leading root name off a full path in place and returns it as the enum.
        /// Splitting into at most two parts keeps the rest intact: HKEY_CURRENT_USER\Software\X
        /// yields HKEY_CURRENT_USER and leaves registryPath as Software\X, while a bare HKEY_USERS
        /// leaves it empty.
        /// </summary>
        private static RootRegistryKeysEnum SplitRegistryPath(ref string registryPath)
        {
            if(registryPath.IsNullOrWhiteSpace()) throw new ArgumentNullException(nameof(registryPath));

            char[] separator = { '\\'};
            string[] parts;
            RootRegistryKeysEnum result;

            parts = registryPath.Split(separator, 2);

            if (EnumExtensions.TryParse(parts[0], out result))
            {
                if (2 == parts.Length)
                {
                    registryPath = parts[1];
                }
                else
                {
                    registryPath = string.Empty;
                }
                return result;
            }

            var rootRegistryKeys = string.Join(", ", Enum.GetNames(typeof(RootRegistryKeysEnum)));

            throw new ArgumentException($"registryPath must begin with one of the root registry keys ({rootRegistryKeys})",
                nameof(registryPath));
        }

        public static RegistryKey GetRegistryKey(RootRegistryKeysEnum rootRegistryKey, string registryPath = null,  bool writable = true)
        {
            var rootKey = GetRegistryKey(rootRegistryKey);

            // A null, empty or blank subkey path returns the root key itself, which is what a full
            // path naming only a root produces.
            if (registryPath.IsNullOrWhiteSpace()) 
            {
                return rootKey;
            }

            // OpenSubKey returns null when the subkey does not exist, so callers must handle a
            // null key; callers that only read should pass writable as false.
            var key = rootKey.OpenSubKey(registryPath, writable);

            return key;
        }

        public static RegistryKey GetRegistryKey(string registryPath, bool writable = true)
        {
            if (registryPath.IsNullOrWhiteSpace()) throw new ArgumentNullException(nameof(registryPath));
            
            var rootRegistryKey = SplitRegistryPath(ref registryPath);

            return GetRegistryKey(rootRegistryKey, registryPath, writable);
        }

        public static object GetRegistryValue(RegistryKey key, string name, RegistryValueKind valueKind)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (name.IsNullOrWhiteSpace()) throw new ArgumentNullException(nameof(name));

            // GetValue without a default yields null for a missing value, and that null is passed
            // on rather than treated as an error; only a present value is checked for its kind.
            var result = key.GetValue(name);

            if (result == null)
            {
                return null;
            }

            var actualValueKind = key.GetValueKind(name);

            if (valueKind == actualValueKind)
            {
                return result;
            }

            // A value stored with a different kind, such as a string where DWord was asked for,
            // raises BadRegistryValueException naming both kinds.
            throw new BadRegistryValueException($"Invalid value kind for value {name} in {key.Name}. Expected {valueKind.GetName()}, return {actualValueKind.GetName()}.");
        }

        public static object GetRegistryValue(RootRegistryKeysEnum rootRegistryKey, string registryPath, string name, RegistryValueKind valueKind)
        {
            using (var key = GetRegistryKey(rootRegistryKey, registryPath, false))
            {
                if (key == null) return null;

                return GetRegistryValue(key, name, valueKind);
            }
        }

        public static object GetRegistryValue(string registryPath, string name, RegistryValueKind valueKind)
        {
            if (registryPath.IsNullOrWhiteSpace()) throw new ArgumentNullException(nameof(registryPath));

            var rootRegistryKey = SplitRegistryPath(ref registryPath);

            return GetRegistryValue(rootRegistryKey, registryPath, name, valueKind);
        }

        public static void SetRegistryValue(RootRegistryKeysEnum rootRegistryKey, string registryPath, string name,
                                            object value,
                                            RegistryValueKind valueKind = RegistryValueKind.Unknown)
        {
            // CreateSubKey opens the path writable and creates any missing subkeys on the way, so
            // the key does not need to exist beforehand.
            using (var key = GetRegistryKey(rootRegistryKey)
                .CreateSubKey(registryPath))
            {
                // With the default Unknown kind, SetValue without a kind infers the registry kind from
                // the value's runtime type, for example String for a string and DWord for an int.
                if (valueKind == RegistryValueKind.Unknown)
                {
                    key.SetValue(name, value);
                }
                else
                {
                    key.SetValue(name, value, valueKind);
                }
            }
        }

        public static void SetRegistryValue(string registryPath, string name,
                                            object value,
                                            RegistryValueKind valueKind = RegistryValueKind.Unknown)
        {
            if (registryPath.IsNullOrWhiteSpace()) throw new ArgumentNullException(nameof(registryPath));

            var rootRegistryKey = SplitRegistryPath(ref registryPath);

            SetRegistryValue(rootRegistryKey, registryPath, name, value, valueKind);
        }

        public static void DeleteRegistryValue(RootRegistryKeysEnum rootRegistryKey, string registryPath, string name)
        {
            using (var key = GetRegistryKey(rootRegistryKey, registryPath))
            {
                // Deleting from a subkey that does not exist does nothing.
                if (key == null) return;

                // Passing false makes a missing value a no-op instead of an exception.
                key.DeleteValue(name, false );
            }
        }

        public static void DeleteRegistryValue(string registryPath, string name)
        {
            if (registryPath.IsNullOrWhiteSpace()) throw new ArgumentNullException(nameof(registryPath));

            var rootRegistryKey = SplitRegistryPath(ref registryPath);

            DeleteRegistryValue(rootRegistryKey, registryPath, name);
        }
    }
}
