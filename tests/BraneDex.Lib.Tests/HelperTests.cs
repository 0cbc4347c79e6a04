/*
 * Covers the enum helpers (name, flag test, parsing), the ErrorList behind IErrors, the
 * null-tolerant IsNullOrWhiteSpace extension, and the GetDescription labels, including the edge
 * cases where each one fails or gives null.
 */
using System;
using System.Linq;
using BraneDex.Lib.Errors;
using BraneDex.Lib.RegEdit;
using Xunit;
using Protocols = BraneDex.Lib.RegEdit.InternetOptions.SecureProtocolsEnum;
using Zones = BraneDex.Lib.RegEdit.InternetOptions.ZonesEnum;
using RefreshMode = BraneDex.Lib.RegEdit.InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum;

namespace BraneDex.Lib.Tests
{
    /// <summary>
    /// Jobs 6, 7, 8 and 10: the enum, error list, string and label helpers.
    /// </summary>
    public class HelperTests
    {
        [Fact]
        public void EnumExtensions_NameFlagAndParse()
        {
            Protocols parsed;

            Assert.Equal("TLS_1_0", Protocols.TLS_1_0.GetName());
            // The combined value SSL_3_0 | TLS_1_0 holds the TLS_1_0 bit, while SSL_3_0 on its own
            // does not.
            Assert.True(EnumExtensions.HasFlag(Protocols.SSL_3_0 | Protocols.TLS_1_0, Protocols.TLS_1_0));
            Assert.False(EnumExtensions.HasFlag(Protocols.SSL_3_0, Protocols.TLS_1_0));
            Assert.True(EnumExtensions.TryParse("SSL_2_0", out parsed));
            Assert.Equal(Protocols.SSL_2_0, parsed);
            // On this flags enum, a comma list with spaces parses to the OR of the named values.
            Assert.True(EnumExtensions.TryParse("SSL_3_0, TLS_1_0", out parsed));
            Assert.Equal(Protocols.SSL_3_0 | Protocols.TLS_1_0, parsed);
            // A numeric string parses to the value with that number. Here 128 is TLS_1_0, the 0x80
            // bit that the registry tests also use for TLS 1.0.
            Assert.True(EnumExtensions.TryParse("128", out parsed));
            Assert.Equal(Protocols.TLS_1_0, parsed);
        }

        [Fact]
        public void EnumExtensions_NonFlagsEnum_ListFailsAndHasFlagThrows()
        {
            Zones zone;

            // ZonesEnum is not a flags enum, so a comma list is rejected with false rather than
            // combined.
            Assert.False(EnumExtensions.TryParse("TrustedSitesZone,InternetZone", out zone));
            // Asking for a flag on a non-flags enum throws instead of giving false.
            Assert.Throws<ArgumentException>(() => EnumExtensions.HasFlag(Zones.InternetZone, Zones.TrustedSitesZone));
        }

        [Fact]
        public void ErrorList_ReadsBackWhatWasCollected()
        {
            IErrors errors = new ErrorList();
            Exception cause = new InvalidOperationException();

            Assert.False(errors.HasErrors);
            // An empty list gives null for both the first and the last error, not an exception.
            Assert.Null(errors.GetFirstError());
            Assert.Null(errors.GetLastError());

            // An error may carry an exception. The second one is added without one, and only its
            // message is read back.
            errors.AddError("a", cause);
            errors.AddError("b");

            Assert.True(errors.HasErrors);
            Assert.Same(cause, errors.GetFirstError().Exception);
            Assert.Equal("b", errors.GetLastError().Message);
            Assert.Equal(2, errors.All.Count());
            Assert.Equal(new[] { "a", "b" }, errors.GetAllErrorMessages());
            // Messages are joined in the order they were added, with the given separator between
            // them.
            Assert.Equal("a; b", errors.GetAllErrorMessagesString("; "));
        }

        [Fact]
        public void IsNullOrWhiteSpace_NullEmptyAndBlank()
        {
            // The extension can be called on a null string reference and treats null as blank.
            Assert.True(((string)null).IsNullOrWhiteSpace());
            Assert.True("".IsNullOrWhiteSpace());
            Assert.True(" \t ".IsNullOrWhiteSpace());
            Assert.False(" a ".IsNullOrWhiteSpace());
        }

        [Fact]
        public void GetDescription_LabelsKnownValues_ThrowsOutsideTheEnum()
        {
            // Each defined value has a Russian display label attached to it.
            Assert.Equal("При каждом посещении веб-страницы", RefreshMode.EVERY_VISIT_TO_THE_PAGE.GetDescription());
            Assert.Equal("Надёжные сайты", Zones.TrustedSitesZone.GetDescription());
            // 1 is not a defined RefreshMode and 7 is not a defined zone, so the lookup throws the
            // library's own exception instead of giving a default label.
            Assert.Throws<BraneDexLibraryException>(() => ((RefreshMode)1).GetDescription());
            Assert.Throws<BraneDexLibraryException>(() => ((Zones)7).GetDescription());
        }
    }
}
