/*
 * Registers request handlers found in an assembly with the shared container. Each becomes a
 * transient service keyed by the request type taken from the first generic argument of its direct
 * base class.
 */
using Albatross.Common.IoC;
using Albatross.Common.Messaging;
using Albatross.ServerSide.Messaging;
using Castle.MicroKernel.Registration;
using System;
using System.Reflection;

namespace Albatross.ServerSide {
    public static class ComponentRegistration {
        public static void RegisterRequestHandlersFrom(Assembly assembly) {
            Type handlerType = typeof(RequestHandler);
            foreach (Type t in assembly.GetTypes()) {
                if (t.IsSubclassOf(handlerType) && t.BaseType.IsGenericType) {
                    Type requestType = t.BaseType.GetGenericArguments()[0];
                    // An open generic request type is registered by its generic type definition,
                    // so Foo<T> becomes Foo<>.
                    if (requestType.IsGenericType && requestType.ContainsGenericParameters) {
                        requestType = requestType.GetGenericTypeDefinition();
                    }

                    Register(Component.For(requestType).ImplementedBy(t).LifeStyle.Transient);
                }
            }
        }

        private static void Register(params IRegistration[] registrations) {
            Container.Register(registrations);
        }
    }
}
