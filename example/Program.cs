/*
 * A short caller of BraneDex.Lib: lists the certificates of one CurrentUser store, turns TLS 1.0
 * on, and prints the page-refresh mode with its label.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using BraneDex.Lib.Certificate;
using BraneDex.Lib.RegEdit;

namespace BraneDex.Lib.Example
{
    public static class Program
    {
        /// <summary>
        /// Takes the store name, such as My or Root, as its only argument.
        /// </summary>
        public static void Main(string[] args)
        {
            StoreName name = (StoreName)Enum.Parse(typeof(StoreName), args.Length > 0 ? args[0] : "My");
            foreach (X509Certificate2 cert in new X509Certificate2().GetAllCertificatesFromStore(StoreLocation.CurrentUser, name))
            {
                Console.WriteLine("{0}  {1}", cert.Thumbprint, cert.Subject);
            }

            InternetOptions.Additionally.Tls10(true);
            Console.WriteLine("TLS 1.0: {0}", InternetOptions.Additionally.Tls10());

            InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum? mode = InternetOptions.General.CheckForNewerVersionsOfStoredPages();
            Console.WriteLine("Page refresh: {0}", mode == null ? "not set" : mode + " (" + mode.Value.GetDescription() + ")");
        }
    }
}
