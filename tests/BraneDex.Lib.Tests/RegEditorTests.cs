/*
 * Writes, reads and deletes values through RegEditor under a test key that the constructor deletes
 * before every test. It checks the overloads that take a full path or a root enum with a subpath,
 * that writes and deletes reach Mono's registry file on disk, and the failures for a wrong kind,
 * an unknown root and a missing key.
 */
using System;
using System.IO;
using BraneDex.Lib.RegEdit;
using Microsoft.Win32;
using Xunit;

namespace BraneDex.Lib.Tests
{
    /// <summary>
    /// Job 9, on a key of its own under HKEY_CURRENT_USER that each test starts without.
    /// </summary>
    public class RegEditorTests
    {
        /// <summary>
        /// A full path with the root name first, as the string overloads take it.
        /// </summary>
        private const string Path = @"HKEY_CURRENT_USER\Software\BraneDexTests";

        public RegEditorTests()
        {
            // false means no exception is thrown when the key is already missing, such as on the
            // first run.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\BraneDexTests", false);
        }

        [Fact]
        public void WritesReadsAndDeletesValues()
        {
            RegEditor.SetRegistryValue(Path, "s", "text", RegistryValueKind.String);
            // No kind is passed, and the value still reads back as a DWord of 42.
            RegEditor.SetRegistryValue(Path, "n", 42);
            // The root-enum overload takes the root and the subpath as separate arguments, and it
            // writes into the same key as the string path.
            RegEditor.SetRegistryValue(RootRegistryKeysEnum.HKEY_CURRENT_USER, @"Software\BraneDexTests", "b", new byte[] { 1, 2 }, RegistryValueKind.Binary);

            Assert.NotNull(RegEditor.GetRegistryKey(Path, false));
            Assert.Equal("text", RegEditor.GetRegistryValue(Path, "s", RegistryValueKind.String));
            Assert.Equal(42, RegEditor.GetRegistryValue(Path, "n", RegistryValueKind.DWord));
            Assert.Equal(new byte[] { 1, 2 }, RegEditor.GetRegistryValue(Path, "b", RegistryValueKind.Binary));

            // Closing the key after each write and delete saves it to Mono's registry file at once.
            string file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                 ".mono", "registry", "CurrentUser", "software", "branedextests", "values.xml");
            Assert.Contains(">text<", File.ReadAllText(file));

            RegEditor.DeleteRegistryValue(Path, "s");

            // A deleted value reads back as null, not as an exception.
            Assert.Null(RegEditor.GetRegistryValue(Path, "s", RegistryValueKind.String));
            Assert.DoesNotContain(">text<", File.ReadAllText(file));
        }

        [Fact]
        public void WrongKindBadRootAndMissingKey()
        {
            RegEditor.SetRegistryValue(Path, "s", "text");

            // Reading a string value as a DWord throws BadRegistryValueException.
            Assert.Throws<BadRegistryValueException>(() => RegEditor.GetRegistryValue(Path, "s", RegistryValueKind.DWord));
            // A root name that is not known throws ArgumentException.
            Assert.Throws<ArgumentException>(() => RegEditor.GetRegistryValue(@"HKEY_NOWHERE\Software", "s", RegistryValueKind.String));
            // A key that does not exist gives null instead of an exception.
            Assert.Null(RegEditor.GetRegistryValue(Path + @"\Missing", "s", RegistryValueKind.String));
        }
    }
}
