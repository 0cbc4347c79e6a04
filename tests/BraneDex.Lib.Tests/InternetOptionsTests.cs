/*
 * Drives the InternetOptions setters and getters against the HKEY_CURRENT_USER Internet Settings
 * keys, then reads the raw values back through RegEditor to see which bits each setter touched.
 * Each test first writes the values it depends on, through SeedConnections or direct writes, so
 * the result does not depend on what earlier tests or the machine left behind. The settings live
 * in three places: the SecureProtocols DWORD bitmask, the byte at index 8 of the two LAN
 * connection blobs, and the Flags value of each zone key. The last test seeds every setting to its
 * opposite and checks what SetUpSsl leaves.
 */
using System;
using BraneDex.Lib.RegEdit;
using Microsoft.Win32;
using Xunit;
using Advanced = BraneDex.Lib.RegEdit.InternetOptions.Additionally;
using Lan = BraneDex.Lib.RegEdit.InternetOptions.Connectivity;
using RefreshMode = BraneDex.Lib.RegEdit.InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum;
using Zones = BraneDex.Lib.RegEdit.InternetOptions.ZonesEnum;

namespace BraneDex.Lib.Tests
{
    /// <summary>
    /// Jobs 11-17 on Mono's registry and the urlmon stand-in of stubs/; each test writes the
    /// values it reads first.
    /// </summary>
    public class InternetOptionsTests
    {
        /// <summary>
        /// A full path that starts with the root name, which is the form the string-path RegEditor
        /// overloads take.
        /// </summary>
        private const string Settings = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        private const string Connections = Settings + @"\Connections";

        private static object Get(string path, string name, RegistryValueKind kind)
        {
            return RegEditor.GetRegistryValue(path, name, kind);
        }

        /// <summary>
        /// Writes both LAN values with byte 9 set to the given bits, and a script address.
        /// </summary>
        private static void SeedConnections(byte bits)
        {
            // Twelve bytes, so that index 8 exists while every other byte stays zero.
            byte[] value = new byte[12];
            // Index 8 is byte 9. In this byte, 8 is automatic detection and 4 is the configuration
            // script: clearing detection from 1|4|8 leaves 5, and then clearing the script leaves
            // 1.
            value[8] = bits;
            RegEditor.SetRegistryValue(Connections, "DefaultConnectionSettings", value, RegistryValueKind.Binary);
            RegEditor.SetRegistryValue(Connections, "SavedLegacySettings", value, RegistryValueKind.Binary);
            // An address is written so the test can see that turning the script off deletes it.
            RegEditor.SetRegistryValue(Settings, "AutoConfigURL", "http://localhost/proxy.pac");
        }

        [Fact]
        public void Protocols_TurnOnAndOff_KeepOtherBits()
        {
            // The setter and the getter of a protocol are overloads with the same name, paired
            // with the SecureProtocols bit that each one owns.
            var protocols = new (Action<bool> Set, Func<bool?> Get, int Bit)[]
            {
                (Advanced.Ssl20, Advanced.Ssl20, 0x08),
                (Advanced.Ssl30, Advanced.Ssl30, 0x20),
                (Advanced.Tls10, Advanced.Tls10, 0x80)
            };
            foreach (var protocol in protocols)
            {
                // 0xA00 sets bits no protocol here owns, so the test can see that the setters keep
                // them. For SSL 3.0, turning it on gives 0xA00 | 0x20 = 0xA20.
                RegEditor.SetRegistryValue(Settings, "SecureProtocols", 0xA00, RegistryValueKind.DWord);

                protocol.Set(true);
                Assert.True(protocol.Get());
                Assert.Equal(0xA00 | protocol.Bit, Get(Settings, "SecureProtocols", RegistryValueKind.DWord));

                protocol.Set(false);
                Assert.False(protocol.Get());
                Assert.Equal(0xA00, Get(Settings, "SecureProtocols", RegistryValueKind.DWord));

                // Turning one off with no value written leaves the other protocols unwritten too.
                RegEditor.DeleteRegistryValue(Settings, "SecureProtocols");
                protocol.Set(false);
                // With no SecureProtocols value at all, the getter gives null rather than false.
                Assert.Null(protocol.Get());
            }
        }

