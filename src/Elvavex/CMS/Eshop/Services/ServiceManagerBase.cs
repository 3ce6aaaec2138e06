/*
 * Keyed service registry whose register and lookup both lock one static dictionary, so all
 * managers built on the same T share their entries.
 */
using Elvavex.Helpers;
using Kooboo;
using System;
using System.Collections.Generic;

namespace Elvavex.CMS.Eshop.Services
{
    /// <summary>
    /// The base class of the service manager.
    /// </summary>
    public abstract class ServiceManagerBase<T>
    {
        /// <summary>
        /// A static field of a generic class exists once per closed type, so every
        /// ServiceManagerBase&lt;IDeliveryService&gt; subclass works on this same dictionary.
        /// </summary>
        protected static Dictionary<string, T> services = new Dictionary<string, T>();

        public void RegisterService(string key, T service)
        {
            if (service == null)
                throw new ArgumentNullException("service");
            if (key == null)
                throw new ArgumentNullException("key");

            lock (services)
            {
                services.SetValue(key, service);
            }
        }

        public T GetService(string key, bool throwExceptionIfNotFound = true)
        {
            T service;
            lock (services)
            {
                services.TryGetValue(key, out service);
            }

            // A missing key leaves service at default(T), which for a reference T is null and
            // throws here unless the caller passed false. A null key fails earlier, inside
            // TryGetValue.
            if (throwExceptionIfNotFound && service == null)
                throw new Exception(System.StringHelper.FormatWith("Service with key '{0}' is not defined.", key));

            return service;
        }
    }
}
