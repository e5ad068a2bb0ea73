using System;

namespace Evos.Api.Model;

/// <summary>
/// Makes the builders of exchange models.
/// </summary>
public static class ExchangeModelBuilderFactory
{
    /// <summary>
    /// A builder of an empty model of the project <paramref name="projectId"/>.
    /// </summary>
    public static IExchangeModelBuilder Create(Guid projectId)
    {
        if (projectId == Guid.Empty)
        {
            throw new ArgumentException("The project must have an identifier.", nameof(projectId));
        }
        return new ExchangeModelBuilder(projectId);
    }
}
