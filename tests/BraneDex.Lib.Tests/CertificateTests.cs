/*
 * Checks the certificate extension methods against the real CurrentUser/My store. The constructor
 * reads test.der from the output folder, builds the certificate and adds it to the store, and
 * Dispose removes it again, so each test finds it there. The assembly attribute makes every test
 * class in the assembly run one test at a time, so tests that write the shared store and registry
 * never run side by side.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using BraneDex.Lib.Certificate;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraneDex.Lib.Tests
{
    /// <summary>
    /// Jobs 1-4: the self-signed test certificate is added to CurrentUser/My for each test and
    /// removed afterwards.
    /// </summary>
    public class CertificateTests : IDisposable
    {
        /// <summary>
        /// Kept as a field so the tests can also build certificates straight from the same DER
        /// bytes, not only from the store.
        /// </summary>
        private readonly byte[] raw = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.der"));
        private readonly X509Certificate2 cert;

        public CertificateTests()
        {
            cert = new X509Certificate2(raw);
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                // ReadWrite is needed here because Add changes the store, and a read-only open
                // would not allow it.
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
            }
        }

        public void Dispose()
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                // Removes the same certificate that the constructor added, so the store is left as
                // it was before the test.
                store.Remove(cert);
            }
        }

        [Fact]
        public void GetX509Certificate2_BuildsFromCertificateAndFromRawBytes()
        {
            // Both overloads must give back a certificate with the same thumbprint as the one
            // loaded from test.der.
            Assert.Equal(cert.Thumbprint, cert.GetX509Certificate2(new X509Certificate(raw)).Thumbprint);
            Assert.Equal(cert.Thumbprint, cert.GetX509Certificate2(raw).Thumbprint);
        }

        [Fact]
        public void GetAllCertificatesFromStore_ReadsEveryCertificateOfTheStore()
        {
            X509Certificate2Collection all = cert.GetAllCertificatesFromStore(StoreLocation.CurrentUser, StoreName.My);

            // The store may hold other certificates, so the test checks only that the added one is
            // among them.
            Assert.True(all.Contains(cert));
        }

        [Fact]
        public void GetCertificates_FindsByCriterion_ValidOnlyLeavesOutSelfSigned()
        {
            Assert.Single(cert.GetCertificates(StoreLocation.CurrentUser, StoreName.My, X509FindType.FindBySubjectName, "BraneDex Test"));
            // Passing true keeps only certificates that pass validation, and a self-signed
            // certificate that is not in a trusted root store fails it, so the result is empty.
            Assert.Empty(cert.GetCertificates(StoreLocation.CurrentUser, StoreName.My, X509FindType.FindBySubjectName, "BraneDex Test", true));
        }

        [Fact]
        public void ByThumbprint_FindsAllAndFirst_UnknownGivesNull()
        {
            Assert.Single(cert.GetCertificatesByThumbprint(StoreLocation.CurrentUser, StoreName.My, cert.Thumbprint));
            Assert.Equal(cert.Thumbprint, cert.GetFirstCertificateByThumbprint(StoreLocation.CurrentUser, StoreName.My, cert.Thumbprint).Thumbprint);
            // Forty zeros is a thumbprint of the right length that the test certificate does not
            // have, and the lookup gives null instead of throwing.
            Assert.Null(cert.GetFirstCertificateByThumbprint(StoreLocation.CurrentUser, StoreName.My, new string('0', 40)));
        }
    }
}
