#nullable enable
using Prisarix.Acad.Objects;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using Prisarix.CAE.Module.MarkableService;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using Platform = Prisarix.PlatformLocalizationDictionary;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.IFaces;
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
