#nullable enable
using Prisarix.Electrica.Services.SubFiders;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.Objects.Slot;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BusMsType;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.ObjectLib.WireCommon.Mark.TrainAddress;
using Prisarix.ObjectLib.WireCommon.Mark;
using Prisarix.Acad.Databases;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using Platform = Prisarix.PlatformLocalizationDictionary;
using Prisarix.ObjectLib.WireCommon.Mark.Location.Markers;
using Prisarix.Reflection;
using Prisarix.Acad.Objects.TagsGenerating;
using Prisarix.CAE.Markers.TagGenerating;
using Prisarix.CAE.Configuration;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.CAE.Adapters;
using Prisarix.OPS.Instruments;
using Prisarix.OPS.Sections.Control;
namespace Prisarix.OPS.Interfaces.OpsDeviceShells;
/// <summary>
/// Устройства ОПС, которые потребляют ток по шине (приборы)
/// </summary>
public interface ICurrentControlDevice : IControlDevice
{
    /// <summary>
    /// Потребляемый ток в дежурном режиме (А)
    /// </summary>
    [Property(ObjectLibOpsLocalizationDictionary.IstandBy, ObjectLibOpsLocalizationDictionary.Control, ReadOnly = true)]
    double IstandBy { get; set; }

    /// <summary>
    /// Потребляемый ток в тревожном режиме (А)
    /// </summary>
    [Property(ObjectLibOpsLocalizationDictionary.Ialarm, ObjectLibOpsLocalizationDictionary.Control, ReadOnly = true)]
    double Ialarm { get; set; }
}
