/*
 * Creates, classifies and restyles sign elements from mark looks. Each operation first resolves
 * the look to symbol data from the base component's list, searching by symbol name and then by
 * element type. It then maps that data's element type id to a class, but only if the type registry
 * knows the id and the class derives from PlanSignNode.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

using Prisarix.Acad;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Common.Guard;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Immutable;

[Component]
public sealed class PlanSignElements : IPlanSignElements
{
    private readonly IWoObjectFactory _factory;
    private readonly IUgoBaseComponent _base;
    private readonly IUgoTypes _types;

    /// <summary>
    /// Cached on the first read of Types; a default array marks it as not yet loaded.
    /// </summary>
    private ImmutableArray<int> _signTypes;

    public PlanSignElements(IWoObjectFactory factory, IUgoBaseComponent ugoBase, IUgoTypes types)
    {
        ThrowIf.Argument.IsNull(factory, nameof(factory));
        ThrowIf.Argument.IsNull(ugoBase, nameof(ugoBase));
        ThrowIf.Argument.IsNull(types, nameof(types));

        _factory = factory;
        _base = ugoBase;
        _types = types;
    }

    public ImmutableArray<int> Types
    {
        get
        {
            if (_signTypes.IsDefault)
            {
                _signTypes = [.. _types.GetAssignableTypeIds(typeof(PlanSignNode))];
            }

            return _signTypes;
        }
    }

    public PlanSignNode? Create(IAcadNet net, MarkLook look, PlanPose pose)
    {
        ThrowIf.Argument.IsNull(net, nameof(net));
        ThrowIf.Argument.IsNull(look, nameof(look));

        if (Ugo(look) is not { } data || SignClass(data.UgoElemTypeId) is not { } cls)
        {
            return null;
        }

        // Rotation is converted from degrees to radians about the Z axis, e.g. 90 gives π/2; a
        // created object that is not a PlanSignNode yields null.
        return _factory.CreateObject(
            net,
            data,
            cls,
            new Point3d(pose.X, pose.Y, 0),
            pose.Rotation * Math.PI / 180,
            Point3d.AxeZ) as PlanSignNode;
    }

    public Type? ClassOf(MarkLook look)
    {
        ThrowIf.Argument.IsNull(look, nameof(look));
        return Ugo(look) is not { } data ? null : SignClass(data.UgoElemTypeId);
    }

    public bool Restyle(PlanSignNode sign, MarkLook look)
    {
        ThrowIf.Argument.IsNull(sign, nameof(sign));
        ThrowIf.Argument.IsNull(look, nameof(look));

        if (Ugo(look) is not { } data)
            return false;

        // A sign already using the resolved symbol needs no change and reports success.
        if (data.UgoName == sign.Ugo)
            return true;

        // The swap is refused when the new symbol maps to a different class than the existing
        // sign's type.
        if (SignClass(data.UgoElemTypeId) != sign.GetType())
            return false;

        _base.ChangeUgoForElementGroup(data, [sign]);
        // Adds a connection point after the symbol change.
        sign.AddConnectionPoint();

        return true;
    }

    private WoUgoData? Ugo(MarkLook look)
    {
        var ugos = _base.UgoList;

        // An empty sign name skips the name search; a name that matches nothing falls through to
        // the type search, and in both searches the first match in list order wins.
        if (look.Sign.Length > 0)
        {
            foreach (var ugo in ugos)
            {
                if (ugo.UgoName == look.Sign)
                    return ugo;
            }
        }

        foreach (var ugo in ugos)
        {
            if (ugo.UgoElemTypeId == look.SignType)
                return ugo;
        }

        return null;
    }

    private Type? SignClass(int typeId)
    {
        // Unknown ids and types outside the PlanSignNode hierarchy both give null.
        if (!_types.ContainsTypeId(typeId))
            return null;

        var type = _types.GetTypeById(typeId);
        return typeof(PlanSignNode).IsAssignableFrom(type) ? type : null;
    }
}
