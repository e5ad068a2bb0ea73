/*
 * Data object for type code 5041 that marks itself as a slave when created. Its linked-device
 * property shows the master's title, or an empty string when there is no master.
 */
using System;
using Prisarix.Acad;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Impl.Devices.BoxStuff;

[UgoType(5041, Text = "BoxLink", Version = 3)]
public sealed class OpsBoxLink : AcadData, IOpsBoxLink
{
    public const int Version = 3;

    public OpsBoxLink(IAcadNet net) : base(net)
    {
        IsSlave = true;
    }

    [UgoProperty]
    [Property(Text = nameof(IsReturn))]
    public bool IsReturn { get; set; }

    public bool IsRouted { get; set; }

    [Property(Text = ObjectLibOpsLocalizationDictionary.LinkedDevice)]
    public string LinkedDevice
    {
        // The value is worked out on every read and assignments are thrown away, so it always
        // follows Master.
        get => Master == null ? String.Empty : Master.TitleName;
        set { }
    }
}
