// Stand-in for the Melsatra service container: one instance per registered type.
using System;
using System.Collections.Generic;

namespace Melsatra
{
    public static class SC
    {
        static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static void Register<T>(T instance) => _services[typeof(T)] = instance;

        public static T Resolve<T>()
        {
            if (!_services.TryGetValue(typeof(T), out var instance))
                throw new InvalidOperationException("SC: no " + typeof(T).FullName + " is registered.");
            return (T)instance;
        }

        public static bool TryResolve<T>(out T instance)
        {
            var found = _services.TryGetValue(typeof(T), out var value);
            instance = found ? (T)value : default;
            return found;
        }
    }
}
