/*
 * Parameter definition carrying a RevitElementId of the same type as IBuiltInParameters entries;
 * IRevitDocument.RemoveParameter takes it.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitDefinition
    {
        RevitElementId BuiltInParameterId { get; }
    }
}
