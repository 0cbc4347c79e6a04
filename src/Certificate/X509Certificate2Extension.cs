/*
 * Extension methods on X509Certificate2 that build certificates from an existing certificate or
 * raw bytes, and that search the Windows certificate stores. The lookups stack on each other:
 * GetFirstCertificateByThumbprint calls GetCertificatesByThumbprint, which calls GetCertificates
 * with FindByThumbprint, which loads the whole store through CertificateExtensions.GetCertificates
 * and then filters it with X509Certificate2Collection.Find. No state is shared between calls, and
 * every lookup reads the store fresh, so certificates added or removed between calls are seen on
 * the next call.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace BraneDex.Lib.Certificate
{
    /// <summary>
    /// Extensions methods to handle X509Certificate2
    /// </summary>
    public static class X509Certificate2Extension
    {
        /// <summary>
        /// Gets the certificate.
        /// </summary>
        /// <param name="thisCert">The this cert.</param>
        /// <param name="certificate">The certificate.</param>
        /// <returns></returns>
        public static X509Certificate2 GetX509Certificate2(this X509Certificate2 thisCert, X509Certificate certificate)
        {
            // X509Certificate2 is derived from X509Certificate
            // I create an instance of X509Certificate2 and return 
            // just to match the methods signature
            return new X509Certificate2(certificate);
        }

        /// <summary>
        /// Gets the certificate.
        /// </summary>
        /// <param name="thisCert">The this cert.</param>
        /// <param name="certificate">The raw data.</param>
        /// <returns></returns>
        public static X509Certificate2 GetX509Certificate2(this X509Certificate2 thisCert, byte[] certificate)
        {
            // just to match the methods signature I created an instance of X509Certificate2 and return 
            return new X509Certificate2(certificate);
        }

        /// <summary>
        /// Gets all the certificates from store.
        /// </summary>
        /// <param name="thisCert">The this cert.</param>
        /// <param name="location">The location.</param>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static X509Certificate2Collection GetAllCertificatesFromStore(this X509Certificate2 thisCert, StoreLocation location, StoreName name)
        {
            // Passes straight through to the internal store reader, which opens the store
            // read-only, copies out its certificates and closes it.
            return CertificateExtensions.GetCertificates(location, name);
        }

        /// <summary>
        /// Finds the certificates in a given store using the given criteria.
        /// </summary>
        /// <param name="thisCert">The this cert.</param>
        /// <param name="location">The location.</param>
        /// <param name="name">The name.</param>
        /// <param name="findType">Type of the find.</param>
        /// <param name="value">The value.</param>
        /// <param name="validOnly">if set to <c>true</c> [valid only].</param>
        /// <returns>Gets a collection of certificates that match a specified criteria.</returns>
        public static X509Certificate2Collection GetCertificates(this X509Certificate2 thisCert, StoreLocation location, StoreName name, X509FindType findType, object value, bool validOnly = false)
        {
            // The full store is loaded first and then filtered in memory, so every search costs
            // one complete read of the store.
            X509Certificate2Collection collection = thisCert.GetAllCertificatesFromStore(location, name);
            // With validOnly true, Find keeps only certificates that pass validation. A
            // certificate that exists but fails that check is then left out, as if it were not in
            // the store.
            return collection.Find(findType, value, validOnly);
        }

        /// <summary>
        /// Gets a collection of certificates by thumbprint.
        /// </summary>
        /// <param name="thisCert">The this cert.</param>
        /// <param name="location">The location.</param>
        /// <param name="name">The name.</param>
        /// <param name="thumbprint">The thumbprint.</param>
        /// <param name="validOnly">if set to <c>true</c> [valid only].</param>
        /// <returns>Gets a collection of certificates that match a specified criteria.</returns>
        public static X509Certificate2Collection GetCertificatesByThumbprint(this X509Certificate2 thisCert, StoreLocation location, StoreName name, string thumbprint, bool validOnly = false)
        {
            // The thumbprint is handed to Find as a string, so the caller supplies it in the
            // hexadecimal form Find accepts for FindByThumbprint.
            return thisCert.GetCertificates(location, name, X509FindType.FindByThumbprint, thumbprint, validOnly);
        }

        /// <summary>
        /// Gets the first certificate by thumbprint.
        /// </summary>
        /// <param name="thisCert">The this cert.</param>
        /// <param name="location">The location.</param>
        /// <param name="name">The name.</param>
        /// <param name="thumbprint">The thumbprint.</param>
        /// <param name="validOnly">if set to <c>true</c> [valid only].</param>
        /// <returns></returns>
        public static X509Certificate2 GetFirstCertificateByThumbprint(this X509Certificate2 thisCert, StoreLocation location, StoreName name, string thumbprint, bool validOnly = false)
        {
            // to match the check from here http://msdn.microsoft.com/en-us/library/fb10aahh.aspx
            X509Certificate2Collection collection = thisCert.GetCertificatesByThumbprint(location, name, thumbprint, validOnly);
            // An empty collection can mean two things: no certificate with this thumbprint exists,
            // or one exists but was filtered out because validOnly was true.
            if (collection.Count > 0)
            {
                // When several certificates match, the first one in the collection's order is
                // returned and the rest are ignored.
                return collection[0];
            }
            else
            {
                // Callers must check for null, because no exception is thrown when nothing
                // matches.
                return null;
            }
        }
    }
}
