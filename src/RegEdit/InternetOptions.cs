using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace BraneDex.Lib.RegEdit
{
    /// <summary>
    /// Класс, в котором реализованы методы установки параметров Свойств обозревателя Internet Explorer
    /// </summary>
    public class InternetOptions
    {
        [Flags]
        public enum SecureProtocolsEnum
        {
            /// <summary>
            /// Ни один из протоколов не включён
            /// </summary>
            NONE = 0,

            /// <summary>
            /// Использовать SSL 2.0
            /// </summary>
            SSL_2_0 = 0x00000008,   // bit 3

            /// <summary>
            /// Использовать SSL 3.0
            /// </summary>
            SSL_3_0 = 0x00000020,   // bit 5

            /// <summary>
            /// Использовать TLS 1.0
            /// </summary>
            TLS_1_0 = 0x00000080,   // bit 7

            /// <summary>
            /// Использовать TLS 1.1
            /// </summary>
            TLS_1_1 = 0x00000200,   // bit 9

            /// <summary>
            /// Использовать TLS 1.2
            /// </summary>
            TSL_1_2 = 0x00000800    // bit 11
        }

        [Flags]
        public enum ZonesFlags
        {
            /// <summary>
            /// Флаг, который разрешает изменять параметры с помощью пользовательского интерфейса
            /// </summary>
            AllowChangesToCustomSettings = 0x00000001,

            /// <summary>
            /// Флаг, который разрешает добавлять сайты в зону с помощью пользовательского интерфейса
            /// </summary>
            AllowUsersToAddWebSitesToThisZone = 0x00000002,   // bit 1

            /// <summary>
            /// Указывает, требуется ли для включения сайтов в зону использовать протокол https, = 1; иначе, http, = 0
            /// </summary>
            RequireVerifiedWebSites_HttpsProtocol = 0x00000004,   // bit 2

            /// <summary>
            /// Включать в эту <see cref="ZonesEnum"/> сайты, обращение к которым идёт в обход прокси-сервера
            /// </summary>
            IncludeWebSitesThatBypassTheProxyServer = 0x00000008,   // bit 3

            /// <summary>
            /// Указывает, что сайт должен быть включён в эту <see cref="ZonesEnum"/> если сайт явно не указан в другой зоне
            /// </summary>
            IncludeWebSitesNotListedInOtherZones = 0x00000010,   // bit 4

            /// <summary>
            /// Не показывает зону безопасности на странице Свойств обозревателя.
            /// Этот флаг, имеет значение по умолчанию, для зоны
            /// <see cref="ZonesEnum.MyComputer"/>
            /// 
            /// </summary>
            DoNotShowSecurityZoneInInternetProperties_DefaultSettingForMyComputer = 0x00000020,   // bit 5

            /// <summary>
            /// Показывает диалоговое окно, что сайты в этой зоне не используют безопасное подключение,
            /// если <see cref="RequireVerifiedWebSites_HttpsProtocol"/> будет установлен на 1
            /// </summary>
            ShowTheRequiresServerVerificationDialogBox = 0x00000040,   // bit 6

            /// <summary>
            /// Рассматривает вызовы через UNCs на сайты интранет.
            /// По умолчанию это для зоны
            /// <see cref="ZonesEnum.LocalIntranetZone"/>
            /// </summary>
            TreatUniversalNamingConnections_UNCs_AsIntranetConnections = 0x00000080   // bit 7
        } // enum ZonesFlags

        /// <summary>
        /// Типы известных зон безопасности Свойств обозревателя
        /// </summary>
        public enum ZonesEnum : uint
        {
            /// <summary>
            /// Мой компьютер.
            /// </summary>
            MyComputer = 0,

            /// <summary>
            /// Минимальное значение свойства <see cref="ZonesEnum"/>
            /// </summary>
            MIN = 0,

            /// <summary>
            /// Интранет.
            /// </summary>
            LocalIntranetZone = 1,

            /// <summary>
            /// Надёжные узлы.
            /// Сайты, которым вы доверяете, что они не причинят вреда вашему компьютеру или данным.
            /// </summary>
            TrustedSitesZone = 2,

            /// <summary>
            /// Интернет.
            /// </summary>
            InternetZone = 3,

            /// <summary>
            /// Ограниченные узлы.
            /// Сайты, которые могут быть потенциально опасны для вашего компьютера.
            /// </summary>
            RestrictedSitesZone = 4,

            /// <summary>
            /// Максимальное значение <see cref="ZonesEnum"/>
            /// </summary>
            MAX = 4
        }

        [Flags]
        public enum SoftwarePublishingState
        {
            NONE = 0,

            /// <summary>
            /// Не проверять отозванность сертификата программного издателя.
            /// </summary>
            DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION = 0x00000200,   // bit 9
        } // SoftwarePublishingState

        // ----------------------------------------------------------------------

        private const string _CLSID_InternetSecurityManager = "7b8a2d94-0ac9-11d1-896c-00c04fb6bfc4";

        //
        // Values for IInternetSecurityManager.MapUrlToZone and IInternetSecurityManager.GetZoneMappings
        //
        private const uint MY_COMPUTER_RESULT                 = 0xFFFFFFFF;   // How to find what {0xFFFFFFFF}
                                                                              // means in docs:
                                                                              // msdn.microsoft.com -> MapUrlToZone ->
                                                                              // Link "for a list of zone types,
                                                                              // see the "return value" section..."
        private const int ERROR_SUCCESS = 0;

        /// <summary>
        /// Флаги для параметра 'dwFlags' метода SetZoneMapping.
        /// </summary>
        public enum SZM_FLAGS : uint
        {
            SZM_CREATE  = 0x00000000,
            SZM_DELETE  = 0x00000001
        } // SZM_FLAGS

        //
        // Коды ошибок для IInternetSecurityManager.SetZoneMapping(SZM_FLAGS.SZM_CREATE)
        // (E_FAIL = -2147467259 = 0x80004005, E_ACCESSDENIED = -2147024891 = 0x80070005)
        // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/debug/base/system_error_codes.asp
        //   "Столкновение с доменом" - url существует в разных зонах одного домена.
        //   "Неверный формат сайта" - некорректный формат url.
        //   "Отрицаемый доступ" - запрещённое добавление защищённого url для незашифрованных протоколов
        //                         (т.е. SZM_FLAGS.SZM_CREATE + зона с флагом Flags.RequireVerifiedWebSites_HttpsProtocol)
        private const int HRESULT_SITE_IN_OTHER_ZONE            = HRESULT.ERROR_FILE_EXISTS;
        private const int HRESULT_DOMAIN_COLLISION              = HRESULT.E_FAIL;
        private const int E_INVALID_SITE_FORMAT                 = HRESULT.E_INVALIDARG;
        private const int HRESULT_ACCESS_DENIED_BECAUSE_SSL     = HRESULT.ERROR_ACCESS_DENIED;


        private const string INTERNET_SETTINGS_REG_PATH = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        private const string POLICY_INTERNET_SETTINGS_REG_PATH = @"Software\Policies\Microsoft\Windows\CurrentVersion\Internet Settings";
        private const string INTERNET_EXPLORER_DOWNLOAD_REG_PATH = @"Software\Microsoft\Internet Explorer\Download";
        private const string SOFTWARE_PUBLISHING_REG_PATH = @"Software\Microsoft\Windows\CurrentVersion\WinTrust\Trust Providers\Software Publishing";


        /// <summary>
        /// Создать внутренний объект класса IInternetSecurityManager
        /// </summary>
        /// <returns></returns>
        public static IInternetSecurityManager CreateInternetSecurityManager()
        {
            /* IInternetSecurityManager class reference */
            Type objectType = Type.GetTypeFromCLSID(new Guid(_CLSID_InternetSecurityManager));
            return (IInternetSecurityManager)Activator.CreateInstance(objectType);
        } // CreateInternetSecurityManager

        /// <summary>
        /// Автоматически установить параметры, отвечающие за SSL-сертификаты и
        /// https-протокол
        /// </summary>
        public static void SetUpSsl()
        {
            if ( InternetOptions.General.CheckForNewerVersionsOfStoredPages() != InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum.EVERY_VISIT_TO_THE_PAGE )
                InternetOptions.General.CheckForNewerVersionsOfStoredPages( InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum.EVERY_VISIT_TO_THE_PAGE );

            if ( !InternetOptions.Additionally.Ssl20().GetValueOrDefault() )
                InternetOptions.Additionally.Ssl20( true );

            if ( !InternetOptions.Additionally.Ssl30().GetValueOrDefault() )
                InternetOptions.Additionally.Ssl30( true );

            if ( !InternetOptions.Additionally.Tls10().GetValueOrDefault() )
                InternetOptions.Additionally.Tls10( true );

            if ( !InternetOptions.Additionally.WarnAboutCertificateAddressMismatch().GetValueOrDefault() )
                InternetOptions.Additionally.WarnAboutCertificateAddressMismatch( true );

            if ( InternetOptions.Additionally.CheckForSignaturesOnDownloadedPrograms() != false )
                InternetOptions.Additionally.CheckForSignaturesOnDownloadedPrograms( false );

            if ( InternetOptions.Additionally.CheckForPublishersCertificateRevocation() != false )
                InternetOptions.Additionally.CheckForPublishersCertificateRevocation( false );

            if ( InternetOptions.Additionally.CheckForServerCertificateRevocation() != false )
                InternetOptions.Additionally.CheckForServerCertificateRevocation( false );

            if ( InternetOptions.Security.RequireServerVerificationForAllSitesInThisZone( InternetOptions.ZonesEnum.TrustedSitesZone ) != false )
                InternetOptions.Security.RequireServerVerificationForAllSitesInThisZone( InternetOptions.ZonesEnum.TrustedSitesZone, false );

            if ( InternetOptions.ZonesEnum.TrustedSitesZone != InternetOptions.Security.GetSiteZone( "http://certportal.example" )
              || InternetOptions.ZonesEnum.TrustedSitesZone != InternetOptions.Security.GetSiteZone( "https://certportal.example" ) )
                InternetOptions.Security.AddSitesToZone( InternetOptions.ZonesEnum.TrustedSitesZone, new String[] { "http://certportal.example", "https://certportal.example" } );

            if ( InternetOptions.Connectivity.AutomaticallyDetectSettings() != false )
                InternetOptions.Connectivity.AutomaticallyDetectSettings( false );

            if ( InternetOptions.Connectivity.UseAutomaticConfigurationScript() != false )
                InternetOptions.Connectivity.UseAutomaticConfigurationScript( false );
        }

        /// <summary>
        /// Методы для установки параметров в реестре.
        /// </summary>
        public static class Additionally
        {
            /// <summary>
            /// Действует для пользователя:
            /// HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings => SecureProtocols
            /// http://support.microsoft.com/default.aspx?scid=kb;en-us;813360
            ///
            /// sum = 2^3 + 2^5 + 2^7 + 2^9 + 2^11 = 2728
            /// </summary>
            private static int? SecureProtocols
            {
                get { return (int?)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "SecureProtocols", RegistryValueKind.DWord ); }
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "SecureProtocols" );
                    else
                        RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "SecureProtocols", value, RegistryValueKind.DWord );
                } // set
            } // SecureProtocols

            /// <summary>
            /// Действует для пользователя.\n
            /// Предупреждать если адрес не соответствует сертификату защиты:\n
            /// HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings => WarnonBadCertRecving\n
            /// http://support.microsoft.com/default.aspx?scid=kb;en-us;261188
            /// </summary>
            private static bool? WarnonBadCertRecving
            {
                get
                {
                    int? result = (int?)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "WarnonBadCertRecving", RegistryValueKind.DWord );
                    if ( result == null )
                        return null;
                    else
                        return Convert.ToBoolean( result );
                } // get
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "WarnonBadCertRecving" );
                    else
                        if ( value == true )
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "WarnonBadCertRecving", 0x00000001, RegistryValueKind.DWord );
                        else
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "WarnonBadCertRecving", 0x00000000, RegistryValueKind.DWord );
                } // set
            } // WarnonBadCertRecving

            /// <summary>
            /// Действует для пользователя\n
            /// HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Download => CheckExeSignatures\n
            /// Признак отключения "Проверка подлинности файлов, загружаемых из Интернета"
            /// </summary>
            private static bool? CheckExeSignatures
            {
                get
                {
                    /* http://social.msdn.microsoft.com/forums/en-US/clr/thread/fdf8eb8c-e98f-46c2-9a7f-ed4202e791f8/ */
                    string result = (string)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_EXPLORER_DOWNLOAD_REG_PATH, "CheckExeSignatures", RegistryValueKind.String );
                    if ( result == null )
                        return null;
                    else
                        if ( result.Equals( "yes", StringComparison.OrdinalIgnoreCase ) )
                            return true;
                        else
                            if ( result.Equals( "no", StringComparison.OrdinalIgnoreCase ) )
                                return false;
                            else   
                                throw new ArgumentException( String.Format( "CheckExeSignatures in CurrentUser Registry {0} must be yes or no, but value is {1}.", INTERNET_EXPLORER_DOWNLOAD_REG_PATH, result ) );
                } // get
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_EXPLORER_DOWNLOAD_REG_PATH, "CheckExeSignatures" );
                    else
                        if ( value == true )
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_EXPLORER_DOWNLOAD_REG_PATH, "CheckExeSignatures", "yes", RegistryValueKind.String );
                        else
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_EXPLORER_DOWNLOAD_REG_PATH, "CheckExeSignatures", "no", RegistryValueKind.String );
                } // set
            } // CheckExeSignatures

            /// <summary>
            /// Действует для пользователя\n
            /// HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\WinTrust\Trust Providers\Software Publishing => State\n
            /// </summary>
            private static int? State
            {
                get { return (int?)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, SOFTWARE_PUBLISHING_REG_PATH, "State", RegistryValueKind.DWord ); }
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, SOFTWARE_PUBLISHING_REG_PATH, "State" );
                    else
                        RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, SOFTWARE_PUBLISHING_REG_PATH, "State", value, RegistryValueKind.DWord );
                } // set
            } // State

            private const int DEFAULT_SOFTWARE_PUBLISHING_STATE = 0x00023C00;

            /// <summary>
            /// Действует для пользователя\n
            /// HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings => CertificateRevocation\n
            /// http://support.microsoft.com/kb/307394/
            /// </summary>
            private static bool? CertificateRevocation
            {
                get
                {
                    int? result = (int?)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "CertificateRevocation", RegistryValueKind.DWord );
                    if ( result == null )
                        return null;
                    else
                        return Convert.ToBoolean( result );
                } // get
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "CertificateRevocation" );
                    else
                        if ( value == true )
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "CertificateRevocation", 0x00000001, RegistryValueKind.DWord );
                        else
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "CertificateRevocation", 0x00000000, RegistryValueKind.DWord );
                } // set
            } // CertificateRevocation


            /// <summary>
            /// Получить значение защищённого параметра сетевого протокола
            /// и определить его наличие
            /// https://support.microsoft.com/en-us/kb/307390
            /// SSL_2_0: HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\SecureProtocols - Bit 3
            ///     Used by Web sites that require clients and servers to communicate information selectively by using public-key encryption techniques. Microsoft Web servers require SSL 3.0 for interactions that use SSL.
            /// SSL_3_0: HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\SecureProtocols - Bit 5
            ///     Used by Web sites that require clients to provide the server with additional information to verify the client's identity. SSL 3.0 is also the underlying algorithm for Transport Layer Security (TLS).
            /// TLS_1_0: HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\SecureProtocols - Bit 7
            ///     Used for core security services, including key negotiation and data encryption. TLS is an Internet Engineering Task Force (IETF) standard protocol that is defined in RFC 2246. TLS 1.0 is a derivation of SSL 3.0, and provides greater security and flexibility in the choice of algorithms.
            /// TLS_1_1: HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\SecureProtocols - Bit 9
            ///     Provides protection for cipher block chaining (CBC)-mode encryption attacks. TLS 1.1 is defined in RFC 4346.
            /// TLS_1_2: HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\SecureProtocols - Bit 11
            ///     Negotiation of cipher suites that use Advanced Encryption Standard (AES) algorithms, and enhancement of TLS extensibility. TLS 1.2 is defined in RFC 5246. For more information, see Cryptography in Windows Server 2008 R2 .
            /// </summary>
            /// <returns>Наличие защищённого навигационного протокола</returns>
            public static bool? Ssl20()
            {
                int? SecureProtocols = InternetOptions.Additionally.SecureProtocols;

                if ( SecureProtocols == null )
                    return null;
                else
                    if ( ( SecureProtocols & ( int )InternetOptions.SecureProtocolsEnum.SSL_2_0 ) == ( int )InternetOptions.SecureProtocolsEnum.SSL_2_0 )
                        return true;
                    else
                        return false;
            } // Ssl20()

            public static void Ssl20( bool @checked )
            {
                int? SecureProtocols;

                if ( @checked )
                    InternetOptions.Additionally.SecureProtocols = ( InternetOptions.Additionally.SecureProtocols.GetValueOrDefault() | ( int )InternetOptions.SecureProtocolsEnum.SSL_2_0 );
                else
                    // An absent value stays absent: writing NONE would turn off every protocol, not this one alone.
                    if ( ( SecureProtocols = InternetOptions.Additionally.SecureProtocols ) == null )
                        return;
                    else
                        if ( ( SecureProtocols & ( int )InternetOptions.SecureProtocolsEnum.SSL_2_0 ) == ( int )InternetOptions.SecureProtocolsEnum.SSL_2_0 )
                            InternetOptions.Additionally.SecureProtocols = ( ( int )InternetOptions.SecureProtocolsEnum.SSL_2_0 ^ SecureProtocols );
            } // Ssl20( bool )

            public static bool? Ssl30()
            {
                int? SecureProtocols = InternetOptions.Additionally.SecureProtocols;

                if ( SecureProtocols == null )
                    return null;
                else
                    if ( ( SecureProtocols & ( int )InternetOptions.SecureProtocolsEnum.SSL_3_0 ) == ( int )InternetOptions.SecureProtocolsEnum.SSL_3_0 )
                        return true;
                    else
                        return false;
            } // Ssl30()

            public static void Ssl30( bool @checked )
            {
                int? SecureProtocols;

                if ( @checked )
                    InternetOptions.Additionally.SecureProtocols = ( InternetOptions.Additionally.SecureProtocols.GetValueOrDefault() | ( int )InternetOptions.SecureProtocolsEnum.SSL_3_0 );
                else
                    // An absent value stays absent: writing NONE would turn off every protocol, not this one alone.
                    if ( ( SecureProtocols = InternetOptions.Additionally.SecureProtocols ) == null )
                        return;
                    else
                        if ( ( SecureProtocols & ( int )InternetOptions.SecureProtocolsEnum.SSL_3_0 ) == ( int )InternetOptions.SecureProtocolsEnum.SSL_3_0 )
                            InternetOptions.Additionally.SecureProtocols = ( ( int )InternetOptions.SecureProtocolsEnum.SSL_3_0 ^ SecureProtocols );
            } // Ssl30( bool )

            public static bool? Tls10()
            {
                int? SecureProtocols = InternetOptions.Additionally.SecureProtocols;

                if ( SecureProtocols == null )
                    return null;
                else
                    if ( ( SecureProtocols & ( int )InternetOptions.SecureProtocolsEnum.TLS_1_0 ) == ( int )InternetOptions.SecureProtocolsEnum.TLS_1_0 )
                        return true;
                    else
                        return false;
            } // Tls10()

            public static void Tls10( bool @checked )
            {
                int? SecureProtocols;

                if ( @checked )
                    InternetOptions.Additionally.SecureProtocols = ( InternetOptions.Additionally.SecureProtocols.GetValueOrDefault() | ( int )InternetOptions.SecureProtocolsEnum.TLS_1_0 );
                else
                    // An absent value stays absent: writing NONE would turn off every protocol, not this one alone.
                    if ( ( SecureProtocols = InternetOptions.Additionally.SecureProtocols ) == null )
                        return;
                    else
                        if ( ( SecureProtocols & ( int )InternetOptions.SecureProtocolsEnum.TLS_1_0 ) == ( int )InternetOptions.SecureProtocolsEnum.TLS_1_0 )
                            InternetOptions.Additionally.SecureProtocols = ( ( int )InternetOptions.SecureProtocolsEnum.TLS_1_0 ^ SecureProtocols );
            } // Tls10( bool )

            public static bool? WarnAboutCertificateAddressMismatch()
            {
                return InternetOptions.Additionally.WarnonBadCertRecving;
            }

            public static void WarnAboutCertificateAddressMismatch( bool @checked )
            {
                InternetOptions.Additionally.WarnonBadCertRecving = @checked;
            }

            public static bool? CheckForSignaturesOnDownloadedPrograms()
            {
                return InternetOptions.Additionally.CheckExeSignatures;
            } // CheckForSignaturesOnDownloadedPrograms()

            public static void CheckForSignaturesOnDownloadedPrograms( bool @checked )
            {
                InternetOptions.Additionally.CheckExeSignatures = @checked;
            } // CheckForSignaturesOnDownloadedPrograms( bool )

            /// <summary>
            /// Проверить, отключён ли флаг параметра 'Флаги программного издателя':
            /// Проверить отозванность сертификата программного издателя
            /// https://support.microsoft.com/en-us/kb/311777
            /// </summary>
            /// <returns>false, если флаг DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION установлен,
            ///          true, если флаг не установлен,
            ///          null, если информация недоступна</returns>
            public static bool? CheckForPublishersCertificateRevocation()
            {
                int? State = InternetOptions.Additionally.State;

                if ( State == null )
                    return null;
                else
                    if ( ( State & ( int )InternetOptions.SoftwarePublishingState.DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION ) == ( int )InternetOptions.SoftwarePublishingState.DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION )
                        return false;
                    else
                        return true;
            } // CheckForPublishersCertificateRevocation()

            /// <summary>
            /// Указать, проверять или нет отозванность сертификата программного издателя.
            /// Если параметра нет, то указать данные по умолчанию
            /// </summary>
            /// <param name="checked">true - снять флаг отключения проверки,
            ///                       false - записать значение по умолчанию с флагом отключения проверки</param>
            public static void CheckForPublishersCertificateRevocation( bool @checked )
            {
                int? State = InternetOptions.Additionally.State;

                if ( State == null )
                    InternetOptions.Additionally.State = DEFAULT_SOFTWARE_PUBLISHING_STATE;

                if ( @checked )
                {
                    if ( ( int )InternetOptions.SoftwarePublishingState.DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION == ( State & ( int )InternetOptions.SoftwarePublishingState.DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION ) )
                        InternetOptions.Additionally.State = ( int )InternetOptions.SoftwarePublishingState.DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION ^ State;
                }
                else
                    InternetOptions.Additionally.State = ( DEFAULT_SOFTWARE_PUBLISHING_STATE | ( int )InternetOptions.SoftwarePublishingState.DISABLE_CHECK_FOR_PUBLISHERS_CERTIFICATE_REVOCATION );
            } // CheckForPublishersCertificateRevocation()

            public static bool? CheckForServerCertificateRevocation()
            {
                return InternetOptions.Additionally.CertificateRevocation;
            } // CheckForServerCertificateRevocation()

            public static void CheckForServerCertificateRevocation( bool @checked )
            {
                InternetOptions.Additionally.CertificateRevocation = @checked;
            } // CheckForServerCertificateRevocation( bool )
        } // класс InternetOptions.Additionally

        /// <summary>
        /// Класс отвечающий за настройки сети, описанных в 'Настройках локальной сети (LAN)'
        /// </summary>
        public static class Connectivity
        {
            /// <summary>
            /// Девятый байт бинарных параметров DefaultConnectionSettings и SavedLegacySettings.
            /// Биты этого байта отвечают за настройки сети, описанных в
            /// 'Настройках локальной сети (LAN)'.
            /// </summary>
            private const int NINTH_BYTE_INDEX = 8;

            /// <summary>
            /// Минимальная, допустимая длинна потока байтов <see cref="DefaultConnectionSettings"/>
            /// и <see cref="SavedLegacySettings"/> соответственно.
            /// </summary>
            private const int MIN_CONNECTION_LENGTH = 10;

            /// <summary>
            /// Внутреннее перечисление, которое состоит из набора битов девятого байта
            /// параметров <see cref="DefaultConnectionSettings"/> и <see cref="SavedLegacySettings"/>.
            /// </summary>
            [Flags]
            internal enum ConnectivityBitFieldEnum : byte
            {
                /// <summary>
                /// Флаг по умолчанию.
                /// </summary>
                Default = 1,

                /// <summary>
                /// Флаг, отвечающий за возможность использовать прокси-сервер в LAN.
                /// </summary>
                ProxyEnabled = 2,

                /// <summary>
                /// Флаг, отвечающий за возможность использовать автоматический конфигурационный скрипт.
                /// </summary>
                UseAutomaticConfigurationScript = 4,

                /// <summary>
                /// Флаг, отвечающий за возможность автоматического определения настроек.
                /// </summary>
                AutomaticallyDetectSettings = 8
            } // enum ConnectivityBitFieldEnum


            /// <summary>
            /// Подключения по умолчанию (настройки локальной сети (LAN)
            /// </summary>
            private static byte[] DefaultConnectionSettings
            {
                get { return (byte[])RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections", "DefaultConnectionSettings", RegistryValueKind.Binary); }
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections", "DefaultConnectionSettings" );
                    else
                        RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections", "DefaultConnectionSettings", value, RegistryValueKind.Binary );
                }
            } // DefaultConnectionSettings


            /// <summary>
            /// Сохранённые устаревшие настройки (настройки локальной сети (LAN)
            /// </summary>
            private static byte[] SavedLegacySettings
            {
                get { return (byte[])RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections", "SavedLegacySettings", RegistryValueKind.Binary); }
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections", "SavedLegacySettings" );
                    else
                        RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections", "SavedLegacySettings", value, RegistryValueKind.Binary );
                }
            } // SavedLegacySettings


            /// <summary>
            /// Адрес файла настройки автоматического конфигурационного сценария
            /// (настройки локальной сети (LAN))
            /// </summary>
            private static string AutoConfigURL
            {
                get { return (string)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "AutoConfigURL", RegistryValueKind.String ); }
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "AutoConfigURL" );
                    else
                        RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "AutoConfigURL", value, RegistryValueKind.String );
                } // set
            } // AutoConfigURL


            /// <summary>
            /// Операции парсинга для переменной <see cref="DefaultConnectionSettings"/>
            /// Операции парсинга для переменной <see cref="SavedLegacySettings"/>
            /// </summary>
            /// <param name="defaultConnection">Проверяемое DefaultConnectionSettings</param>
            /// <param name="defaultConnectionEnum">DefaultConnectionSettings как
            ///                                     <see cref="ConnectivityBitFieldEnum"/></param>
            /// <param name="savedLegacy">Проверяемое SavedLegacySettings</param>
            /// <param name="savedLegacyEnum">SavedLegacySettings как
            ///                               <see cref="ConnectivityBitFieldEnum"/></param>
            /// <exception cref="BadRegistryValueException">Проблемы с парсингом,
            ///                                             слишком короткие параметры</exception>
            internal static void CheckConnectionsInRegistry( byte[] defaultConnection
                                                                            , out ConnectivityBitFieldEnum defaultConnectionEnum
                                                                            , byte[] savedLegacy
                                                                            , out ConnectivityBitFieldEnum savedLegacyEnum )
            {
                /* Проверка DefaultConnectionSettings и SavedLegacySettings на null */
                if ( null == defaultConnection || null == savedLegacy )
                {
                    if ( null == defaultConnection && null == savedLegacy )
                        throw new BadRegistryValueException( "DefaultConnectionSettings and SavedLegacySettings is null" );
                    else
                        if ( null == defaultConnection )
                            throw new BadRegistryValueException( "DefaultConnectionSettings is null" );
                        else
                            throw new BadRegistryValueException( "SavedLegacySettings is null" );
                }

                /* Проверка DefaultConnectionSettings и SavedLegacySettings на длину */
                if ( MIN_CONNECTION_LENGTH > defaultConnection.Length || MIN_CONNECTION_LENGTH > savedLegacy.Length )
                {
                    if ( MIN_CONNECTION_LENGTH > defaultConnection.Length && MIN_CONNECTION_LENGTH > savedLegacy.Length )
                        throw new BadRegistryValueException( String.Format( "DefaultConnectionSettings and SavedLegacySettings is shot ({0} and {1} bytes)", defaultConnection.Length, savedLegacy.Length ) );
                    else
                        if ( MIN_CONNECTION_LENGTH > defaultConnection.Length )
                            throw new BadRegistryValueException( String.Format( "DefaultConnectionSettings is shot ({0} bytes)", defaultConnection.Length ) );
                        else
                            throw new BadRegistryValueException( String.Format( "SavedLegacySettings is shot ({0} bytes)", savedLegacy.Length ) );
                }
                
                bool defaultConnectionParsed = EnumExtensions.TryParse<InternetOptions.Connectivity.ConnectivityBitFieldEnum>( defaultConnection[InternetOptions.Connectivity.NINTH_BYTE_INDEX].ToString(), out defaultConnectionEnum );
                bool savedLegacyParsed = EnumExtensions.TryParse<InternetOptions.Connectivity.ConnectivityBitFieldEnum>( savedLegacy[InternetOptions.Connectivity.NINTH_BYTE_INDEX].ToString(), out savedLegacyEnum );
                
                if ( ( defaultConnectionParsed && savedLegacyParsed ) == false )
                    if ( !defaultConnectionParsed && !savedLegacyParsed )
                        throw new BadRegistryValueException( "Cann't parse byte from DefaultConnectionSettings and SavedLegacySettings." );
                    else
                        if ( !defaultConnectionParsed )
                            throw new BadRegistryValueException( "Cann't parse byte from DefaultConnectionSettings." );
                        else
                            throw new BadRegistryValueException( "Cann't parse byte from SavedLegacySettings." );
            } // CheckConnectionsInRegistry()


            /// <summary>
            /// Перечисление для определения источника, из которого получен
            /// флаг. См. <see cref="ConnectivitySettingsEnum.UNKNOWN"/>
            /// </summary>
            public enum ConnectivitySettingsEnum : int
            {
                /// <summary>
                /// Ни один из настроечных ключей для конфигурации Internet Explorer не читается.
                /// </summary>
                NONE = 0,

                /// <summary>
                /// Источник значения не определим.
                /// </summary>
                UNKNOWN = 1,

                /// <summary>
                /// Значение произошло из <see cref="DefaultConnectionSettings"/>.
                /// </summary>
                DEFAULT_CONNECTION_SETTINGS = 2,

                /// <summary>
                /// Значение произошло из <see cref="SavedLegacySettings"/>.
                /// </summary>
                SAVED_LEGACY_SETTINGS = 3
            } // enum ConnectivitySettingsEnum


            /// <summary>
            /// Автоматическая установка параметров
            /// </summary>
            public static bool? AutomaticallyDetectSettings()
            {
                ConnectivityBitFieldEnum defaultConnectionEnum;
                ConnectivityBitFieldEnum savedLegacyEnum;

                byte[] defaultConnection = InternetOptions.Connectivity.DefaultConnectionSettings;
                byte[] savedLegacy = InternetOptions.Connectivity.SavedLegacySettings;

                InternetOptions.Connectivity.CheckConnectionsInRegistry( defaultConnection, out defaultConnectionEnum, savedLegacy, out savedLegacyEnum );
                    
                /* Если оба параметра AutomaticallyDetectSettings = 1, то флаг = true;
                 * если оба параметра AutomaticallyDetectSettings = 0, то флаг = false;
                 * иначе, флаг устремляем за null */
                if ( ( defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings )
                    && savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) ) )
                {
                    return true;
                }
                else
                    if ( ( !defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings )
                        && !savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) ) )
                    {
                        return false;
                    }
                    else
                        return null;
            } // AutomaticallyDetectSettings()


            /// <summary>
            /// Автоматическое определение настроек внутри сети вкл/выкл
            /// http://support.microsoft.com/kb/239090
            /// К настройкам, можно получить доступ через раздел Локальные сетевые параметры
            /// (LAN) на вкладке Подключения окна Свойства обозревателя. Столбец
            /// «Обнаруживать параметры автоматически» данного раздела соответствует
            /// параметру AutoDetect.
            /// </summary>
            /// <param name="checked"></param>
            public static void AutomaticallyDetectSettings( bool @checked )
            {
                ConnectivityBitFieldEnum defaultConnectionEnum;
                ConnectivityBitFieldEnum savedLegacyEnum;

                byte[] defaultConnection = InternetOptions.Connectivity.DefaultConnectionSettings;
                byte[] savedLegacy = InternetOptions.Connectivity.SavedLegacySettings;

                InternetOptions.Connectivity.CheckConnectionsInRegistry( defaultConnection, out defaultConnectionEnum, savedLegacy, out savedLegacyEnum );

                if ( @checked )
                {
                    if ( !defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) )
                        defaultConnectionEnum = defaultConnectionEnum | InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings;
                    if ( !savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) )
                        savedLegacyEnum = savedLegacyEnum | InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings;
                }
                else
                {
                    if ( defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) )
                        defaultConnectionEnum = ( InternetOptions.Connectivity.ConnectivityBitFieldEnum )( ( byte )defaultConnectionEnum & ( 0xFF - (byte)InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) );
                    if ( savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) )
                        savedLegacyEnum = ( InternetOptions.Connectivity.ConnectivityBitFieldEnum )( ( byte )savedLegacyEnum & ( 0xFF - (byte)InternetOptions.Connectivity.ConnectivityBitFieldEnum.AutomaticallyDetectSettings ) );
                }
                defaultConnection[InternetOptions.Connectivity.NINTH_BYTE_INDEX] = (byte)defaultConnectionEnum;
                savedLegacy[InternetOptions.Connectivity.NINTH_BYTE_INDEX] = (byte)savedLegacyEnum;

                InternetOptions.Connectivity.DefaultConnectionSettings = defaultConnection;
                InternetOptions.Connectivity.SavedLegacySettings = savedLegacy;
            } // AutomaticallyDetectSettings( bool )


            /// <summary>
            /// Использовать конфигурационный скрипт вкл/выкл
            /// http://support.microsoft.com/kb/239090
            /// </summary>
            public static bool? UseAutomaticConfigurationScript()
            {
                ConnectivityBitFieldEnum defaultConnectionEnum;
                ConnectivityBitFieldEnum savedLegacyEnum;

                byte[] defaultConnection = InternetOptions.Connectivity.DefaultConnectionSettings;
                byte[] savedLegacy = InternetOptions.Connectivity.SavedLegacySettings;

                InternetOptions.Connectivity.CheckConnectionsInRegistry( defaultConnection, out defaultConnectionEnum, savedLegacy, out savedLegacyEnum );

                /* Если оба параметра UseAutomaticConfigurationScript = 1, то флаг = true;
                 * если оба параметра UseAutomaticConfigurationScript = 0, то флаг = false;
                 * иначе, флаг устремляем за null */
                if ( ( defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript )
                    && savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) ) )
                {
                    return true;
                }
                else
                    if ( ( !defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript )
                        && !savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) ) )
                    {
                        return false;
                    }
                    else
                        return null;
            } // UseAutomaticConfigurationScript()


            /// <summary>
            /// http://support.microsoft.com/kb/239635
            /// Использовать автоматический конфигурационный сценарий вкл/выкл.
            /// При выключении адрес сценария AutoConfigURL удаляется.
            /// </summary>
            /// <param name="checked"></param>
            public static void UseAutomaticConfigurationScript( bool @checked )
            {
                ConnectivityBitFieldEnum defaultConnectionEnum;
                ConnectivityBitFieldEnum savedLegacyEnum;

                byte[] defaultConnection = InternetOptions.Connectivity.DefaultConnectionSettings;
                byte[] savedLegacy = InternetOptions.Connectivity.SavedLegacySettings;

                InternetOptions.Connectivity.CheckConnectionsInRegistry( defaultConnection, out defaultConnectionEnum, savedLegacy, out savedLegacyEnum );
                string autoConfigURL = InternetOptions.Connectivity.AutoConfigURL;

                if ( @checked )
                {
                    if ( !defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) )
                        defaultConnectionEnum = defaultConnectionEnum | InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript;
                    if ( !savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) )
                        savedLegacyEnum = savedLegacyEnum | InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript;
                }
                else
                {
                    if ( defaultConnectionEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) )
                        defaultConnectionEnum = ( InternetOptions.Connectivity.ConnectivityBitFieldEnum )( ( byte )defaultConnectionEnum & ( 0xFF - (byte)InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) );
                    if ( savedLegacyEnum.HasFlag( InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) )
                        savedLegacyEnum = ( InternetOptions.Connectivity.ConnectivityBitFieldEnum )( ( byte )savedLegacyEnum & ( 0xFF - (byte)InternetOptions.Connectivity.ConnectivityBitFieldEnum.UseAutomaticConfigurationScript ) );
                    InternetOptions.Connectivity.AutoConfigURL = null;
                } // else: if ( true == @checked )
                defaultConnection[InternetOptions.Connectivity.NINTH_BYTE_INDEX] = (byte)defaultConnectionEnum;
                savedLegacy[InternetOptions.Connectivity.NINTH_BYTE_INDEX] = (byte)savedLegacyEnum;

                InternetOptions.Connectivity.DefaultConnectionSettings = defaultConnection;
                InternetOptions.Connectivity.SavedLegacySettings = savedLegacy;
            } // UseAutomaticConfigurationScript( bool )
        } // класс InternetOptions.Connectivity

        /// <summary>
        /// Класс, в котором реализованы методы установки параметров Свойств обозревателя Internet Explorer
        /// на закладке Общие
        /// </summary>
        public static class General
        {
            /// <summary>
            /// Параметр отвечает за выбор в блоке переключателей, показывающих, как проверять наличие более новых версий сохранённых страниц
            /// http://support.microsoft.com/default.aspx?scid=kb;en-us;238399
            /// </summary>
            private static int? SyncMode5
            {
                get { return (int?)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "SyncMode5", RegistryValueKind.DWord ); }
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "SyncMode5" );
                    else
                        RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_CURRENT_USER, INTERNET_SETTINGS_REG_PATH, "SyncMode5", value, RegistryValueKind.DWord );
                }
            } // SyncMode5


            /// <summary>
            /// Перечисление для состояний переключателей, показывающих, как проверять наличие более новых версий сохранённых страниц
            /// Действует для пользователя.
            /// </summary>
            public enum CheckForNewerVersionsOfStoredPagesEnum : int
            {
                /// <summary>
                /// Никогда
                /// </summary>
                NEVER                               = 0,

                /// <summary>
                /// Каждый раз, когда Internet Explorer запускается
                /// </summary>
                EVERY_TIME_YOU_START_INTERNET_EXPLORER = 2,

                /// <summary>
                /// Каждый раз посещения страницы
                /// </summary>
                EVERY_VISIT_TO_THE_PAGE             = 3,

                /// <summary>
                /// Автоматически
                /// </summary>
                AUTOMATICALLY                       = 4,
            } // enum CheckForNewerVersionsOfStoredPagesEnum


            /// <summary>
            /// Получить состояние переключателей, показывающих, как проверять наличие более новых версий сохранённых страниц
            /// </summary>
            /// <see cref="CheckForNewerVersionsOfStoredPagesEnum"/>
            /// <returns>Состояние <see cref="CheckForNewerVersionsOfStoredPagesEnum"/></returns>
            public static CheckForNewerVersionsOfStoredPagesEnum? CheckForNewerVersionsOfStoredPages()
            {
                if ( null == InternetOptions.General.SyncMode5 )
                    return null;

                InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum returnValue;

                if ( EnumExtensions.TryParse<InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum>( InternetOptions.General.SyncMode5.ToString(), out returnValue ) )
                    return returnValue;
                else
                    throw new BadRegistryValueException( String.Format( "SyncMode5 in {0}\\{1} must be one of the keys: {2}", Enum.GetName( typeof ( RootRegistryKeysEnum ), RootRegistryKeysEnum.HKEY_CURRENT_USER ), INTERNET_SETTINGS_REG_PATH, String.Join( ", ", Enum.GetNames( typeof ( InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum ) ) ) ) );
            } // CheckForNewerVersionsOfStoredPages()


            /// <summary>
            /// Переключить состояние переключателей, показывающих, как проверять наличие более новых версий сохранённых страниц
            /// </summary>
            /// <param name="state">Новое состояние</param>
            public static void CheckForNewerVersionsOfStoredPages( InternetOptions.General.CheckForNewerVersionsOfStoredPagesEnum state )
            {
                InternetOptions.General.SyncMode5 = ( int ) state;
            } // CheckForNewerVersionsOfStoredPages( CheckForNewerVersionsOfStoredPagesEnum )
        } // класс InternetOptions.General

        /// <summary>
        /// Класс, в котором реализованы методы установки параметров Свойств обозревателя Internet Explorer
        /// на закладке Безопасность
        /// http://support.microsoft.com/default.aspx?scid=kb;en-us;182569
        /// </summary>
        public static class Security
        {
            private const string DOMAINS_REG_PATH = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains";
            private const string RANGES_REG_PATH = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Ranges";

            /// <summary>
            /// http://support.microsoft.com/default.aspx?scid=kb;en-us;193530\ e.g. ( HKEY_LOCAL_MACHINE )\
            /// </summary>
            private static bool? Security_HKLM_only
            {
                get
                {
                    int? result = (int?)RegEditor.GetRegistryValue( RootRegistryKeysEnum.HKEY_LOCAL_MACHINE, POLICY_INTERNET_SETTINGS_REG_PATH, "Security_HKLM_only", RegistryValueKind.DWord );
                    if ( result == null )
                        return null;
                    else
                        return Convert.ToBoolean( result );
                } // get
                set
                {
                    if ( value == null )
                        RegEditor.DeleteRegistryValue( RootRegistryKeysEnum.HKEY_LOCAL_MACHINE, POLICY_INTERNET_SETTINGS_REG_PATH, "Security_HKLM_only" );
                    else
                        if ( value == true )
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_LOCAL_MACHINE, POLICY_INTERNET_SETTINGS_REG_PATH, "Security_HKLM_only", 0x00000001, RegistryValueKind.DWord );
                        else
                            RegEditor.SetRegistryValue( RootRegistryKeysEnum.HKEY_LOCAL_MACHINE, POLICY_INTERNET_SETTINGS_REG_PATH, "Security_HKLM_only", 0x00000000, RegistryValueKind.DWord );
                }
            } // Security_HKLM_only


            /// <summary>
            /// Получить значение параметра флагов безопасности
            /// </summary>
            /// <param name="rootRegistryKey">HKEY_LOCAL_MACHINE или HKEY_CURRENT_USER</param>
            /// <param name="zone">Запрашиваемая зона</param>
            /// <returns>Флаги зоны безопасности</returns>
            /// <exception cref="ArgumentException">Неверный rootRegistryKey</exception>
            private static int? GetZoneFlags( RootRegistryKeysEnum rootRegistryKey, InternetOptions.ZonesEnum zone )
            {
                if ( RootRegistryKeysEnum.HKEY_CURRENT_USER == rootRegistryKey
                     || RootRegistryKeysEnum.HKEY_LOCAL_MACHINE == rootRegistryKey )
                {
                    string path = String.Format( @"{0}\Zones\{1}", INTERNET_SETTINGS_REG_PATH, (uint)zone );
                    return (int?)RegEditor.GetRegistryValue( rootRegistryKey, path, "Flags", RegistryValueKind.DWord );
                }
                else
                    throw new ArgumentException( "Параметр rootRegistryKey должен быть HKEY_CURRENT_USER или HKEY_LOCAL_MACHINE.", "rootRegistryKey" );
            } // GetZoneFlags( RootRegistryKeysEnum, ZonesEnum )

            /// <summary>
            /// Задать значение параметра флагов безопасности
            /// https://technet.microsoft.com/en-us/library/cc938677.aspx
            /// A sum of the specified flag values, contains the settings for each security setting.
            /// </summary>
            /// <param name="rootRegistryKey">HKEY_LOCAL_MACHINE или HKEY_CURRENT_USER</param>
            /// <param name="zone">Сетевая зона</param>
            /// <param name="flags">Флаги зоны безопасности; null - удалить параметр</param>
            /// <exception cref="ArgumentException">Неверный rootRegistryKey</exception>
            private static void SetZoneFlags( RootRegistryKeysEnum rootRegistryKey, InternetOptions.ZonesEnum zone, int? flags )
            {
                if ( RootRegistryKeysEnum.HKEY_CURRENT_USER == rootRegistryKey
                     || RootRegistryKeysEnum.HKEY_LOCAL_MACHINE == rootRegistryKey )
                {
                    string path = String.Format( @"{0}\Zones\{1}", INTERNET_SETTINGS_REG_PATH, (uint)zone );
                    if ( null == flags )
                        RegEditor.DeleteRegistryValue( rootRegistryKey, path, "Flags" );
                    else
                        RegEditor.SetRegistryValue( rootRegistryKey, path, "Flags", ( int )flags, RegistryValueKind.DWord );
                }
                else
                    throw new ArgumentException( "Параметр rootRegistryKey должен быть HKEY_CURRENT_USER или HKEY_LOCAL_MACHINE.", "rootRegistryKey" );
            } // SetZoneFlags( RootRegistryKeysEnum, ZonesEnum, int )

            /// <summary>
            /// Получить значение параметра Security_HKLM_only
            /// </summary>
            /// <returns>Значение параметра или null, если он не задан</returns>
            public static bool? SecurityZonesUseOnlyMachine()
            {
                return Security_HKLM_only;
            } // SecurityZonesUseOnlyMachine()

            /// <summary>
            /// Задать значение параметра Security_HKLM_only
            /// </summary>
            /// <param name="checked"></param>
            public static void SecurityZonesUseOnlyMachine( bool @checked )
            {
                Security_HKLM_only = @checked;
            } // SecurityZonesUseOnlyMachine( bool )

            /// <summary>
            /// Получить признак «Для всех узлов этой зоны требуется проверка серверов (https:)»
            /// </summary>
            /// <returns>Признак или null, если флаги зоны не заданы</returns>
            public static bool? RequireServerVerificationForAllSitesInThisZone( InternetOptions.ZonesEnum zone )
            {
                int? flags = InternetOptions.Security.GetZoneFlags( RootRegistryKeysEnum.HKEY_CURRENT_USER, zone );

                if ( null == flags )
                    return null;

                if ( flags == ( flags | ( int )InternetOptions.ZonesFlags.RequireVerifiedWebSites_HttpsProtocol ) )
                    return true;
                else
                    return false;
            } // RequireServerVerificationForAllSitesInThisZone( ZonesEnum )


            /// <summary>
            /// Задать признак «Для всех узлов этой зоны требуется проверка серверов (https:)»
            /// </summary>
            /// <param name="zone">Сетевая зона</param>
            /// <param name="checked"></param>
            public static void RequireServerVerificationForAllSitesInThisZone( InternetOptions.ZonesEnum zone, bool @checked )
            {
                int? flags = InternetOptions.Security.GetZoneFlags( RootRegistryKeysEnum.HKEY_CURRENT_USER, zone );

                if ( @checked )
                {
                    InternetOptions.Security.SetZoneFlags( RootRegistryKeysEnum.HKEY_CURRENT_USER, zone, ( flags.GetValueOrDefault() | ( int )InternetOptions.ZonesFlags.RequireVerifiedWebSites_HttpsProtocol ) );
                }
                else
                    if ( null == flags )
                        return;
                else
                    if ( ( int )InternetOptions.ZonesFlags.RequireVerifiedWebSites_HttpsProtocol == ( flags & ( int )InternetOptions.ZonesFlags.RequireVerifiedWebSites_HttpsProtocol ) )
                        InternetOptions.Security.SetZoneFlags( RootRegistryKeysEnum.HKEY_CURRENT_USER, zone, ( ( int )InternetOptions.ZonesFlags.RequireVerifiedWebSites_HttpsProtocol ^ flags ) );
            } // RequireServerVerificationForAllSitesInThisZone( ZonesEnum, bool )

            /// <summary>
            /// Добавить сайт в зону безопасности
            /// </summary>
            /// <param name="zone">ZonesEnum</param>
            /// <param name="pattern">IP или текстовый адрес</param>
            /// <returns>Адрес добавлен или нет</returns>
            /// <exception cref="System.ArgumentNullException">pattern null or empty</exception>
            internal static bool AddSiteToZone( InternetOptions.ZonesEnum zone, string pattern )
            {
                if ( pattern.IsNullOrWhiteSpace() )
                    throw new ArgumentNullException( "pattern" );

                try
                {
                    InternetOptions.IInternetSecurityManager securityManager = InternetOptions.CreateInternetSecurityManager();
                    int result = securityManager.SetZoneMapping( ( uint ) zone, pattern, ( uint ) InternetOptions.SZM_FLAGS.SZM_CREATE );

                    /* http://msdn.microsoft.com/en-us/library/ms537353.aspx
                     * -2147467259 == HRESULT_DOMAIN_COLLISION, -2147024816 == HRESULT_SITE_IN_OTHER_ZONE - адрес уже есть в другой зоне
                     * -2147024891 == HRESULT_ACCESS_DENIED_BECAUSE_SSL
                     */
                    if ( ERROR_SUCCESS != result )
                        if ( HRESULT_DOMAIN_COLLISION == result || HRESULT_SITE_IN_OTHER_ZONE == result )
                        {
                            return false;
                        }
                        else if ( HRESULT_ACCESS_DENIED_BECAUSE_SSL == result )
                            throw new InvalidOperationException( "Can't add non-SSL site to zone that requires SSL" );
                        else
                            throw new BraneDexLibraryException( String.Format( "Unknown return code {0} from IInternetSecurityManager.SetZoneMapping({1}, {2})", result, zone, pattern ) );
                    else
                        return true;
                }
                catch ( COMException e )
                {
                    if ( e.ErrorCode == HRESULT_DOMAIN_COLLISION || e.ErrorCode == HRESULT_SITE_IN_OTHER_ZONE )
                    {
                        return false;
                    }
                    else
                        throw;
                } // catch: COMException
                catch ( UnauthorizedAccessException e )
                {
                    throw new InvalidOperationException( "Can't add non-SSL site to zone that requires SSL", e);
                }
            } // AddSiteToZone( ZonesEnum, string )

            /// <summary>
            /// Удалить сайт из зоны безопасности
            /// </summary>
            /// <param name="zone">ZonesEnum</param>
            /// <param name="pattern">IP или текстовой адрес</param>
            internal static void RemoveSiteFromZone( InternetOptions.ZonesEnum zone, string pattern )
            {
                InternetOptions.IInternetSecurityManager securityManager = InternetOptions.CreateInternetSecurityManager();
                securityManager.SetZoneMapping( ( uint ) zone, pattern, ( uint ) InternetOptions.SZM_FLAGS.SZM_DELETE );
            } // RemoveSiteFromZone( ZonesEnum, string )

            /// <summary>
            /// Получение зоны безопасности, к которой относится переданная ссылка
            /// </summary>
            /// <param name="site">Сетевой адрес</param>
            /// <returns>Зона ресурса</returns>
            public static InternetOptions.ZonesEnum GetSiteZone( string site )
            {
                uint zone = 0;
                uint flags = 0;

                InternetOptions.IInternetSecurityManager securityManager = InternetOptions.CreateInternetSecurityManager();
                int result = securityManager.MapUrlToZone( site, ref zone, flags );

                if ( ERROR_SUCCESS == result )
                    if ( ( uint ) InternetOptions.ZonesEnum.MIN <= zone && ( uint ) InternetOptions.ZonesEnum.MAX >= zone )
                        return ( InternetOptions.ZonesEnum ) System.Enum.Parse( typeof( InternetOptions.ZonesEnum ), zone.ToString() );
                    else if ( InternetOptions.MY_COMPUTER_RESULT == zone )
                        return InternetOptions.ZonesEnum.MyComputer;
                    else
                        throw new BraneDexLibraryException( String.Format( "Unknown zone {0} from IInternetSecurityManager.MapUrlToZone({1})", zone, site ) );
                else if ( InternetOptions.E_INVALID_SITE_FORMAT == result )
                    throw new ArgumentException( String.Format( "Invalid site format: {0}", site ), "site" );
                else
                    throw new BraneDexLibraryException( String.Format( "Unknown return code {0} from IInternetSecurityManager.MapUrlToZone({1})", result, site ) );
            } // GetSiteZone( string )

            /// <summary>
            /// Присвоить сетевую зону безопасности перечисленным сайтам
            /// </summary>
            /// <param name="zone">Сетевая зона</param>
            /// <param name="siteList">Перечень сайтов</param>
            /// <param name="removeIfExistInOtherZone">Флаг выбора политики вытеснения уже втиснутых в другую зону сайтов из siteList (true - соблюдение политики)</param>
            public static void AddSitesToZone( InternetOptions.ZonesEnum zone, string[] siteList, bool removeIfExistInOtherZone = true )
            {
                foreach ( string site in siteList )
                {
                    if ( !InternetOptions.Security.AddSiteToZone( zone, site ) )
                    {
                        InternetOptions.ZonesEnum currentZone = InternetOptions.Security.GetSiteZone( site );
                        if ( currentZone != zone )
                            if ( removeIfExistInOtherZone )
                            {
                                InternetOptions.Security.RemoveSiteFromZone( currentZone, site );
                                InternetOptions.Security.AddSiteToZone( zone, site );
                            } // if ( true == removeIfExistInOtherZone )
                    }
                } // foreach: site
            } // AddSitesToZone( ZonesEnum, string[], bool )

            /// <summary>
            /// Убрать перечисленные сайты из сетевых зон безопасности
            /// </summary>
            /// <param name="zone">Сетевая зона</param>
            /// <param name="siteList">Перечень сайтов</param>
            /// <param name="removeIfExistInOtherZone">Флаг удаления сайтов, находящихся в другой зоне (true - удалять)</param>
            public static void RemoveSitesFromZone( InternetOptions.ZonesEnum zone, string[] siteList, bool removeIfExistInOtherZone = true )
            {
                foreach ( string site in siteList )
                {
                    InternetOptions.ZonesEnum currentZone = InternetOptions.Security.GetSiteZone( site );
                    if ( currentZone != zone )
                    {
                        if ( removeIfExistInOtherZone )
                            InternetOptions.Security.RemoveSiteFromZone( currentZone, site );
                    } // if ( currentZone != zone )
                    else
                        InternetOptions.Security.RemoveSiteFromZone( zone, site );
                } // foreach: string site
            } // RemoveSitesFromZone( ZonesEnum, string[], bool )
        } // класс InternetOptions.Security

        /// <summary>
        /// COM-интерфейс urlmon IInternetSecurityManager
        /// </summary>
        [ComImport, GuidAttribute( "79EAC9EE-BAF9-11CE-8C82-00AA004BA90B" ),
            InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
        public interface IInternetSecurityManager
        {
            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int SetSecuritySite( [In] IntPtr pSite );

            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int GetSecuritySite( [Out] IntPtr pSite );

            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int MapUrlToZone( [In][MarshalAs( UnmanagedType.LPWStr )] string pwszUrl, ref uint pdwZone, uint dwFlags );

            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int GetSecurityId( [MarshalAs( UnmanagedType.LPWStr )] string pwszUrl, [MarshalAs( UnmanagedType.LPArray )] byte[] pbSecurityId, ref uint pcbSecurityId, uint dwReserved );

            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int ProcessUrlAction( [In][MarshalAs( UnmanagedType.LPWStr )] string pwszUrl, uint dwAction, out byte pPolicy, uint cbPolicy, byte pContext, uint cbContext, uint dwFlags, uint dwReserved );

            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int QueryCustomPolicy( [In][MarshalAs( UnmanagedType.LPWStr )] string pwszUrl, ref Guid guidKey, ref byte ppPolicy, ref uint pcbPolicy, ref byte pContext, uint cbContext, uint dwReserved );

            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int SetZoneMapping( uint dwZone, [In][MarshalAs( UnmanagedType.LPWStr )] string lpszPattern, uint dwFlags );

            [PreserveSig]
            [ return : MarshalAs( UnmanagedType.I4 ) ]
            int GetZoneMappings( uint dwZone, out UCOMIEnumString ppenumString, uint dwFlags );
        } // IInternetSecurityManager
    } // InternetOptions
} // BraneDex.Lib.RegEdit
