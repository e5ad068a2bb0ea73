/*
 * A mark exposing the technical equipment consumer type as a string.
 */
namespace Prisarix.CAE
{
    public interface ITechnicalEquipConsumerMark
    {
        string MarkType { get; }
    }
}
