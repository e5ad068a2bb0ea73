/*
 * A field a schedule can show, identified by its parameter id.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitSchedulableField
    {
        RevitElementId ParameterId { get; }
    }
}
