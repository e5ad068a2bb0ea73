/*
 * Serializes an enum-typed property as its member name in a string slot of the DsData. The setter
 * is emitted as IL and the getter is compiled from an expression tree. Each reaches the property
 * directly, or through ObjPropertyAccessor by property name when the declaring type or accessor is
 * not public. Saving stores the Enum.GetName output, or an empty string when that is null. Loading
 * maps the name back with EnumSerializerCache.TryParse, and a name that doesn't match leaves the
 * property unchanged.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;


using Prisarix.Utils;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    sealed class EnumPropertySerializer : PrimitivePropertySerializerBase<string>
    {
        #region Constructor

        public EnumPropertySerializer(Type objectType, PropertyInfo propertyInfo) : base(objectType, propertyInfo)
        {
        }

        #endregion


        #region Methods

        /// <summary>
        /// Builds a delegate taking the target and a name. It parses the name into a local of the
        /// property's enum type and assigns it only when parsing succeeds.
        /// </summary>
        protected override Action<object, string> GenerateSetter(Type objectType, PropertyInfo propInfo)
        {
            var dynamicMethod = new DynamicMethod(
                                                  $"{propInfo.Name}_Setter",
                                                  null,
                                                  new[]
                                                  {
                                                      typeof (object), typeof (string)
                                                  }
                                                 );

            var il = dynamicMethod.GetILGenerator();

            if (propInfo.CanWrite)
            {
                // Picks the two-parameter TryParse of EnumSerializerCache and closes it over the
                // property type. Single throws unless exactly one such overload exists.
                var parseMethod = typeof (EnumSerializerCache).GetMethods().Where(mi => mi.Name == "TryParse")
                                                               .Select(x => new
                                                                            {
                                                                                M = x, P = x.GetParameters()
                                                                            })
                                                               .Where(x => x.P.Length == 2).Select(x => x.M).Single()
                                                               .GetGenericMethodDefinition().MakeGenericMethod(propInfo.PropertyType);

                var setMethod = propInfo.GetSetMethod(true);

                // Because this is the first local declared, it is the slot later read by Ldloc_0.
                var lb = il.DeclareLocal(propInfo.PropertyType);

                // Pushes the name argument and the local's address, matching TryParse(string, out
                // TEnum), and leaves the bool result on the stack for the branch.
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Ldloca_S, lb);
                il.Emit(OpCodes.Call, parseMethod);

                var label = il.DefineLabel();

                // A false result jumps straight to return. An empty or unknown name, such as
                // "Blue" for an enum with only Red and Green, therefore writes nothing.
                il.Emit(OpCodes.Brfalse_S, label);

                // For a non-public declaring type or setter, the parsed value is boxed and passed
                // with the target and property name to ObjPropertyAccessor.SetValue instead of
                // calling the setter.
                if (objectType.IsNotPublic || !setMethod.IsPublic)
                {
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldstr, propInfo.Name);
                    il.Emit(OpCodes.Ldloc_0);
                    il.Emit(OpCodes.Box, propInfo.PropertyType);

                    var setMethodOwner = typeof (ObjPropertyAccessor).GetMethod("SetValue");

                    Guard.ThrowIf.Variable.IsNull(setMethodOwner, "setMethod");

                    il.Emit(OpCodes.Call, setMethodOwner);
                }
                else
                {
                    // Casts the target to the declaring type and calls the setter virtually with
                    // the parsed value.
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Castclass, objectType);
                    il.Emit(OpCodes.Ldloc_0);
                    il.Emit(OpCodes.Callvirt, setMethod);
                }

                il.MarkLabel(label);

                il.Emit(OpCodes.Ret);
            }
            else
            {
                // A read-only property gets a delegate that throws PropertySerializerException on
                // every call, so a non-null Setter does not by itself mean the property is
                // writable.
                il.DeclareLocal(typeof (object));

                var ctorInfo = typeof (PropertySerializerException).GetConstructor(Type.EmptyTypes);

                il.Emit(OpCodes.Newobj, ctorInfo);
                il.Emit(OpCodes.Throw);
            }

            return (Action<object, string>)dynamicMethod.CreateDelegate(typeof (Action<object, string>));
        }

        /// <summary>
        /// Returns null for a write-only property, and SaveValue turns that into
        /// PropertySerializerException. Otherwise it compiles param =&gt;
        /// Enum.GetName(PropertyType, value), reading the value directly or through
        /// ObjPropertyAccessor.GetValue.
        /// </summary>
        protected override Func<object, string> GenerateGetter(Type objectType, PropertyInfo propertyInfo)
        {
            if (!propertyInfo.CanRead)
                return null;

            var getMethod = propertyInfo.GetGetMethod(true);
            var nameGetMethod = typeof (Enum).GetMethod("GetName", new[]
                                                                   {
                                                                       typeof (Type), typeof(object)
                                                                   });

            var paramExp = System.Linq.Expressions.Expression.Parameter(typeof (object), "param");


            System.Linq.Expressions.Expression expBody;

            if (objectType.IsNotPublic || !getMethod.IsPublic)
            {
                var getMethodOwner = typeof (ObjPropertyAccessor).GetMethod("GetValue");

                Guard.ThrowIf.Variable.IsNull(getMethodOwner, "getMethod");

                expBody = System.Linq.Expressions.Expression.Call(null,
                                                                  getMethodOwner,
                                                                  paramExp,
                                                                  System.Linq.Expressions.Expression.Constant(propertyInfo.Name));
            }
            else
            {
                var objectInstance = System.Linq.Expressions.Expression.Convert(paramExp, objectType);
                var getValueExp    = System.Linq.Expressions.Expression.Property(objectInstance, propertyInfo);

                // Boxes the enum value so it fits the object parameter of Enum.GetName(Type,
                // object).
                expBody = System.Linq.Expressions.Expression.Convert(getValueExp, typeof (object));
            }

            Guard.ThrowIf.Variable.IsNull(nameGetMethod, "getName");

            // Enum.GetName yields null for a value with no matching member, for instance a
            // combination of flags or an undefined integer cast to the enum.
            var lambda = System.Linq.Expressions.Expression.Lambda<Func<object, string>>(System.Linq.Expressions.Expression.Call(null, nameGetMethod, System.Linq.Expressions.Expression.Constant(propertyInfo.PropertyType), expBody), paramExp);

            return lambda.Compile();
        }

        #endregion


        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            // Rejects a missing setter delegate before the slot is read.
            if (Setter == null)
                throw new PropertySerializerException();

            var value = propertySerializeData.DsData.GetValueT<string>(propertySerializeData.Index);

            // Parsing happens inside the generated setter, so a stored empty string leaves the
            // property at its current value.
            Setter(propertySerializeData.Obj, value);
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            if (Getter == null)
                throw new PropertySerializerException();

            var value = Getter(propertySerializeData.Obj);

            // A null name is stored as an empty string. Loading that back fails TryParse and keeps
            // the property's existing value, so such values do not round-trip.
            propertySerializeData.DsData.SetValueT(propertySerializeData.Index, value ?? string.Empty);
        }
    }
}
