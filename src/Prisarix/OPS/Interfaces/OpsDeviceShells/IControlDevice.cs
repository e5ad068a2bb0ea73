/*
 * Extends an OPS device with a markable control device number and a flag for starting a new train.
 */
#nullable enable
using Prisarix.Acad.Objects;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.Model.Markable;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using Platform = Prisarix.PlatformLocalizationDictionary;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.IFaces;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;

public interface IControlDevice : IOpsDevice
{
    /// <summary>
    /// IOpsControlDevice redeclares this property with a setter and another markable key, so each
    /// interface reaches its own member.
    /// </summary>
    [Markable(ObjectLibOpsLocalizationDictionary.ControlDeviceNumber)]
    string ControlDeviceNumber { get; }

    bool IsStartNewTrain { get; }
}
