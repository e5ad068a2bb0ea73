/*
 * Filters lamps by socle when choosing them for a lighting fixture, while letting every other kind
 * of object through.
 */
using System;
using Prisarix.Common.Guard;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Model;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiltrationMethods;

public sealed class DbElLightingLampCompatibleFilter : IPropertyCompatibleFilterProvider {
    private readonly IDbElLighting _lighting;

    public DbElLightingLampCompatibleFilter(IDbElLighting lighting) {
        // A null fixture is rejected when the filter is built, so IsCompatible can read its Socle
        // without a check.
        Guard.ThrowIf.Argument.IsNull(lighting, "lighting");
        _lighting = lighting;
    }

    /// <summary>
    /// A non-lamp object returns true; a lamp returns true only when its socle equals the
    /// fixture's.
    /// </summary>
    public Boolean IsCompatible(Object obj) {
        return !(obj is IElLamp lamp) || lamp.Socle == _lighting.Socle;
    }
}
