using Castle.MicroKernel.Registration;
using Castle.Windsor;
using System;

namespace Albatross.Common.IoC {
    /// <summary>
    /// The one Windsor container of the process.
    /// </summary>
    public static class Container {
        private static readonly IWindsorContainer _Container = new WindsorContainer();

        public static void Register(params IRegistration[] registrations) {
            _Container.Register(registrations);
        }

        public static object Resolve(Type service) {
            return _Container.Resolve(service);
        }

        /// <summary>
        /// Lets the container forget a transient it resolved, and disposes it.
        /// </summary>
        public static void Release(object instance) {
            _Container.Release(instance);
        }
    }
}
