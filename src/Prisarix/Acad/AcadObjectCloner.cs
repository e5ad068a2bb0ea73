/*
 * Copies the registered properties of one object onto another, using the per-type property lists
 * from the UGO data bank component. CloneData is the entry point: it runs CopyFields and then
 * CopyChildren. Both walk the source type's property lists, look up matching destination
 * properties, and call the subclass's CloneObject or CloneDataObject for nested objects.
 * AcadObjectStructureCloner makes new instances through the destination net's object factory and
 * recurses through CloneData, so a whole tree is copied. AcadObjectStructureMover returns the same
 * instances, so nested objects are reattached to the destination. Flags set by each subclass
 * constructor decide whether reference and data-object properties are copied.
 */
using Prisarix.Acad.Module;
using Prisarix.Common.Guard;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Prisarix.Acad;

internal abstract class AcadObjectClonerBase
{
    protected AcadObjectClonerBase()
    {
        // Resolved once per cloner; both copy passes ask it for the type info of the source and
        // the destination on every CloneData call.
        UgoDataBankComponent = CwPlatform.ResolveNotNull<IUgoDataBankComponent>();
    }

    protected abstract object? CloneObject(IAcadNet destNet, object srcObj);

    protected abstract object? CloneDataObject(IAcadNet destNet, object srcObj);

    protected IUgoDataBankComponent UgoDataBankComponent { get; }

    /// <summary>
    /// Only the base class reads this flag (the getter is private). When it is false, CopyFields
    /// leaves ObjectRef and ObjectRefCollection properties of the destination as they were.
    /// </summary>
    protected bool DoReferenceFieldsCopy { private get; set; }

    /// <summary>
    /// When false, CopyFields leaves DataObject and DataObjectCollection properties of the
    /// destination as they were.
    /// </summary>
    protected bool DoChildFieldsCopy { private get; set; }

    /// <summary>
    /// Returning true suppresses copying of Data properties for that one source object. Nested
    /// objects are checked separately, because CloneData runs the same passes for each of them.
    /// </summary>
    protected virtual bool SkipSource(object srcObj) => false;

    internal void CloneData(IAcadNet destNet, object src, object dest)
    {
        ThrowIf.Argument.IsNull(destNet, nameof(destNet));
        if (src is null || dest is null)
        {
            throw new ArgumentNullException();
        }

        // A destination that is not an IAcadObject is still copied, just without the flag.
        var acadObj = dest as IAcadObject;
        try
        {
            if (acadObj is not null)
            {
                // The flag stays raised while both passes write, and the finally block lowers it
                // even if a pass throws. Nested CloneData calls raise and lower the flag on their
                // own sub-objects.
                acadObj.SerializationInProgress = true;
            }

            CopyFields(destNet, src, dest);
            CopyChildren(destNet, src, dest);
        }
        finally
        {
            if (acadObj is not null)
            {
                acadObj.SerializationInProgress = false;
            }
        }
    }

    private void CopyChildren(IAcadNet destNet, object src, object dest)
    {
        var srcUti = UgoDataBankComponent.GetUgoTypeInfo(src.GetType());
        var dstUti = UgoDataBankComponent.GetUgoTypeInfo(dest.GetType());
        // ChildProps and ChildAttrs are parallel arrays: position i of one describes position i of
        // the other, hence the index loop.
        var count = srcUti.ChildProps.Length;
        for (var i = 0; i < count; i++)
        {
            var prop = srcUti.ChildProps[i];
            var attr = srcUti.ChildAttrs[i];
            // Child properties that the destination type does not list are skipped, so a
            // destination of a different type receives only the children the two types share.
            if (!dstUti.ChildProps.Contains(prop))
            {
                continue;
            }

            if (attr.PrpType is not (PropertyType.Object or PropertyType.ObjectCollection))
            {
                continue;
            }

            switch (attr.PrpType)
            {
                case PropertyType.Object:
                {
                    var sObj = prop.GetValue(src, null);
                    // CloneObject decides whether the destination gets a copy or the same
                    // instance; a null source value is stored as null by both subclasses.
                    var obj = CloneObject(destNet, sObj);
                    prop.SetValue(dest, obj, null);
                    break;
                }
                case PropertyType.ObjectCollection:
                {
                    var srcObjs = prop.GetValue(src, null) as IList;
                    var dstObjs = prop.GetValue(dest, null) as IList;
                    // If either side is not an IList, the property is left as it was. Otherwise
                    // the destination contents are replaced, not merged, and null results from
                    // CloneObject are added as they are.
                    if (srcObjs is not null && dstObjs is not null)
                    {
                        dstObjs.Clear();
                        foreach (var sObj in srcObjs)
                        {
                            var obj = CloneObject(destNet, sObj);
                            dstObjs.Add(obj);
                        }
                    }

                    break;
                }
            }
        }
    }

