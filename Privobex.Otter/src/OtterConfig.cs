using System;
using System.ComponentModel;
using System.Linq;
using Privobex.Otter.Data;
using Privobex.Otter.Extensibility.Credentials;
using Privobex.Serialization;

namespace Privobex.Otter
{
    /// <summary>
    /// Provides access to OtterConfiguration values.
    /// </summary>
    public abstract class OtterConfig : OtterConfig<OtterConfig>
    {
        private OtterConfig() { }

        /// <summary>
        /// Gets or sets the base URL used to connect to Otter online services.
        /// </summary>
        [Description("The base URL for online integration with Otter.")]
        public static string IntegrationUrl
        {
            get { return ReadValue(); }
            set { WriteValue(value); }
        }
        /// <summary>
        /// Gets or sets the base URL that represents the host name and port number used to present Otter to the outside world.
        /// </summary>
        [Description("The base URL that represents the host and port when connecting to Otter from the web.")]
        public static string OtterBaseUrl
        {
            get { return ReadValue(); }
            set { WriteValue(value); }
        }

        /// <summary>
        /// Provides access to Otter extension configuration values.
        /// </summary>
        public sealed class Extensions : OtterConfig<Extensions>
        {
            private Extensions() { }
            /// <summary>
            /// Gets or sets the full path of the extensions library on the Otter server.
            /// </summary>
            [Description("The full path of the extensions library on the Otter server.")]
            public static string ExtensionsPath
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the temporary directory used to store extension files while they are being loaded by the Otter service.
            /// </summary>
            [Description("Temporary directory where extensions are extracted before being loaded by the Otter service.")]
            public static string ServiceTempPath
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the temporary directory used to store extension files while they are being loaded by the Otter web application.
            /// </summary>
            [Description("Temporary directory where extensions are extracted before being loaded by the Otter web application.")]
            public static string WebTempPath
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the URL of the ProGet Universal Feed from which extensions should be retrieved.
            /// </summary>
            [Description("URL of the ProGet universal feed that contains available extensions.")]
            public static string UpdateFeedUrl
            {
                get { return AH.CoalesceString(ReadValue(), "https://extensions.example/den/feed"); }
                set { WriteValue(value); }
            }
        }
        /// <summary>
        /// Provides access to Otter execution configuration values.
        /// </summary>
        public sealed class Execution : OtterConfig<Execution>
        {
            private Execution() { }
            /// <summary>
            /// Gets or sets the amount of time (seconds) between routine configuration checks.
            /// </summary>
            [Description("Determines the number of seconds that should elapse before routine configuration drift collection and remediation occurs. A value of 0 disables routine configuration drift collection, and a negative value will cause the routine configuration to only occur one time immediately when the Otter service is started. A value of 1 hour (3600 seconds) is recommended for most installations.")]
            public static int RoutineConfigurationExecutionThrottle
            {
                get { return ReadInt32() ?? 3600; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the default temporary directory for jobs on the Otter server.
            /// </summary>
            [Description("The default temporary directory for executions on the Otter server.")]
            public static string DefaultWorkingDirectory
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// When true, the managed SSHNET library will be used for all SSH connections. When false, the native libssh2 library will be used. Changing this setting requires a web and service restart to take effect.
            /// </summary>
            [Description("When true, the managed SSHNET library will be used for all SSH connections. When false, the native libssh2 library will be used. Changing this setting requires a web and service restart to take effect.")]
            public static bool UseAlternateSshLibrary
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
        }
        /// <summary>
        /// Provides access to Otter infrastructure synchronization settings.
        /// </summary>
        public sealed class InfrastructureSync : OtterConfig<InfrastructureSync>
        {
            /// <summary>
            /// Indicates whether automatic infrastructure synchronization is enabled.
            /// </summary>
            [Description("Indicates whether automatic infrastructure synchronization is enabled.")]
            public static bool Enabled
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the credential name used to authenticate to a synchronization source.
            /// </summary>
            [Description("The credential name used to connect to the synchronization source. This value should contain the credential type followed by the scope resolution operator to indicate the product source, e.g. Otter::MyCredentials or BuildMaster::MyCredentials.")]
            public static string CredentialName
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Parses the configured credential name.
            /// </summary>
            public static Extensibility.Credentials.CredentialName GetCredentialName()
            {
                return Extensibility.Credentials.CredentialName.TryParse(CredentialName);
            }

            /// <summary>
            /// Gets or sets the frequency (seconds) of polling of a synchronization source.
            /// </summary>
            [Description("The frequency (in seconds) of polling when a synchronization source is specified.")]
            public static int Frequency
            {
                get { return ReadInt32() ?? 60; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Determines whether the infrastructure synchronization background task should execute in dry-run mode and not make any changes to the system.
            /// </summary>
            [Description("Determines whether the infrastructure synchronization background task should execute in dry-run mode and not make any changes to the system.")]
            public static bool DryRun
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Indicates whether automatic infrastructure synchronization banners should be shown on servers, roles, and environments pages.
            /// </summary>
            [Description("Indicates whether automatic infrastructure synchronization banners should be shown on servers, roles, and environments pages.")]
            public static bool ShowBanner
            {
                get { return ReadBoolean() ?? true; }
                set { WriteValue(value); }
            }
        }
        /// <summary>
        /// Provides access to Otter Licensing settings.
        /// </summary>
        public sealed class Licensing : OtterConfig<Licensing>
        {
            private Licensing() { }
            /// <summary>
            /// The license key.
            /// </summary>
            [Description("The license key.")]
            public static string Key
            {
                get { return ReadValue() ?? ""; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// The activation code.
            /// </summary>
            [Description("The activation code.")]
            public static string ActivationCode
            {
                get { return ReadValue() ?? ""; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Indicates that Express Edition information panels should be displayed in the UI. This value is ignored for Enterprise or Trial editions of Otter.
            /// </summary>
            [Description("Indicates that Express Edition information panels should be displayed in the UI. This value is ignored for Enterprise or Trial editions of Otter.")]
            public static bool ShowExpressEditionNotices
            {
                get { return ReadBoolean() ?? true; }
                set { WriteValue(value); }
            }
        }
        /// <summary>
        /// Provides access Otter Update settings.
        /// </summary>
        public sealed class Updates : OtterConfig<Updates>
        {
            private Updates() { }
            /// <summary>
            /// Determines whether update checks should occur from the Otter service. The default value is true.
            /// </summary>
            [Description("Determines whether update checks should occur from the Otter service. The default value is true.")]
            public static bool PerformUpdateChecks
            {
                get { return ReadBoolean() ?? true; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Specifies whether update checks should show a notification when a newer beta version has been released.
            /// </summary>
            [Description("Specifies whether update checks should show a notification when a newer beta version has been released.")]
            public static bool IncludeBeta
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Specifies the version number that, when equal to the most recently released version, is hidden from the UI.
            /// </summary>
            [Description("Specifies the version number that, when equal to the most recently released version, is hidden from the UI.")]
            [Undisclosed]
            public static string SkipVersion
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Specifies the time (UTC) that the update notification should not be shown in the UI.
            /// </summary>
            [Description("Specifies the time (UTC) that the update notification should not be shown in the UI.")]
            [Undisclosed]
            public static DateTime? HideUntil
            {
                get { return ReadDateTime(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Contains the latest updates information, which is base-64 encoded and gzipped.
            /// </summary>
            [Description("Contains the latest updates information, which is base-64 encoded and gzipped.")]
            [Undisclosed]
            public static string LatestUpdates
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Specifies the last time (UTC) Otter checked for an update.
            /// </summary>
            [Description("Specifies the last time (UTC) Otter checked for an update.")]
            [Undisclosed]
            public static DateTime? LastUpdateCheck
            {
                get { return ReadDateTime(); }
                set { WriteValue(value); }
            }
        }
        /// <summary>
        /// Provides access to Smtp configuration values.
        /// </summary>
        public sealed class Smtp : OtterConfig<Smtp>
        {
            private Smtp() { }
            /// <summary>
            /// Gets or sets the host name or IP address of the SMTP server.
            /// </summary>
            [Description("The host name or IP address of the SMTP server.")]
            public static string Host
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the port number.
            /// </summary>
            [Description("The port number used to connect to the SMTP server; the default is 25.")]
            public static int Port
            {
                get { return ReadInt32() ?? 25; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the username.
            /// </summary>
            [Description("The username used to authenticate with the SMTP server. If a username is not supplied, Otter will use the identity that hosts the web server or service to authenticate.")]
            public static string UserName
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the password.
            /// </summary>
            [Description("The password used to authenticate with the SMTP server.")]
            public static string Password
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the value that indicates whether SSL encryption should be used when connecting to the SMTP server.
            /// </summary>
            [Description("Determines whether SSL is used to connect to the SMTP server.")]
            public static bool EnableSSL
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the address that appears in the "From" field of any emails sent by the server.
            /// </summary>
            [Description("The \"from\" address of any emails sent from the system.")]
            public static string FromAddress
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the name that appears in the "From" field of any emails sent by the server.
            /// </summary>
            [Description("The \"from\" name of any emails sent from the system.")]
            public static string FromName
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the timeout (in seconds).
            /// </summary>
            [Description("The number of seconds before the SMTP client should timeout; the default is 15.")]
            public static int Timeout
            {
                get { return ReadInt32() ?? 15; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Sets the System.Net.Mail.SmtpClient.Host, System.Net.Mail.SmtpClient.Port, System.Net.Mail.SmtpClient.EnableSsl, System.Net.Mail.SmtpClient.DeliveryMethod and System.Net.Mail.SmtpClient.Credentials properties.
            /// </summary>
            public static System.Net.Mail.SmtpClient CreateClient()
            {
                var client = new System.Net.Mail.SmtpClient(Host, Port);
                client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                client.Timeout = Timeout * 1000;
                client.EnableSsl = EnableSSL;
                var userName = UserName;
                if (!string.IsNullOrWhiteSpace(userName))
                    client.Credentials = new System.Net.NetworkCredential(userName, Password);
                return client;
            }
            /// <summary>
            /// Creates an System.Net.Mail.MailMessage initialized with the <see cref="FromAddress"/> and <see cref="FromName"/> properties.
            /// </summary>
            public static System.Net.Mail.MailMessage CreateMessage()
            {
                return new System.Net.Mail.MailMessage
                {
                    From = new System.Net.Mail.MailAddress(FromAddress, FromName)
                };
            }
        }
        /// <summary>
        /// Provides access to Otter Web Proxy configuration values.
        /// </summary>
        public sealed class Proxy : OtterConfig<Proxy>
        {
            private Proxy() { }
            /// <summary>
            /// Indicates whether Web Proxy configuration settings are active in configuration settings.
            /// </summary>
            [Description("Determines whether Otter should use a web proxy.")]
            public static bool Enabled
            {
                get { return ReadBoolean() ?? true; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Indicates whether the system default Web Proxy should be used; the Enabled property must be set to true for this value to be considered.
            /// </summary>
            [Description("Determines whether Otter should use the system default web proxy; the Enabled setting must be set to true for this value to be considered.")]
            public static bool UseDefault
            {
                get { return ReadBoolean() ?? true; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Indicates whether the Web Proxy should be bypassed for local addresses. The Enabled property must be set to true for this value to be considered.
            /// </summary>
            [Description("Determines whether Otter should bypass the web proxy for local addresses and the Enabled setting must be set to true for this value to be considered.")]
            public static bool BypassOnLocal
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the host name or IP address of the Web Proxy server.
            /// </summary>
            [Description("The host name or IP address of the proxy server.")]
            public static string Host
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the port number.
            /// </summary>
            [Description("The port number used to connect to the proxy server.")]
            public static int Port
            {
                get { return ReadInt32() ?? 80; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the username.
            /// </summary>
            [Description("The username used to authenticate with the proxy server.")]
            public static string UserName
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets the password.
            /// </summary>
            [Description("The password used to authenticate with the proxy server.")]
            public static string Password
            {
                get { return ReadValue(); }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets a list of URLs that will bypass the Web Proxy server when connecting.
            /// </summary>
            [Description("A newline-separated list of URLs that will bypass the proxy server.")]
            public static string[] BypassUrls
            {
                get { return ReadArray(); }
                set { WriteArray(value); }
            }
            /// <summary>
            /// Creates and configures an System.Net.IWebProxy from the current configuration values.
            /// </summary>
            public static System.Net.IWebProxy CreateFromConfig()
            {
                if (Enabled)
                {
                    if (UseDefault)
                        return System.Net.WebRequest.GetSystemWebProxy();

                    return new System.Net.WebProxy
                    {
                        BypassProxyOnLocal = BypassOnLocal,
                        BypassList = BypassUrls,
                        Address = new System.UriBuilder("http", Host, Port).Uri,
                        Credentials = new System.Net.NetworkCredential(UserName, Password)
                    };
                }
                return null;
            }
        }
        /// <summary>
        /// Provides access to Web configuration values.
        /// </summary>
        public sealed class Web : OtterConfig<Web>
        {
            private Web() { }
            /// <summary>
            /// Gets or sets a value indicting whether Windows Integrated Authentication should be allowed instead of forms-based authentication.
            /// </summary>
            [Description("Indicates whether Windows Integrated Authentication should be used instead of forms-based authentication. This value should normally be set to \"false\" if UserDirectoryId is set to 1. If set to \"true\" with UserDirectoryId > 1, entering login credentials is not required. IIS-hosted instances require additional configuration, consult the Otter documentation for more information.")]
            public static bool IntegratedAuthenticationEnabled
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// The ID of the user directory to authenticate against.
            /// </summary>
            [Description("The integer ID of the user directory used by the web application. Valid values are: 1 = built-in, 2 = LDAP, 3 = Active Directory Multiple Domain Forest.")]
            public static int UserDirectoryId
            {
                get { return ReadInt32() ?? 1; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Gets or sets a value indicting whether the warning Otter displays if the service is stopped should be ignored.
            /// </summary>
            [Description("If set to \"true\", a notification-bar alert will not be dispatched if the service is stopped. This is intended for internal/development purposes only.")]
            [Undisclosed]
            public static bool IgnoreServiceWarning
            {
                get { return ReadBoolean() ?? false; }
                set { WriteValue(value); }
            }
            /// <summary>
            /// Indicates whether a friendly error page is displayed instead of the default ASP.NET yellow screen.
            /// </summary>
            [Description("Determines whether a friendly error page is displayed instead of the default ASP.NET yellow screen.")]
            public static bool DisplayFriendlyErrorPage
            {
                get { return ReadBoolean() ?? true; }
                set { WriteValue(value); }
            }
        }
    }
}
