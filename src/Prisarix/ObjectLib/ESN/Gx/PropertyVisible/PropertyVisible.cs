/*
 * Holds visibility filters for group properties. Each nested IFilterPropertyProvider takes a group
 * in its constructor and computes Visible from that group's current flags each time it is read.
 */
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SP130.Enums;

namespace Prisarix.ObjectLib.ESN.Gx.PropertyVisible;

/// <summary>
/// Acts only as a container for the nested filter classes; it has no members of its own.
/// </summary>
public class PropertyVisible
{
    /// <summary>
    /// Works with any IGxlGroup. Visible follows UseCos directly.
    /// </summary>
    public sealed class IsUseCos : IFilterPropertyProvider
    {
        private readonly IGxlGroup _group;

        public IsUseCos(IGxlGroup group)
        {
            Guard.ThrowIf.Argument.IsNull(group);
            _group = group;
        }

        public bool Visible => _group.UseCos;
    }

    public sealed class IsUseKc : IFilterPropertyProvider
    {
        private readonly IGxlGroup _group;

        public IsUseKc(IGxlGroup group)
        {
            Guard.ThrowIf.Argument.IsNull(group);
            _group = group;
        }

        public bool Visible => _group.UseKc;
    }

    /// <summary>
    /// This and the next two filters need the concrete GxlGroup because they read UserKcType. When
    /// UseKc is true, at most one of the three is visible, since UserKcType holds one value. When
    /// UseKc is false, all three are hidden.
    /// </summary>
    public sealed class IsUseKcAsExactKc : IFilterPropertyProvider
    {
        private readonly GxlGroup _group;

        public IsUseKcAsExactKc(GxlGroup group)
        {
            Guard.ThrowIf.Argument.IsNull(group);
            _group = group;
        }

        public bool Visible => _group.UseKc && _group.UserKcType == SpTableMethod.SpExact;
    }

    public sealed class IsUseKcAsDeviceCountTable : IFilterPropertyProvider
    {
        private readonly GxlGroup _group;

        public IsUseKcAsDeviceCountTable(GxlGroup group)
        {
            Guard.ThrowIf.Argument.IsNull(group);
            _group = group;
        }

        public bool Visible => _group.UseKc && _group.UserKcType == SpTableMethod.SpDeviceCountTable;
    }

    public sealed class IsUseKcAsDevicePowerTable : IFilterPropertyProvider
    {
        private readonly GxlGroup _group;

        public IsUseKcAsDevicePowerTable(GxlGroup group)
        {
            Guard.ThrowIf.Argument.IsNull(group);
            _group = group;
        }

        public bool Visible => _group.UseKc && _group.UserKcType == SpTableMethod.SpDevicePowerTable;
    }
}
