/*
 * Carries out the IIS operations through Microsoft.Web.Administration. Every method opens its own
 * ServerManager, makes its changes, and calls CommitChanges before disposing it, so no state is
 * shared between calls. Deletions look the item up by name first, and a missing item is quietly
 * skipped. GetConflictingSite uses the base class's ExtractPort to compare every binding's port
 * with the one requested.
 */
namespace Privobex.Otter.Uninstaller
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Web.Administration;

    internal sealed class IIS7 : IIS
    {
        /// <summary>
        /// Opening and disposing a ServerManager here makes a failure to reach the IIS
        /// configuration API surface when IIS.Current is first read.
        /// </summary>
        public IIS7()
        {
            using (var manager = new ServerManager())
            {
            }
        }

        public override void CreateAppPool(string name, string user, string password)
        {
            using (var manager = new ServerManager())
            {
                var appPool = manager.ApplicationPools.Add(name);
                appPool.ManagedPipelineMode = ManagedPipelineMode.Classic;
                appPool.ManagedRuntimeVersion = "v2.0";
                appPool.ProcessModel.IdleTimeout = TimeSpan.FromMinutes(10);
                // The three built-in account names map to their matching identity types. Any other
                // string is used as a specific account with the given password, and that account
                // is also added to the IIS worker groups.
                switch (user)
                {
                    case "LocalSystem":
                        appPool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
                        break;
                    case "LocalService":
                        appPool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalService;
                        break;
                    case "NetworkService":
                        appPool.ProcessModel.IdentityType = ProcessModelIdentityType.NetworkService;
                        break;
                    default:
                        appPool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
                        appPool.ProcessModel.UserName = user;
                        appPool.ProcessModel.Password = password;
                        this.AddUserToGroup(user);
                        break;
                }

                // Without CommitChanges, the new pool and its settings are thrown away when the
                // manager is disposed.
                manager.CommitChanges();
            }
        }
        public override void DeleteAppPool(string name)
        {
            using (var manager = new ServerManager())
            {
                // If no pool has this name, nothing is removed, and committing an unchanged
                // configuration is harmless.
                var appPool = FindItem(manager.ApplicationPools, p => p.Name == name);
                if (appPool != null)
                    manager.ApplicationPools.Remove(appPool);

                manager.CommitChanges();
            }
        }

        public override void CreateWebSite(string name, string path, string appPool, int port, string hostName)
        {
            using (var manager = new ServerManager())
            {
                // With port 81 and an empty host name, the binding is "*:81:". That string still
                // has three parts, so ExtractPort reads it as 81.
                var site = manager.Sites.Add(name, "http", "*:" + port + ":" + hostName, path);
                site.ApplicationDefaults.ApplicationPoolName = appPool;
                manager.CommitChanges();
            }
        }
        public override void DeleteWebSite(string name)
        {
            using (var manager = new ServerManager())
            {
                var site = FindItem(manager.Sites, s => s.Name == name);
                if (site != null)
                    manager.Sites.Remove(site);

                manager.CommitChanges();
            }
        }

        public override void UpdateWebSiteConfiguration(string name)
        {
            using (var manager = new ServerManager())
            {
                // Expects a pool named after the site plus "AppPool"; for example, "Otter" gives
                // "OtterAppPool".
                manager.ApplicationPools[name + "AppPool"].ManagedPipelineMode = ManagedPipelineMode.Classic;
                manager.CommitChanges();
            }
        }
        public override string GetConflictingSite(int port)
        {
            using (var manager = new ServerManager())
            {
                // Returns the name of the first site that has any binding on the port. A null
                // parsed port never equals an int, so unparseable bindings never count as
                // conflicts.
                foreach (var site in manager.Sites)
                    foreach (var binding in site.Bindings)
                    {
                        var sitePort = this.ExtractPort(binding.BindingInformation);
                        if (sitePort == port)
                            return site.Name;
                    }
            }

            return null;
        }

        /// <summary>
        /// Linear search that returns the first match, or null when nothing matches. The class
        /// constraint is what allows the null return.
        /// </summary>
        private static T FindItem<T>(IEnumerable<T> items, Predicate<T> testItem) where T : class
        {
            foreach (var item in items)
                if (testItem(item))
                    return item;

            return null;
        }
    }
}
