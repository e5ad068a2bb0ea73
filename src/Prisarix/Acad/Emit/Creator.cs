/*
 * Builds, once per type, a compiled delegate that creates instances, so later creation avoids
 * reflection. A public constructor taking IAcadNet wins. Only when there is none is a
 * parameterless constructor compiled, and Create calls whichever delegate exists.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Prisarix.Acad.Emit {
    internal sealed class Creator : IObjectCreator {
        private System.Type Type { get; }

        public Creator(System.Type type) {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            Type = type;
            NetCtor = CompileConstructorWithModelNetParam();
            if (NetCtor != null) {
                return;
            }
            DefCtor = CompileDefaultConstructor();
        }

        /// <summary>
        /// Throws when the type is an IAcadObject lacking a constructor(IAcadNet), so such objects
        /// are never built without their net; other types get null here.
        /// </summary>
        private Func<IAcadNet, object> CompileConstructorWithModelNetParam() {
            ParameterExpression param = Expression.Parameter(typeof(IAcadNet), "net");
            ConstructorInfo ctor = ObjectCreatorHelper.GetNetConstructor(Type);
            if (ctor == null) {
                if (typeof(IAcadObject).IsAssignableFrom(Type)) {
                    throw new Exception(Type.Name + " hasn't ctor(IAcadNet) but is IAcadObject");
                }
                return null;
            }
            NewExpression newExpr = Expression.New(ctor, param);
            Expression<Func<IAcadNet, object>> newExpression = Expression.Lambda<Func<IAcadNet, object>>(Expression.Convert(newExpr, typeof(object)), param);
            return newExpression.Compile();
        }

        private Func<object> CompileDefaultConstructor() {
            // Expression.New(Type) throws for a reference type with no parameterless constructor,
            // so such a type fails when its Creator is constructed.
            NewExpression newExpression = Expression.New(Type);
            return Expression.Lambda<Func<object>>(Expression.Convert(newExpression, typeof(object))).Compile();
        }

        private Func<IAcadNet, object> NetCtor { get; }

        private Func<object> DefCtor { get; }

        public object Create(IAcadNet net) {
            if (NetCtor != null) {
                return NetCtor.Invoke(net);
            }
            if (DefCtor != null) {
                return DefCtor.Invoke();
            }
            return Activator.CreateInstance(Type);
        }
    }
}
