/*
 * A data type described by a CLR Type held in Object. Type checks, instance creation and the Type
 * property all go through that Type, and Copy shares it with the copy. Instances are made through
 * Create because the constructor is private.
 */
using System;
using System.Reflection;
using Prisarix.Data.DataModel;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    internal class ReflectionDataType : DataType, IObjectProvider<Type>
    {
        #region Конструктор

        public static ReflectionDataType Create()
        {
            return new ReflectionDataType();
        }
        private ReflectionDataType()
        { }

        #endregion Конструктор
#region Свойства

        #region IObjectProvider<Type> Members
        public Type Object { get; set; }

        #endregion IObjectProvider<Type> Members
        
        public override bool IsTypeAssignableFrom(Type type)
        {
            // Object must be set; this returns true when a value of the given type can be assigned
            // to a variable of Object's type.
            return Object.IsAssignableFrom(type);
        }

        public override object CreateInstance()
        {
            // Needs a public parameterless constructor on Object, otherwise Activator throws.
            return Activator.CreateInstance(Object);
        }


        public override Type Type
        {
            get { return Object; }
        }

#endregion Свойства
#region Copy

        public override IItem Copy()
        {
            ReflectionDataType item = base.Copy() as ReflectionDataType;
            item.Object = Object;
            return item;
        }

        protected override IItem CreateItem()
        {
            // Copy creates its new item here, which can reach the private constructor from inside
            // the class.
            return new ReflectionDataType();
        }

#endregion Copy
    }
}
