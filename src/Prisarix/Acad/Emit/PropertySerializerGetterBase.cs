/*
 * Builds a compiled getter that reads a property as T from an object reference; every serializer
 * here rests on it.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Prisarix.Acad.Emit;

internal abstract class PropertySerializerGetterBase<T>
{
    protected PropertySerializerGetterBase(Type objectType, PropertyInfo propertyInfo)
    {
        Getter = GenerateGetter(objectType, propertyInfo);
    }

    protected virtual Func<object, T> GenerateGetter(Type objectType, PropertyInfo propertyInfo)
    {
        // A write-only property yields a null Getter.
        if (!propertyInfo.CanRead)
        {
            return null;
        }

        MethodInfo getMethod = propertyInfo.GetGetMethod(true);

        ParameterExpression param = Expression.Parameter(typeof(object), "param");

        Expression body;

        // Non-public declaring types or getters are read by name through
        // ObjPropertyAccessor.GetValue; otherwise the getter is called on the cast instance.
        if (objectType.IsNotPublic || !getMethod.IsPublic)
        {
            MethodInfo getMethodInfo = typeof(ObjPropertyAccessor).GetMethod("GetValue");
            Guard.ThrowIf.Variable.IsNull(getMethodInfo, nameof(getMethod));
            body = Expression.Call(null,
                                   getMethodInfo,
                                   param,
                                   Expression.Constant(propertyInfo.Name));
        }
        else
        {
            UnaryExpression instanceCast = Expression.Convert(param, objectType);
            body = Expression.Property(instanceCast, propertyInfo);
        }

        // The accessor path returns object, so it is always cast; the direct path is cast only
        // when T differs, e.g. a List<int> property read as IList.
        if (typeof(T) != propertyInfo.PropertyType || objectType.IsNotPublic || !getMethod.IsPublic)
        {
            body = Expression.Convert(body, typeof(T));
        }

        Expression<Func<object, T>> lambdaExpr = (Expression<Func<object, T>>)Expression.Lambda(body, param);
        return lambdaExpr.Compile();
    }

    protected Func<object, T> Getter { get; private set; }
}
