namespace Dalnonia.SICom.Presentation.Core
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Registry of the presentation services (dialogs and window mappings) that the view models resolve.
    /// </summary>
    public static class ServiceLocator
    {
        #region Fields

        private static readonly Dictionary<Type, Func<object>> _Services = new Dictionary<Type, Func<object>>();

        #endregion

        #region Methods

        /// <summary>
        /// Registers T as the service TInterface: each Resolve creates a new T.
        /// </summary>
        public static void Register<TInterface, T>() where T : TInterface, new()
        {
            lock (_Services)
                _Services[typeof(TInterface)] = () => new T();
        }

        /// <summary>
        /// Registers T as the service TInterface: the first Resolve creates the one T that all share.
        /// </summary>
        public static void RegisterSingleton<TInterface, T>() where T : TInterface, new()
        {
            Lazy<T> instance = new Lazy<T>(() => new T());
            lock (_Services)
                _Services[typeof(TInterface)] = () => instance.Value;
        }

        /// <summary>
        /// Returns the service registered as TInterface.
        /// </summary>
        public static TInterface Resolve<TInterface>()
        {
            Func<object> factory;
            lock (_Services)
                if (!_Services.TryGetValue(typeof(TInterface), out factory))
                    throw new InvalidOperationException("No service registered for " + typeof(TInterface).FullName);
            return (TInterface)factory();
        }

        #endregion
    }
}