    private void CopyFields(IAcadNet destNet, object src, object dest)
    {
        var srcUti = UgoDataBankComponent.GetUgoTypeInfo(src.GetType());
        var dstUti = UgoDataBankComponent.GetUgoTypeInfo(dest.GetType());
        // Props and Attrs are parallel arrays, indexed the same way as the child arrays.
        var count = srcUti.Attrs.Length;
        for (var i = 0; i < count; i++)
        {
            var srcProp = srcUti.Props[i];
            var attr = srcUti.Attrs[i];
            // Properties are matched by name here, whereas CopyChildren matches by PropertyInfo.
            var dstProp = GetDstProperty(dstUti.Props, srcProp);

            if (dstProp is null)
            {
                continue;
            }

            switch (attr.PrpType)
            {
                // Object collections are handled by CopyChildren.
                case PropertyType.ObjectCollection:
                    break;
                case PropertyType.Data:
                {
                    // In the structure cloner this is true only for the object given to its
                    // constructor. That object keeps the destination's own plain values, while
                    // every nested object gets its values copied. Values are assigned as they are,
                    // so reference-type values end up shared.
                    if (!SkipSource(src))
                    {
                        var dataObj = srcProp.GetValue(src, null);
                        dstProp.SetValue(dest, dataObj, null);
                    }

                    break;
                }
                case PropertyType.DataObject:
                {
                    if (DoChildFieldsCopy)
                    {
                        var dataObj = srcProp.GetValue(src, null);
                        // Data objects are cloned only into a destination that is an IAcadObject;
                        // otherwise the destination property is left as it was.
                        var cObj = dest as IAcadObject;
                        if (cObj is not null)
                        {
                            var subObj = CloneDataObject(destNet, dataObj);
                            dstProp.SetValue(dest, subObj, null);
                        }
                    }

                    break;
                }
                case PropertyType.DataObjectCollection:
                {
                    if (DoChildFieldsCopy)
                    {
                        var srcObjs = srcProp.GetValue(src, null) as IList;
                        var dstObjs = dstProp.GetValue(dest, null) as IList;
                        if (srcObjs is not null && dstObjs is not null)
                        {
                            dstObjs.Clear();
                            var cObj = dest as IAcadObject;
                            foreach (var dataObj in srcObjs)
                            {
                                if (cObj is not null)
                                {
                                    var subObj = CloneDataObject(destNet, dataObj);
                                    // A null clone is dropped, so the destination list can be
                                    // shorter than the source. In the structure cloner, anything
                                    // that is not AcadData clones to null, so a source list of
                                    // [AcadData, other] yields one entry.
                                    if (subObj is not null)
                                    {
                                        dstObjs.Add(subObj);
                                    }
                                }

                            }
                        }
                    }

                    break;
                }
                case PropertyType.ObjectRef:
                {
                    if (DoReferenceFieldsCopy)
                    {
                        var srcFld = srcProp.GetValue(src, null) as AcadObjectRef;
                        var dstFld = dstProp.GetValue(dest, null) as AcadObjectRef;
                        if (srcFld is not null && dstFld is not null)
                        {
                            // Only the id is copied into the destination's existing reference
                            // object. If either side holds no AcadObjectRef, nothing changes.
                            dstFld.AcId = srcFld.AcId;
                        }
                    }

                    break;
                }
                case PropertyType.ObjectRefCollection:
                {
                    if (DoReferenceFieldsCopy)
                    {
                        var srcObjs = srcProp.GetValue(src, null) as IList;
                        var dstObjs = dstProp.GetValue(dest, null) as IList;
                        if (srcObjs is not null && dstObjs is not null)
                        {
                            dstObjs.Clear();
                            foreach (var obj in srcObjs)
                            {
                                if (obj is AcadObjectRef objRef)
                                {
                                    // Each copy is a new reference owned by the destination and
                                    // bound to the destination list, and it carries the source id.
                                    // Entries that are not references are dropped.
                                    var cp = new AcadObjectRef(dest as IAcadObject, dstObjs) { AcId = objRef.AcId };

                                    dstObjs.Add(cp);
                                }
                            }
                        }
                    }

                    break;
                }
                default:
                    // Any other property kind stops the copy with this exception; CloneData still
                    // clears SerializationInProgress in its finally block.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Returns the first destination property with the same name, or null, which makes CopyFields
    /// skip that property.
    /// </summary>
    private PropertyInfo? GetDstProperty(PropertyInfo[] props, PropertyInfo prop)
    {
        foreach (var pi in props.Where(pi => pi.Name == prop.Name))
        {
            return pi;
        }

        return null;
    }
}

internal sealed class AcadObjectStructureCloner : AcadObjectClonerBase
{
    /// <summary>
    /// Compared with Equals in SkipSource to pick out the top-level source object.
    /// </summary>
    private object? _srcObj;
    /// <summary>
    /// Passed to CreateDo for every data object this cloner creates.
    /// </summary>
    private readonly int _paperId;

    internal AcadObjectStructureCloner(int paperId, bool copyReferenceFields, bool copyChildFields, object sourceObject)
    {
        DoReferenceFieldsCopy = copyReferenceFields;
        DoChildFieldsCopy = copyChildFields;
        _srcObj = sourceObject;
        _paperId = paperId;
    }

    protected override bool SkipSource(object srcObj) => _srcObj != null && _srcObj.Equals(srcObj);

    protected override object? CloneObject(IAcadNet destNet, object? src)
    {
        ThrowIf.Argument.IsNull(destNet, nameof(destNet));
        if (src is null)
        {
            return null;
        }

        var uti = UgoDataBankComponent.GetUgoTypeInfo(src.GetType());
        // When no type info is returned, the same instance is placed in the destination instead of
        // a copy.
        if (uti is null)
        {
            return src;
        }

        // The new instance is filled through CloneData, which calls back into this method for its
        // own child objects.
        var subObj = destNet.ObjectFactory.CreateObjectInstance(src.GetType());
        CloneData(destNet, src, subObj);
        return subObj;
    }

    protected override object? CloneDataObject(IAcadNet destNet, object? src)
    {
        ThrowIf.Argument.IsNull(destNet, nameof(destNet));
        // Anything that is not AcadData, null included, yields null.
        if (!(src is AcadData baseObj))
        {
            return null;
        }

        var subObj = destNet.ObjectFactory.CreateDo(baseObj.GetType(), _paperId);
        CloneData(destNet, baseObj, subObj);
        return subObj;
    }
}

/// <summary>
/// Both overrides return their argument, so the destination takes over the source's child and data
/// objects instead of copies. Both flags are on, and SkipSource stays false, so Data values are
/// always copied.
/// </summary>
internal sealed class AcadObjectStructureMover : AcadObjectClonerBase
{
    internal AcadObjectStructureMover()
    {
        DoReferenceFieldsCopy = true;
        DoChildFieldsCopy = true;
    }

    protected override object? CloneObject(IAcadNet destNet, object? src) => src;

    protected override object? CloneDataObject(IAcadNet destNet, object? src) => src;
}
