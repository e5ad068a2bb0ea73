using System;
using System.Collections.Generic;
using Eldeza.Api.Model.Cds;

namespace Eldeza.Api.Model.Publish;

/// <summary>
/// The model a client sends to be published to the repository.
/// </summary>
public interface IPublishModel
{
    /// <summary> The project the model is published for. </summary>
    Guid ProjectId { get; }

    IReadOnlyList<ICdsProduct> Products { get; }

    IReadOnlyList<ICdsFamilyDescription> FamilyDescriptions { get; }
}
