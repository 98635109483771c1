using System;
using System.ComponentModel;

namespace DesignSites
{
    /// <summary>
    /// 为组件提供设计模式下的站点，将服务请求转发给外部服务提供者
    /// </summary>
    internal class DesignSite : ISite, IServiceProvider
    {
        private readonly IServiceProvider serviceProvider;
        private bool inGetService;
        private readonly IComponent component;

        public DesignSite(IServiceProvider sp, IComponent component)
        {
            this.serviceProvider = sp;
            this.component = component;
        }

        public IComponent Component
        {
            get { return this.component; }
        }

        /// <summary>
        /// This site has no container. Name is always null, and setting it has no effect.
        /// </summary>
        public IContainer? Container
        {
            get { return null; }
        }

        public bool DesignMode
        {
            // Always true, so the sited component acts as if it were in a designer.
            get { return true; }
        }

        public string? Name
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// If the provider asks this site for a service again during its own lookup, null is
        /// returned instead of recursing.
        /// </summary>
        public object? GetService(Type serviceType)
        {
            // 防止服务提供者反向请求本站点时出现递归
            if(this.inGetService || this.serviceProvider == null)
            {
                return null;
            }
            try
            {
                this.inGetService = true;
                return this.serviceProvider.GetService(serviceType);
            }
            finally
            {
                // This is reset in finally, so a provider that throws does not leave the site
                // refusing every later request.
                this.inGetService = false;
            }
        }
    }
}
