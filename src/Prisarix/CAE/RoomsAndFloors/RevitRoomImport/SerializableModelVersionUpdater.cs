/*
 * Model version updater for serialized models. Its base class gets every registered converter and
 * the session model version id of SerializableModel.
 */
namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport;

using System.Collections.Generic;
using RBimExchangerCommon;
using RbimSerializer.Serializable;
using Guard;
using Interfaces;
using Prisarix.Utils;

[Component]
public sealed class SerializableModelVersionUpdater : ModelVersionUpdater<SerializableModel>, ISerializableModelVersionUpdater
{
    public SerializableModelVersionUpdater(IEnumerable<ISerializableModelVersionConverter> converters)
        : base(converters, SerializableModel.SessionModelVersionId)
        {}
}
