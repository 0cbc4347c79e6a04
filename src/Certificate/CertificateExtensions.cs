/*
 * Reads every certificate in one Windows certificate store, picked by location and store name,
 * opening it read-only and closing it before returning; each call opens the store again, so
 * nothing is cached between calls.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace BraneDex.Lib.Certificate
{
    /// <summary>
    /// Contains to work with certificates in windows store
    /// </summary>
    internal static class CertificateExtensions
    {
        /// <summary>
        /// Gets the certificates.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        internal static X509Certificate2Collection GetCertificates(StoreLocation location, StoreName name)
        {
            // Open a X509 store by given name and location
            X509Store store = new X509Store(name, location);
            store.Open(OpenFlags.ReadOnly);
            // Copy the certificates out of the store: Close may clear the store's own collection
            X509Certificate2Collection certificates = new X509Certificate2Collection(store.Certificates);
            // Close the store
            store.Close();
            // The collection was copied from the store before Close, so the caller keeps it after
            // the store has been released.
            return certificates;
        }
    }
}
