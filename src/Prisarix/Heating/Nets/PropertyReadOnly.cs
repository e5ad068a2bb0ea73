using Prisarix.Heating.Nets.Radiators;
using Prisarix.Kit.Reflection;

namespace Prisarix.Heating.Nets;

public class PropertyReadOnly
{
  #region PropertyReadOnly
  #region classes
  /// <summary>
  ///     Свойство <see cref="IReadOnlyPropertyProvider.ReadOnly" /> показывает
  ///     что свойство IsAutomaticCalculateRoomHeat не доступно для редактирования
  /// </summary>
  public sealed class IsAutomaticCalculateRoomHeat : IReadOnlyPropertyProvider
  {
    private readonly IHeatingReDrawableDevice _device;
    public IsAutomaticCalculateRoomHeat(IHeatingReDrawableDevice device)
    {
      _device = device;
    }

    /// <summary>
    /// The property is locked whenever the device reports room heat, and follows that flag on every
    /// read.
    /// </summary>
    public bool ReadOnly => _device.IsRoomHeat;
  }
  /// <summary>
  ///     Свойство <see cref="IReadOnlyPropertyProvider.ReadOnly" /> показывает
  ///     исключает возможность выбора положения Маевского или Движения воды
  /// </summary>
  public sealed class RadiatorIsMaevskiPositionReadOnly : IReadOnlyPropertyProvider
  {
    private readonly IRadiator _radiator;
    public RadiatorIsMaevskiPositionReadOnly(IRadiator radiator)
    {
      _radiator = radiator;
    }

    /// <summary>
    /// Follows the radiator's own flag on each read, so the lock changes as the radiator changes.
    /// </summary>
    public bool ReadOnly => _radiator.IsMaevskiPositionSelectReadonly;
  }
  #endregion
  #endregion
}
