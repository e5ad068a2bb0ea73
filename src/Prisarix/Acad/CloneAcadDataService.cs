/*
 * Copies the properties of one object onto another using per-type property metadata from the data
 * bank, where each property's type selects how it is copied. CloneData is the entry point. It
 * first runs CopyFields, which matches destination properties by name and handles plain child
 * values, data objects and object references. It then runs CopyChildren, which clones owned child
 * objects and lists. Subclasses supply how a child object or data object is reproduced through
 * CloneObject and CloneDataObject, may veto copying object-child values with SkipSource, and turn
 * on data-child and reference copying through two flags that default to false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Utils;

namespace Prisarix.Acad
{
    public abstract class CloneAcadDataService
    {
        protected abstract object CloneObject(IAcadNet destNet, object srcObj);

        protected abstract object CloneDataObject(IAcadNet destNet, object srcObj);

        /// <summary>
        /// Resolved once in the constructor and used to look up the property metadata of both the
        /// source and the destination types.
        /// </summary>
        private readonly IUgoDataBankComponent _ugoDataBankComponent;

        protected CloneAcadDataService()
        {
            _ugoDataBankComponent = CwPlatform.ResolveNotNull<IUgoDataBankComponent>();
        }

        /// <summary>
        /// Only this base reads the flag; subclasses set it, usually in an object initializer.
        /// While false, ObjectRefField and RefListField properties are left untouched on the
        /// destination.
        /// </summary>
        protected bool DoReferenceFieldsCopy { private get; set; }

        /// <summary>
        /// While false, DataChildField and ListDataChildField properties keep whatever the
        /// destination already holds.
        /// </summary>
        protected bool DoChildFieldsCopy { private get; set; }

        /// <summary>
        /// Consulted by CopyFields with the object whose fields are being copied; returning true
        /// leaves that object's ObjectChildField values uncopied.
        /// </summary>
        protected virtual bool SkipSource(object srcObj)
            => false;

        /// <summary>
        /// Throws ArgumentNullException when either object is null. Fields are copied before
        /// children, so a child property that is also listed among the plain fields ends up holding
        /// the clone written by CopyChildren.
        /// </summary>
        protected void CloneData(IAcadNet destNet, object src, object dest)
        {
            if (src == null || dest == null)
            {
                throw new ArgumentNullException();
            }

            IAcadObject acObj = dest as IAcadObject;
            try
            {
                // The flag is raised on an IAcadObject destination for the whole copy and lowered
                // in finally, so it is reset even when a copy step throws.
                if (acObj != null)
                {
                    acObj.SerializationInProgress = true;
                }

                CopyFields(destNet, src, dest);
                CopyChildren(destNet, src, dest);
            }
            finally
            {
                if (acObj != null)
                {
                    acObj.SerializationInProgress = false;
                }
            }
        }

        private void CopyChildren(IAcadNet destNet, object src, object dest)
        {
            var srcInfo = _ugoDataBankComponent.GetUgoTypeInfo(src.GetType());
            var dstInfo = _ugoDataBankComponent.GetUgoTypeInfo(dest.GetType());

            // ChildProps and ChildAttrs are parallel arrays: the attribute at index i describes
            // the property at index i.
            int count = srcInfo.ChildProps.Length;
            for (int i = 0; i < count; i++)
            {
                PropertyInfo prop = srcInfo.ChildProps[i];
                UgoPropertyAttribute childAttr = srcInfo.ChildAttrs[i];
                // Unlike CopyFields, which matches by name, this test compares PropertyInfo
                // objects, so the destination's child list must contain the same PropertyInfo.
                if (!dstInfo.ChildProps.Contains((prop)))
                {
                    continue;
                }

                if (childAttr.PrpType != PropertyType.ObjectChildField &&
                    childAttr.PrpType != PropertyType.ListObjectChildField)
                {
                    continue;
                }

                switch (childAttr.PrpType)
                {
                    case PropertyType.ObjectChildField:
                        object fromObject = prop.GetValue(src, null);
                        // Whatever the source holds, null included, goes through CloneObject, and
                        // the result replaces the destination value.
                        object toObject = CloneObject(destNet, fromObject);
                        prop.SetValue(dest, toObject, null);
                        break;
                    case PropertyType.ListObjectChildField:
                        IList fromList = prop.GetValue(src, null) as IList;
                        IList toList = prop.GetValue(dest, null) as IList;
                        // The destination's existing list instance is reused: it is cleared and
                        // refilled with one clone per source item, in order. If either property is
                        // null or not an IList, the destination is left unchanged.
                        if (fromList != null && toList != null)
                        {
                            toList.Clear();
                            foreach (object fromInnerObject in fromList)
                            {
                                object toInnerObject = CloneObject(destNet, fromInnerObject);
                                toList.Add(toInnerObject);
                            }
                        }

                        break;
                }
            }
        }

        private void CopyFields(IAcadNet destNet, object src, object dest)
        {
            var srcInfo = _ugoDataBankComponent.GetUgoTypeInfo(src.GetType());
            var dstInfo = _ugoDataBankComponent.GetUgoTypeInfo(dest.GetType());

            // Attrs and Props are parallel arrays indexed together, and the loop length comes from
            // Attrs.
            int count = srcInfo.Attrs.Length;
            for (int i = 0; i < count; i++)
            {
                PropertyInfo srcProperty = srcInfo.Props[i];
                UgoPropertyAttribute attr = srcInfo.Attrs[i];
                PropertyInfo destProperty = GetDstProperty(dstInfo.Props, srcProperty);
                if (destProperty == null)
                {
                    continue;
                }

                // Example: with both flags false, only ObjectChildField values are copied here, by
                // reference, while data children and references stay as they were.
                switch (attr.PrpType)
                {
                    // Handled by CopyChildren, which runs after this method.
                    case PropertyType.ListObjectChildField:
                        break;

                    case PropertyType.ObjectChildField:
                        if(SkipSource(src))
                        { 
                            break;
                        }
                        // The value is assigned as is, so source and destination share the same
                        // object unless CopyChildren later replaces it with a clone.
                        object srcVal = srcProperty.GetValue(src, null);
                        destProperty.SetValue(dest, srcVal, null);
                        break;

                    case PropertyType.DataChildField:
                        if (DoChildFieldsCopy == false)
                        {
                            break;
                        }

                        object value = srcProperty.GetValue(src, null);
                        // The data object is cloned only for an IAcadObject destination; otherwise
                        // the property keeps its value. A null clone result is still assigned.
                        var acadObject = dest as IAcadObject;
                        if (acadObject != null)
                        {
                            object copiedData = CloneDataObject(destNet, value);
                            destProperty.SetValue(dest, copiedData, null);
                        }

                        break;
                    case PropertyType.ListDataChildField:
                        if (DoChildFieldsCopy == false)
                        {
                            break;
                        }

                        IList src1List = srcProperty.GetValue(src, null) as IList;
                        IList dest2List = destProperty.GetValue(dest, null) as IList;
                        // When the destination is not an IAcadObject, the list is cleared but
                        // nothing is added; clones that come back null are skipped.
                        if (src1List != null && dest2List != null)
                        {
                            dest2List.Clear();
                            IAcadObject destObject = dest as IAcadObject;
                            foreach (object srcDataObject in src1List)
                            {
                                if (destObject != null)
                                {
                                    object copiedData = CloneDataObject(destNet, srcDataObject);
                                    if (copiedData != null)
                                    {
                                        dest2List.Add(copiedData);
                                    }
                                }
                            }
                        }

                        break;
                    case PropertyType.ObjectRefField:
                        if (DoReferenceFieldsCopy == false)
                        {
                            break;
                        }

                        AcadObjectRef srcOr = srcProperty.GetValue(src, null) as AcadObjectRef;
                        AcadObjectRef destOr = destProperty.GetValue(dest, null) as AcadObjectRef;
                        // Only the id is copied into the destination's existing reference object;
                        // the reference object itself is not replaced.
                        if (srcOr != null && destOr != null)
                        {
                            destOr.AcId = srcOr.AcId;
                        }

                        break;
                    case PropertyType.RefListField:
                        if (DoReferenceFieldsCopy == false)
                        {
                            break;
                        }

                        IList srcRefList = srcProperty.GetValue(src, null) as IList;
                        IList destRefList = destProperty.GetValue(dest, null) as IList;
                        if (srcRefList != null && destRefList != null)
                        {
                            // The list is rebuilt with new references owned by the destination
                            // object and its list, each carrying the id of its source reference;
                            // items that are not AcadObjectRef are dropped.
                            destRefList.Clear();
                            foreach (object refObj in srcRefList)
                            {
                                AcadObjectRef srcRef = refObj as AcadObjectRef;
                                if (srcRef != null)
                                {
                                    var refRef = new AcadObjectRef((INetObject)(dest as IAcadObject), destRefList)
                                    {
                                        AcId = srcRef.AcId
                                    };
                                    destRefList.Add(refRef);
                                }
                            }
                        }

                        break;
                    default:
                        // Any property type not handled above is rejected.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// A linear search that returns the first property whose name matches under case-sensitive
        /// ordinal comparison, or null when none does.
        /// </summary>
        private PropertyInfo GetDstProperty(PropertyInfo[] props, PropertyInfo prop)
        {
            foreach (var p in props)
            {
                if (p.Name == prop.Name)
                {
                    return p;
                }
            }

            return null;
        }
    }
}
