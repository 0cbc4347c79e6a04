/*
 * Maps the browser page-refresh setting and the security zone enums to Russian display labels
 * through two extension methods that share one pattern: a switch returns a fixed label for each
 * known member and falls through to a library exception for anything else.
 */
namespace BraneDex.Lib.RegEdit
{
    public static class InternetOptionsExtensions
    {
        /// <summary>
        /// Each of the four known refresh settings gets its label; any other value, such as an
        /// integer cast to the enum, reaches the throw below.
        /// </summary>
        public static string GetDescription(this InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum thisEnum)
        {
            switch (thisEnum)
            {
                case InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum.NEVER: return "Никогда";
                case InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum.EVERY_TIME_YOU_START_INTERNET_EXPLORER: return "При каждом запуске";
                case InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum.EVERY_VISIT_TO_THE_PAGE: return "При каждом посещении веб-страницы";
                case InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum.AUTOMATICALLY: return "Автоматически";
            }

            // Unknown element.
            throw new BraneDexLibraryException(
                $"Unknown element '{thisEnum}' in enum type '{thisEnum.GetType()}' ");
        }

        public static string GetDescription(this InternetOptions.ZonesEnum thisEnum)
        {
            switch (thisEnum)
            {
                case InternetOptions.ZonesEnum.MyComputer: return "Мой компьютер";
                case InternetOptions.ZonesEnum.LocalIntranetZone: return "Местная интрасеть";
                case InternetOptions.ZonesEnum.TrustedSitesZone: return "Надёжные сайты";
                case InternetOptions.ZonesEnum.InternetZone: return "Интернет";
                case InternetOptions.ZonesEnum.RestrictedSitesZone: return "Опасные сайты";
            }

            // The message carries both the value and its enum type, so the caller can tell which
            // of the two lookups failed.
            throw new BraneDexLibraryException(
                $"Unknown element '{thisEnum}' in enum type '{thisEnum.GetType()}' ");
        }
    }
}
