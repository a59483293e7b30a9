// Stand-in for IIS's management API (Microsoft.Web.Administration.ServerManager and the types it hands out),
// a Windows host library that no registry serves here. It holds only the members the uninstaller's IIS7 class uses;
// there is no IIS here, so the sites and application pools live in this process's memory.
namespace Microsoft.Web.Administration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public enum ManagedPipelineMode
    {
        Integrated,
        Classic
    }

    public enum ProcessModelIdentityType
    {
        LocalSystem,
        LocalService,
        NetworkService,
        SpecificUser
    }

    public sealed class ServerManager : IDisposable
    {
        /// <summary>
        /// Static, so every ServerManager shares one set of pools and sites for the life of the
        /// process; IIS's ServerManager reads them from its configuration instead.
        /// </summary>
        private static readonly ApplicationPoolCollection applicationPools = new ApplicationPoolCollection();
        private static readonly SiteCollection sites = new SiteCollection();

        public ApplicationPoolCollection ApplicationPools => applicationPools;
        public SiteCollection Sites => sites;

        /// <summary>
        /// Does nothing here; in IIS, CommitChanges writes the pending changes to the
        /// configuration.
        /// </summary>
        public void CommitChanges()
        {
        }

        public void Dispose()
        {
        }
    }

    public abstract class ItemCollection<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();

        protected T AddItem(T item)
        {
            lock (this.items)
                this.items.Add(item);
            return item;
        }
        public void Remove(T item)
        {
            lock (this.items)
                this.items.Remove(item);
        }
        public IEnumerator<T> GetEnumerator()
        {
            lock (this.items)
                return this.items.ToList().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public sealed class ApplicationPoolCollection : ItemCollection<ApplicationPool>
    {
        public ApplicationPool this[string name] => this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public ApplicationPool Add(string name) => this.AddItem(new ApplicationPool { Name = name });
    }

    public sealed class ApplicationPool
    {
        public string Name { get; set; }
        public ManagedPipelineMode ManagedPipelineMode { get; set; }
        public string ManagedRuntimeVersion { get; set; }
        public ApplicationPoolProcessModel ProcessModel { get; } = new ApplicationPoolProcessModel();
    }

    public sealed class ApplicationPoolProcessModel
    {
        public TimeSpan IdleTimeout { get; set; }
        public ProcessModelIdentityType IdentityType { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public sealed class SiteCollection : ItemCollection<Site>
    {
        /// <summary>
        /// The protocol and physical path are dropped here; IIS uses them for the site's binding
        /// and root application.
        /// </summary>
        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            var site = new Site { Name = name };
            site.Bindings.Add(bindingInformation);
            return this.AddItem(site);
        }
    }

    public sealed class Site
    {
        public string Name { get; set; }
        public ApplicationDefaults ApplicationDefaults { get; } = new ApplicationDefaults();
        public BindingCollection Bindings { get; } = new BindingCollection();
    }

    public sealed class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
    }

    public sealed class BindingCollection : ItemCollection<Binding>
    {
        internal Binding Add(string bindingInformation) => this.AddItem(new Binding { BindingInformation = bindingInformation });
    }

    public sealed class Binding
    {
        public string BindingInformation { get; set; }
    }
}
