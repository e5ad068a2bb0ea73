/*
 * Registers a component in Autofac under a type known only at run time, using a parameterless
 * factory that returns object. The factory is rewrapped as a typed delegate, and a generic Autofac
 * overload is called through reflection.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using RegistrationExtensions = Autofac.RegistrationExtensions;

namespace Prisarix.Platform.Platform
{
  internal static class AutofacExtension
  {
    /// <summary>
    /// Finds the Register overload whose second parameter is a Func&lt;,&gt;, which is
    /// Register&lt;T&gt;(ContainerBuilder, Func&lt;IComponentContext, T&gt;). It is looked up once
    /// so that it can later be closed over a runtime type.
    /// </summary>
    private static readonly MethodInfo RegisterMethodInfo = typeof(RegistrationExtensions)
      .GetMethods().First(m =>
      {
        var parms = m.GetParameters().Select(p => p.ParameterType).ToArray();
        return m.Name == nameof(RegistrationExtensions.Register)
               && parms.Length == 2 && parms[0] == typeof(ContainerBuilder)
               && parms[1].IsGenericType
               && parms[1].GetGenericTypeDefinition() == typeof(Func<,>);
      });

    internal static IRegistrationBuilder<object, SimpleActivatorData, SingleRegistrationStyle> RegisterCustomInstantiationType(this ContainerBuilder builder, Type type, Func<object> createAction)
    {
      Guard.ThrowIf.Argument.IsNull(builder, nameof(builder));
      Guard.ThrowIf.Argument.IsNull(type, nameof(type));
      Guard.ThrowIf.Argument.IsNull(createAction, nameof(createAction));

      // Rebuilds createAction as context => (type)createAction() and compiles it, giving the exact
      // Func<IComponentContext, type> shape the generic overload needs. The context parameter is
      // unused. For example, for type Foo this becomes Register<Foo>(builder, ctx =>
      // (Foo)createAction()). If the factory returns an object not assignable to Foo, the cast
      // fails when the component is resolved.
      var constant = Expression.Constant(createAction.Target);
      var methodInfo = createAction.Method;
      var callExpression = Expression.Call(constant, methodInfo);
      var convertedCallExpression = Expression.Convert(callExpression, type);
      var contectParameter = Expression.Parameter(typeof(IComponentContext), "context");
      var lambda = Expression.Lambda(convertedCallExpression, contectParameter);
      var f = lambda.Compile();
      return (IRegistrationBuilder<object, SimpleActivatorData, SingleRegistrationStyle>)RegisterMethodInfo.MakeGenericMethod(type).Invoke(null, new object[] { builder, f });
    }
  }
}
