/*
 * Contract for a builder that turns one output payload into a tree log node.
 */
using System;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.CAE.Db.Evos.Interface;
using Evos.Api.CollaborationRepository;
using Evos.Api.Model.Output;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;

/// <summary>
/// Строит TreeLogNode для каждого OutputPayload 
/// </summary>
public interface IOutputNodeBuilder
{
    /// <summary>
    /// PayloadType names the payload type this builder handles.
    /// </summary>
    Type PayloadType { get; }

    TreeLogNode Build(OutputPayload payload, OutputLevel level, object context);
}
