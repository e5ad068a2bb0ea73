namespace Prisarix.AgentChat.Products;

/// <summary>
/// Does something for each kind of <see cref="ProductSetting"/>.
/// </summary>
/// <typeparam name="TResult">What the visit gives back.</typeparam>
internal interface IProductSettingVisitor<out TResult>
{
    /// <summary>Visits a setting that is on or off.</summary>
    /// <param name="setting">The setting.</param>
    /// <returns>The result of the visit.</returns>
    TResult Visit(FlagSetting setting);

    /// <summary>Visits a setting with one value out of several.</summary>
    /// <param name="setting">The setting.</param>
    /// <returns>The result of the visit.</returns>
    TResult Visit(ChoiceSetting setting);

    /// <summary>Visits a text the user reads but does not change.</summary>
    /// <param name="setting">The setting.</param>
    /// <returns>The result of the visit.</returns>
    TResult Visit(ReadOnlyTextSetting setting);
}
