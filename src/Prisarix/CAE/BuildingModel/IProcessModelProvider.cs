/*
 * Processes the model for a given mark type, returning building info marks.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Module.BuildingModel.RoomServices;

namespace Prisarix.CAE.BuildingModel;

public interface IProcessModelProvider
{
    List<IBuildingInfoMark> ProcessModel(Type markType);
}