        [Fact]
        public void AdvancedChecks_SetAndReadBack()
        {
            var checks = new (Action<bool> Set, Func<bool?> Get)[]
            {
                (Advanced.WarnAboutCertificateAddressMismatch, Advanced.WarnAboutCertificateAddressMismatch),
                (Advanced.CheckForSignaturesOnDownloadedPrograms, Advanced.CheckForSignaturesOnDownloadedPrograms),
                (Advanced.CheckForPublishersCertificateRevocation, Advanced.CheckForPublishersCertificateRevocation),
                (Advanced.CheckForServerCertificateRevocation, Advanced.CheckForServerCertificateRevocation)
            };
            foreach (var check in checks)
            {
                // Set to false first, so that the later true is known to come from the setter and
                // not from an earlier state.
                check.Set(false);
                Assert.False(check.Get());
                check.Set(true);
                Assert.True(check.Get());
            }

            // A string the getter does not accept makes it throw ArgumentException instead of
            // giving null.
            RegEditor.SetRegistryValue(@"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Download", "CheckExeSignatures", "maybe");
            Assert.Throws<ArgumentException>(() => Advanced.CheckForSignaturesOnDownloadedPrograms());
        }

        [Fact]
        public void Lan_AutoDetectAndScript_TurnOffAndOnThroughByteNine()
        {
            // 1 | 4 | 8 = 13, so both detection and the script start on.
            SeedConnections(1 | 4 | 8);

            Assert.True(Lan.AutomaticallyDetectSettings());
            Lan.AutomaticallyDetectSettings(false);
            Assert.False(Lan.AutomaticallyDetectSettings());
            // Turning detection off clears bit 8 in SavedLegacySettings too, leaving 13 - 8 = 5.
            Assert.Equal(1 | 4, ((byte[])Get(Connections, "SavedLegacySettings", RegistryValueKind.Binary))[8]);

            Assert.True(Lan.UseAutomaticConfigurationScript());
            Lan.UseAutomaticConfigurationScript(false);
            Assert.False(Lan.UseAutomaticConfigurationScript());
            // With the script off as well, bit 4 goes too, and only bit 1 is left.
            Assert.Equal(1, ((byte[])Get(Connections, "DefaultConnectionSettings", RegistryValueKind.Binary))[8]);
            // Turning the script off also deletes the AutoConfigURL value.
            Assert.Null(Get(Settings, "AutoConfigURL", RegistryValueKind.String));

            Lan.AutomaticallyDetectSettings(true);
            Lan.UseAutomaticConfigurationScript(true);
            Assert.True(Lan.AutomaticallyDetectSettings());
            Assert.True(Lan.UseAutomaticConfigurationScript());
        }

        [Fact]
        public void Lan_MissingOrShortValues_Throw()
        {
            SeedConnections(8);
            // Five bytes is too short to reach index 8, so the getter throws
            // BadRegistryValueException.
            RegEditor.SetRegistryValue(Connections, "SavedLegacySettings", new byte[5], RegistryValueKind.Binary);
            Assert.Throws<BadRegistryValueException>(() => Lan.AutomaticallyDetectSettings());

            RegEditor.DeleteRegistryValue(Connections, "DefaultConnectionSettings");
            // The setter also throws when the value it must change is missing, rather than
            // creating it.
            Assert.Throws<BadRegistryValueException>(() => Lan.UseAutomaticConfigurationScript(false));
        }

        [Fact]
        public void General_EachPageRefreshMode_SetAndReadBack()
        {
            // Goes through every defined mode, so any mode that fails to round-trip shows up.
            foreach (RefreshMode mode in Enum.GetValues(typeof(RefreshMode)))
            {
                InternetOptions.General.CheckForNewerVersionsOfStoredPages(mode);
                Assert.Equal(mode, InternetOptions.General.CheckForNewerVersionsOfStoredPages());
            }
        }

        [Fact]
        public void Security_MachineOnlyPolicyAndZoneHttpsVerification()
        {
            // The key named 2 is the one that TrustedSitesZone reads and writes in this test.
            const string zonePath = Settings + @"\Zones\2";

            InternetOptions.Security.SecurityZonesUseOnlyMachine(true);
            Assert.True(InternetOptions.Security.SecurityZonesUseOnlyMachine());
            InternetOptions.Security.SecurityZonesUseOnlyMachine(false);
            Assert.False(InternetOptions.Security.SecurityZonesUseOnlyMachine());

            // 0x43 lacks the 0x4 bit. Turning verification on gives 0x47, and turning it off gives
            // 0x43 again, so the other bits are kept.
            RegEditor.SetRegistryValue(zonePath, "Flags", 0x43, RegistryValueKind.DWord);
            InternetOptions.Security.RequireServerVerificationForAllSitesInThisZone(Zones.TrustedSitesZone, true);
            Assert.True(InternetOptions.Security.RequireServerVerificationForAllSitesInThisZone(Zones.TrustedSitesZone));
            Assert.Equal(0x47, Get(zonePath, "Flags", RegistryValueKind.DWord));
            InternetOptions.Security.RequireServerVerificationForAllSitesInThisZone(Zones.TrustedSitesZone, false);
            Assert.False(InternetOptions.Security.RequireServerVerificationForAllSitesInThisZone(Zones.TrustedSitesZone));
            Assert.Equal(0x43, Get(zonePath, "Flags", RegistryValueKind.DWord));
        }

