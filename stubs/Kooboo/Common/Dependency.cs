// Stand-in for Kooboo CMS 4: the dependency container behind EngineContext.Current.
// Classes marked [Dependency] in the loaded assemblies are registered by service type and key;
// the higher Order wins for one service and key. Constructors are injected from the container
// and from Parameter values given to Resolve.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Kooboo.CMS.Common.Runtime.Dependency;

namespace Kooboo.CMS.Common.Runtime.Dependency
{
    public enum ComponentLifeStyle
    {
        Transient,
        Singleton
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type serviceType, ComponentLifeStyle lifeStyle = ComponentLifeStyle.Transient)
        {
            ServiceType = serviceType;
            LifeStyle = lifeStyle;
            Key = "";
        }
        public Type ServiceType { get; private set; }
        public ComponentLifeStyle LifeStyle { get; private set; }
        public string Key { get; set; }
        public int Order { get; set; }
    }
}

namespace Kooboo.CMS.Common.Runtime
{
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public interface IContainerManager
    {
        void AddComponentInstance<TService>(object instance, string key = "");
        T Resolve<T>(string key = "", params Parameter[] parameters) where T : class;
        object Resolve(Type type, string key = "", params Parameter[] parameters);
        IEnumerable<T> ResolveAll<T>() where T : class;
        Type GetImplementation(Type service, string key);
    }

    public interface IEngine
    {
        IContainerManager ContainerManager { get; }
        T Resolve<T>(params Parameter[] parameters) where T : class;
        IEnumerable<T> ResolveAll<T>() where T : class;
    }

    public static class EngineContext
    {
        static IEngine current;

        public static IEngine Current
        {
            get
            {
                if (current == null) Initialize(AppDomain.CurrentDomain.GetAssemblies());
                return current;
            }
        }

        /// <summary>Builds the container from the [Dependency] classes of the given assemblies.</summary>
        public static IEngine Initialize(IEnumerable<Assembly> assemblies)
        {
            var container = new ContainerManager();
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract))
                    foreach (DependencyAttribute attr in type.GetCustomAttributes(typeof(DependencyAttribute), false))
                        container.Register(attr.ServiceType, type, attr.Key ?? "", attr.LifeStyle, attr.Order);
            }
            current = new Engine(container);
            return current;
        }

        class Engine : IEngine
        {
            public Engine(IContainerManager container) { ContainerManager = container; }
            public IContainerManager ContainerManager { get; private set; }
            public T Resolve<T>(params Parameter[] parameters) where T : class
            {
                return ContainerManager.Resolve<T>("", parameters);
            }
            public IEnumerable<T> ResolveAll<T>() where T : class
            {
                return ContainerManager.ResolveAll<T>();
            }
        }
    }

    public class ContainerManager : IContainerManager
    {
        class Registration
        {
            public Type Implementation;
            public ComponentLifeStyle LifeStyle;
            public int Order;
            public object Instance;
        }

        readonly Dictionary<Type, Dictionary<string, Registration>> registrations = new Dictionary<Type, Dictionary<string, Registration>>();

        public void Register(Type service, Type implementation, string key, ComponentLifeStyle lifeStyle, int order)
        {
            lock (registrations)
            {
                Dictionary<string, Registration> byKey;
                if (!registrations.TryGetValue(service, out byKey)) registrations[service] = byKey = new Dictionary<string, Registration>();
                Registration existing;
                if (byKey.TryGetValue(key, out existing) && existing.Order > order) return;
                byKey[key] = new Registration { Implementation = implementation, LifeStyle = lifeStyle, Order = order };
            }
        }

        public void AddComponentInstance<TService>(object instance, string key = "")
        {
            lock (registrations)
            {
                Dictionary<string, Registration> byKey;
                if (!registrations.TryGetValue(typeof(TService), out byKey)) registrations[typeof(TService)] = byKey = new Dictionary<string, Registration>();
                byKey[key ?? ""] = new Registration { Implementation = instance.GetType(), LifeStyle = ComponentLifeStyle.Singleton, Order = int.MaxValue, Instance = instance };
            }
        }

        public T Resolve<T>(string key = "", params Parameter[] parameters) where T : class
        {
            return (T)Resolve(typeof(T), key, parameters);
        }

        /// <summary>The class registered for the service under the key, or null.</summary>
        public Type GetImplementation(Type service, string key)
        {
            lock (registrations)
            {
                Dictionary<string, Registration> byKey;
                Registration registration;
                return registrations.TryGetValue(service, out byKey) && byKey.TryGetValue(key ?? "", out registration) ? registration.Implementation : null;
            }
        }

        public IEnumerable<T> ResolveAll<T>() where T : class
        {
            List<string> keys;
            lock (registrations)
            {
                Dictionary<string, Registration> byKey;
                keys = registrations.TryGetValue(typeof(T), out byKey) ? byKey.OrderBy(it => it.Value.Order).Select(it => it.Key).ToList() : new List<string>();
            }
            return keys.Select(k => Resolve<T>(k)).ToList();
        }

        /// <summary>Returns null for a service that is neither registered nor a concrete class.</summary>
        public object Resolve(Type type, string key = "", params Parameter[] parameters)
        {
            Registration registration = null;
            lock (registrations)
            {
                Dictionary<string, Registration> byKey;
                if (registrations.TryGetValue(type, out byKey)) byKey.TryGetValue(key ?? "", out registration);
            }
            if (registration == null)
            {
                if (!string.IsNullOrEmpty(key) || !type.IsClass || type.IsAbstract || type.ContainsGenericParameters) return null;
                return Create(type, parameters);
            }
            if (registration.LifeStyle == ComponentLifeStyle.Singleton && (parameters == null || parameters.Length == 0))
            {
                lock (registration)
                {
                    if (registration.Instance == null) registration.Instance = Create(registration.Implementation, parameters);
                    return registration.Instance;
                }
            }
            return Create(registration.Implementation, parameters);
        }

        object Create(Type type, Parameter[] parameters)
        {
            parameters = parameters ?? new Parameter[0];
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var args = new List<object>();
                foreach (var p in ctor.GetParameters())
                {
                    var given = parameters.FirstOrDefault(it => it.Name == p.Name);
                    object value = given != null ? given.Value : null;
                    if (given == null && !p.ParameterType.IsValueType && p.ParameterType != typeof(string) && p.ParameterType != type)
                        value = Resolve(p.ParameterType);
                    if (given == null && value == null)
                    {
                        if (!p.HasDefaultValue) { args = null; break; }
                        value = p.DefaultValue;
                    }
                    args.Add(value);
                }
                if (args != null) return ctor.Invoke(args.ToArray());
            }
            throw new InvalidOperationException("Cannot create " + type.FullName + ": no constructor can be satisfied.");
        }
    }
}
