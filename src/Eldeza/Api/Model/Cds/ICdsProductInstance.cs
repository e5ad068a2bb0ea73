using Eldeza.Api.Model.Models;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// An instance of a catalogue product to publish.
/// </summary>
public interface ICdsProductInstance : IPropertyContainer
{
    /// <summary> The product the instance is of. </summary>
    ICdsProduct Product { get; }

    /// <summary> The system product the instance belongs to, or null. </summary>
    ICdsProduct? System { get; }

    /// <summary> The repository level the instance stands on, or null. </summary>
    CdsAttachedInstanceIdReference? Level { get; }
}