        [Fact]
        public void Security_SitesAddedMovedAndRemoved_InvalidSiteThrows()
        {
            string[] sites = { "http://a.example", "https://b.example" };
            // Removed first, so sites left over from an earlier run do not change the result.
            InternetOptions.Security.RemoveSitesFromZone(Zones.TrustedSitesZone, sites);

            InternetOptions.Security.AddSitesToZone(Zones.TrustedSitesZone, sites);
            // A URL with a path still matches a site that was added without one.
            Assert.Equal(Zones.TrustedSitesZone, InternetOptions.Security.GetSiteZone("http://a.example/page"));
            Assert.Equal(Zones.TrustedSitesZone, InternetOptions.Security.GetSiteZone(sites[1]));

            // Adding a site to another zone moves it there, and a lookup then gives the new zone.
            InternetOptions.Security.AddSitesToZone(Zones.RestrictedSitesZone, new[] { sites[0] });
            Assert.Equal(Zones.RestrictedSitesZone, InternetOptions.Security.GetSiteZone(sites[0]));

            InternetOptions.Security.RemoveSitesFromZone(Zones.RestrictedSitesZone, new[] { sites[0] });
            // Once removed, the site falls back to InternetZone.
            Assert.Equal(Zones.InternetZone, InternetOptions.Security.GetSiteZone(sites[0]));
            // A site without a scheme is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => InternetOptions.Security.GetSiteZone("a.example"));
        }

        [Fact]
        public void SetUpSsl_LeavesEachSettingAsItSays_ThrowsWithoutLanValues()
        {
            // Each setting is seeded to the opposite of what SetUpSsl should leave, so a setting
            // it skipped would show up.
            SeedConnections(1 | 4 | 8);
            RegEditor.SetRegistryValue(Settings + @"\Zones\2", "Flags", 0x47, RegistryValueKind.DWord);
            RegEditor.SetRegistryValue(Settings, "SecureProtocols", 0, RegistryValueKind.DWord);
            Advanced.WarnAboutCertificateAddressMismatch(false);
            Advanced.CheckForSignaturesOnDownloadedPrograms(true);
            Advanced.CheckForPublishersCertificateRevocation(true);
            Advanced.CheckForServerCertificateRevocation(true);
            string[] sites = { "http://certportal.example", "https://certportal.example" };
            InternetOptions.Security.AddSitesToZone(Zones.RestrictedSitesZone, sites);

            InternetOptions.SetUpSsl();

            Assert.Equal(RefreshMode.EVERY_VISIT_TO_THE_PAGE, InternetOptions.General.CheckForNewerVersionsOfStoredPages());
            Assert.True(Advanced.Ssl20() & Advanced.Ssl30() & Advanced.Tls10() & Advanced.WarnAboutCertificateAddressMismatch());
            Assert.False(Advanced.CheckForSignaturesOnDownloadedPrograms() | Advanced.CheckForPublishersCertificateRevocation() | Advanced.CheckForServerCertificateRevocation());
            // 0x47 had the 0x4 bit set, and SetUpSsl turns verification off.
            Assert.False(InternetOptions.Security.RequireServerVerificationForAllSitesInThisZone(Zones.TrustedSitesZone));
            // SetUpSsl moves these two sites from RestrictedSitesZone to TrustedSitesZone.
            Assert.Equal(Zones.TrustedSitesZone, InternetOptions.Security.GetSiteZone(sites[0]));
            Assert.Equal(Zones.TrustedSitesZone, InternetOptions.Security.GetSiteZone(sites[1]));
            Assert.False(Lan.AutomaticallyDetectSettings());
            Assert.False(Lan.UseAutomaticConfigurationScript());

            RegEditor.DeleteRegistryValue(Connections, "DefaultConnectionSettings");
            RegEditor.DeleteRegistryValue(Connections, "SavedLegacySettings");
            // With both LAN values gone, SetUpSsl throws BadRegistryValueException when it tries
            // to change byte 9.
            Assert.Throws<BadRegistryValueException>(() => InternetOptions.SetUpSsl());
        }
    }
}
