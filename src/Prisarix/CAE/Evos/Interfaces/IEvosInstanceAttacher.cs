/*
 * Attaches an exchange product instance, paired with its exportable object, within a publish
 * context at a given transformation matrix location, either generally or to a floor.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Models;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Evos.Interfaces;

internal interface IEvosInstanceAttacher
{
    void AttachInstance(IPublishContext publishContext,
                               IExchangeProductInstance instance,
                               EvosExportableObject exportableObject,
                               TransformationMatrix instanceLocation);

    /// <summary>
    /// Takes the same four inputs as AttachInstance, but attaches the instance to a floor.
    /// </summary>
    void AttachInstanceToFloor(IPublishContext publishContext,
                               IExchangeProductInstance instance,
                               EvosExportableObject exportableObject,
                               TransformationMatrix instanceLocation);
}
