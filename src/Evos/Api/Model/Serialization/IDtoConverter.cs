namespace Evos.Api.Model.Serialization;

/// <summary>
/// Converts the values of one type to the objects the exchange format carries (their DTOs) and back.
/// </summary>
public interface IDtoConverter
{
    /// <summary> The DTO of <paramref name="value"/>. </summary>
    object ToDtoDirect(object value);

    /// <summary> The value of the DTO <paramref name="dto"/>. </summary>
    object FromDtoDirect(object dto);
}
