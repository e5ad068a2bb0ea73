/*
 * Maps device interfaces to concrete device classes and creates device instances through those
 * maps. The constructor fills four lookup tables once by reflecting over the assembly that holds
 * OpsDevice, reading each type's main-implemented-interface attribute and its creation flags. The
 * create methods look up the requested interface T, hand the concrete type to an object factory
 * and cast the result back to T. The type getters just return the mapped class.
 */
using Prisarix.Acad;
using Prisarix.CAE.IFaces;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Impl.Devices;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;

namespace Prisarix.OPS.Impl.Services
{
   [Component]
   internal sealed class OpsModelDeviceCreator : IModelDeviceCreator
   {
      #region Fields

      /// <summary>
      /// Interface-to-class map for types flagged ImplType, read by NewT and by both GetImplType
      /// overloads.
      /// </summary>
      private readonly Dictionary<Type, Type> _implClassesType;

      /// <summary>
      /// There is one map per creation path, each keyed by the interface named in the attribute.
      /// </summary>
      private readonly Dictionary<Type, Type> _implClassesForCreateDo;
      private readonly Dictionary<Type, Type> _implClassesForCreateComplexElement;
      private readonly Dictionary<Type, Type> _implClassesForCreateObject;

      private readonly IWoObjectFactory _woObjectFactory;

      #endregion

      #region Constructors

      public OpsModelDeviceCreator(IWoObjectFactory woObjectFactory)
      {
         Guard.ThrowIf.Argument.IsNull(woObjectFactory);
         _woObjectFactory = woObjectFactory;

         _implClassesType = new Dictionary<Type, Type>();

         _implClassesForCreateDo = new Dictionary<Type, Type>();
         _implClassesForCreateComplexElement = new Dictionary<Type, Type>();
         _implClassesForCreateObject = new Dictionary<Type, Type>();

         Type[] allTypes = typeof(OpsDevice).Assembly.GetTypes();
         foreach (Type type in allTypes)
         {
            // Passing false ignores inherited attributes, so a type is registered only if it
            // declares the attribute itself.
            object[] attributes = type.GetCustomAttributes(typeof(MainImplementedInterfaceAttribute), false);
            if (attributes.Length == 0)
            {
               continue;
            }

            // Only the first attribute is read. The flags are bits, so one type can land in
            // several maps: for example, CreateDo | ImplType adds it to both the CreateDo map and
            // the type map.
            MainImplementedInterfaceAttribute attribute = attributes[0] as MainImplementedInterfaceAttribute;
            if (attribute != null)
            {
               if ((attribute.DeviceCreateType & DeviceCreateType.CreateDo) == DeviceCreateType.CreateDo)
               {
                  // Dictionary.Add throws if two types name the same interface with the same flag,
                  // and that stops construction.
                  _implClassesForCreateDo.Add(attribute.Interface, type);
               }

               if ((attribute.DeviceCreateType & DeviceCreateType.CreateComplexElement) == DeviceCreateType.CreateComplexElement)
               {
                  _implClassesForCreateComplexElement.Add(attribute.Interface, type);
               }

               if ((attribute.DeviceCreateType & DeviceCreateType.CreateObject) == DeviceCreateType.CreateObject)
               {
                  _implClassesForCreateObject.Add(attribute.Interface, type);
               }

               if ((attribute.DeviceCreateType & DeviceCreateType.ImplType) == DeviceCreateType.ImplType)
               {
                  _implClassesType.Add(attribute.Interface, type);
               }
            }
         }
      }

      #endregion

      #region Implementation of IModelDeviceCreator

      public T CreateDo<T>(IAcadNet net, int paperId) where T : class
      {
         if (!_implClassesForCreateDo.ContainsKey(typeof(T)))
         {
            return null;
         }

         Type resType = _implClassesForCreateDo[typeof(T)];
         // The as cast yields null when the created object does not implement T. Callers therefore
         // get null both for an unmapped T and for a mismatch.
         return net.ObjectFactory.CreateDo(resType, paperId) as T;
      }

      public T CreateComplexElement<T>(IAcadNet net, List<ObjectId> subObjIds, Point3d position) where T : class
      {
         // A null list throws, whereas an empty list or an unmapped T returns null before the
         // factory is called.
         Guard.ThrowIf.Argument.IsNull(subObjIds);

         if (subObjIds.Count == 0)
         {
            return null;
         }

         if (!_implClassesForCreateComplexElement.ContainsKey(typeof(T)))
         {
            return null;
         }

         Type resType = _implClassesForCreateComplexElement[typeof(T)];
         Guard.ThrowIf.Variable.IsNull(resType);

         return _woObjectFactory.CreateComplexElement(net, resType, subObjIds, position) as T;
      }

      public T CreateObject<T>(WoUgoData ugoData, IAcadNet net, Point3d position, double deviceAngle, Point3d zVec) where T : class
      {
         if (!_implClassesForCreateObject.ContainsKey(typeof(T)))
         {
            return null;
         }

         Type resType = _implClassesForCreateObject[typeof(T)];
         Guard.ThrowIf.Variable.IsNull(resType);

         // Unlike CreateDo, this path goes through the injected WO factory rather than the net's
         // own object factory.
         return _woObjectFactory.CreateObject(net, ugoData, resType, position, deviceAngle, zVec) as T;
      }

      #endregion

      #region Methods

      public Type NewT<T>() where T : class
      {
         if (!_implClassesType.ContainsKey(typeof(T)))
         {
            return null;
         }

         return _implClassesType[typeof(T)];
      }

      #endregion

      #region Implementation of IModelDeviceCreator

      public Type GetImplType<T>() where T : class
      {
         if (!_implClassesType.ContainsKey(typeof(T)))
         {
            return null;
         }

         return _implClassesType[typeof(T)];
      }

      /// <summary>
      /// This is the non-generic form for callers that hold the interface only as a Type, and it
      /// does the same lookup as the generic overload.
      /// </summary>
      public Type GetImplType(Type iface)
      {
         if (!_implClassesType.ContainsKey(iface))
         {
            return null;
         }

         return _implClassesType[iface];
      }

      #endregion
   }
}
