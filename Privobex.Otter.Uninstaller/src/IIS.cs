/*
 * Manages IIS application pools and web sites through one shared implementation object. `Current`
 * always returns the same IIS7 instance, built the first time it is read. Subclasses provide the
 * pool and site operations. The base class supplies two helpers: one reads the port from an IIS
 * binding string, the other adds an account to the local IIS worker groups.
 */
namespace Privobex.Otter.Uninstaller
{
    using System;
    using System.DirectoryServices;
    using Microsoft.Web.Administration;

    public abstract class IIS
    {
        /// <summary>
        /// Lazy&lt;T&gt; with only a factory is thread-safe, so IIS7 is built at most once. If its
        /// constructor throws, that exception is cached and thrown again on every read of Current.
        /// </summary>
        private static readonly Lazy<IIS7> current = new Lazy<IIS7>(() => new IIS7());

        protected IIS()
        {
        }

        public static IIS Current
        {
            get { return current.Value; }
        }

        public abstract void CreateAppPool(string name, string user, string password);
        public abstract void DeleteAppPool(string name);
        public abstract void CreateWebSite(string name, string path, string appPool, int port, string hostName);
        public abstract void DeleteWebSite(string name);
        public abstract void UpdateWebSiteConfiguration(string name);
        public abstract string GetConflictingSite(int port);

        protected int? ExtractPort(string bindingInfo)
        {
            // Binding strings have the form address:port:host. "*:8080:example" splits into three
            // parts and gives 8080. "*:8080" has only two parts, and a non-numeric port fails
            // TryParse; both give null.
            var parts = bindingInfo.Split(':');
            int port;
            if (parts.Length >= 3 && int.TryParse(parts[1], out port))
                return port;

            return null;
        }

        protected void AddUserToGroup(string userName)
        {
            if (!userName.Contains(@"\"))
                userName = Environment.MachineName + @"\" + userName;

            var machine = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
            var user = "WinNT://" + userName.Replace('\\', '/') + ",user";
            DirectoryEntry group = null;

            // Each group is tried in its own try block and every error is swallowed, so a failure
            // on the first group does not stop the add to the second.
            try
            {
                group = machine.Children.Find("IIS_WPG", "group");
                if (group != null)
                    group.Invoke("Add", new object[] { user });
            }
            catch
            {
            }

            try
            {
                group = machine.Children.Find("IIS_IUSRS", "group");
                if (group != null)
                    group.Invoke("Add", new object[] { user });
            }
            catch
            {
            }
        }
    }
}
