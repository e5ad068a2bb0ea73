/*
 * Adds a compiled setter to the compiled getter, so a property of type T can be written through an
 * object reference without reflection on each call.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Prisarix.Acad.Emit;

internal abstract class PropertySerializerBase<T>
    : PropertySerializerGetterBase<T>
{
    protected PropertySerializerBase(Type objectType, PropertyInfo propertyInfo)
        : base(objectType, propertyInfo)
    {
        Setter = GenerateSetter(objectType, propertyInfo);
    }

    protected Action<object, T> Setter { get; private set; }

    protected virtual Action<object, T> GenerateSetter(Type objectType, PropertyInfo propInfo)
    {
        // A read-only property yields a null Setter.
        if (!propInfo.CanWrite)
        {
            return null;
        }

        ParameterExpression param = Expression.Parameter(typeof(object), "param");
        ParameterExpression newValue = Expression.Parameter(typeof(T), "newvalue");

        Expression body;
        MethodInfo setMethod = propInfo.GetSetMethod(true);

        // Non-public declaring types or setters go through ObjPropertyAccessor.SetValue by name,
        // with the value boxed; otherwise the setter is called directly on the cast instance.
        if (objectType.IsNotPublic || !setMethod.IsPublic)
        {
            MethodInfo setMethodInfo = typeof(ObjPropertyAccessor).GetMethod("SetValue");
            Guard.ThrowIf.Variable.IsNull(setMethodInfo, nameof(setMethod));
            body = Expression.Call(null,
                                   setMethodInfo,
                                   param,
                                   Expression.Constant(propInfo.Name),
                                   Expression.Convert(newValue, typeof(object)));
        }
        else
        {
            UnaryExpression instanceCast = Expression.Convert(param, objectType);
            // A conversion is added only when T differs from the property type.
            Expression valueCast = (typeof(T) == propInfo.PropertyType) ? newValue : Expression.Convert(newValue, propInfo.PropertyType);
            body = Expression.Call(instanceCast, setMethod, valueCast);
        }

        LambdaExpression lambda = Expression.Lambda(body, param, newValue);
        // The cast holds because the lambda is built from an object and a T parameter with a void
        // body.
        Expression<Action<object, T>> f = (Expression<Action<object, T>>)lambda;
        
        return f.Compile();
    }
}
