using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.SCS.Db.DbWp;

/// <summary>
/// Конвертер, который будет искать нужные провода для портов рабочего места СКС (восстанавливать зависимость)
/// </summary>
internal sealed class ScsWorkPlaceScsCordConverter : IDbConverter
{
    #region Property

    /// <summary>
    /// Get Приоритет проведения конвертации относительно других конвертеров. Выше приоритет — раньше конвертация,
    /// два конвертера с одинаковым PriorityLevel всегда вызываются в случайном порядке.
    /// 0 — самый высокий. Значения от 0 до Int32.MaxValue
    /// </summary>
    public int PriorityLevel => 3;

    #endregion Property

    #region Method

    /// <summary>
    /// Метод конвертации, который будет вызываться при конвертации объекта
    /// </summary>
    /// <param name="dataTypedSource">Источник данных, в котором находится конвертируемый объект</param>
    public void Convert(IDataTypedSource dataTypedSource)
    {
        // Если не сопоставлены ID
        if (DbWireConverterToElWires.CordIdCashe is null)
            return;

        // An empty map means no cord IDs were remapped, so there is nothing to restore.
        if (DbWireConverterToElWires.CordIdCashe.Count == 0)
            return;

        // Проверяем инициализацию контейнера вайров
        var wireTable = dataTypedSource.DataSource.DataTypedSources[typeof(ElWire)];
        // Without a wire table no remapped ID can be resolved to an ElWire.
        if (wireTable is null)
            return;

        // Only work places are handled; their ports sit two levels down, under port objects.
        foreach (var dataObject in dataTypedSource.DataObjects)
        {
            if (dataObject.Object is not ScsWorkPlaceDbKit wp)
                continue;

            // Set when at least one port received a cord, so unchanged work places are not written
            // back.
            var needSave = false;

            foreach (IItem item in wp.Children)
            {
                if (item is not ScsPortObjectDbKit portObject)
                    continue;

                foreach (IItem child in portObject.Children)
                {
                    if (child is not ScsPortDbKit port)
                        continue;

                    if (ConvertPort(port, wireTable))
                        needSave = true;
                }
            }

            // The whole work place is saved once, after all its ports are handled, not once per
            // port.
            if (needSave)
                dataObject.SaveObject(wp);
        }
    }

    /// <summary>
    /// Returns true only when the port's UsingCord was set from a remapped ID; later errors for the
    /// same port are then ignored.
    /// </summary>
    private bool ConvertPort(ScsPortDbKit port, IDataTypedSource wireTable)
    {
        // Only ports whose cord reference failed to load while reading need restoring.
        if (port.LoadFieldErrors.Count == 0)
            return false;

        foreach (var error in port.LoadFieldErrors)
        {
            if (error is not DbKitDbObjectRefFieldError dbError)
                continue;

            // Only errors for the UsingCord reference are handled; other broken references are
            // left as they are.
            if (dbError.Property.Name != nameof(ScsPortDbKit.UsingCord))
                continue;

            // An old ID with no entry in the map cannot be restored and is skipped.
            if (!DbWireConverterToElWires.CordIdCashe.ContainsKey(dbError.Id))
                continue;

            var tmpId = DbWireConverterToElWires.CordIdCashe[dbError.Id];

            // Пробуем найти этот провод по новому ID
            if (wireTable.GetDataObject(tmpId)?.Object is not ElWire el)
                continue;

            // The first error that resolves to an existing ElWire wins.
            port.UsingCord = el;
            return true;
        }

        return false;
    }

    #endregion Method
}
