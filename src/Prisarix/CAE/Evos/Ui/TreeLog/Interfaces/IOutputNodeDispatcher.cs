/*
 * Single entry point that builds a tree log node from any output payload, given its output level
 * and an untyped context object.
 */
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.CAE.Db.Evos.Interface;
using Evos.Api.CollaborationRepository;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Evos.Api.Model.Output;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

/// <summary>
/// DI-dictionary: PayloadType -> IOutputNodeBuilder.
/// </summary>
public interface IOutputNodeDispatcher
{
    TreeLogNode Build(OutputPayload payload, OutputLevel level, object context);
}
