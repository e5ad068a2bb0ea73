/*
 * Presents a room contour as an item row for the Excel room import. Building, floor, name, note
 * and area are read from the contour, and their setters ignore any assigned value. Air temperature
 * and heat load are read from and written to the contour's heating extension. A write is skipped
 * when there is no extension or when the new value is within 1e-5 of the current one. Otherwise
 * the value is stored and the contour is marked modified. Each record gets an increasing UnicId
 * that is unique within the process.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Heating.AddIn.RoomImporter;

/// <summary>
/// Записи для импорта помещений и тепловых нагрузок.
/// </summary>
public sealed class HeatingRoomRecord : ItemComposite
{
    /// <summary>
    /// Контур помещения.
    /// </summary>
    private readonly RoomContour _roomContour;

    /// <summary>
    /// Последний выданный идентификатор записи.
    /// </summary>
    private static int _lastUnicId;

    /// <summary>
    /// Уникальный идентификатор записи.
    /// </summary>
    [ColumnInfo(Name = "UnicId", Visible = false)]
    [ItemPropertySerializable]
    [IgnoreInImport]
    public int UnicId { get; }

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="HeatingRoomRecord"/>.
    /// </summary>
    /// <param name="roomContour">Контур помещения.</param>
    public HeatingRoomRecord(RoomContour roomContour)
    {
        Guard.ThrowIf.Argument.IsNull(roomContour);
        this._roomContour = roomContour;
        // Interlocked increment keeps ids unique even when records are created on several threads.
        // The first record gets 1, and because the counter is static, ids keep rising across
        // imports and are never reused.
        this.UnicId = System.Threading.Interlocked.Increment(ref _lastUnicId);
    }

    /// <summary>
    /// Здание.
    /// </summary>
    [PropertyOrder(100)]
    [Property(
        Text = CaeProjectLocalizationDictionary.Здания,
        Description = CaeProjectLocalizationDictionary.Здания,
        Category = PlatformLocalizationDictionary.Общие)]
    public int BuildingIndex
    {
        get => this._roomContour.BuildingIndex;
        // The empty setter drops any value assigned to it, so the getter keeps returning the
        // contour's building index.
        set { }
    }

    /// <summary>
    /// Возвращает номер этажа помещения.
    /// </summary>
    [PropertyOrder(101)]
    [Property(
        Text = CaeProjectLocalizationDictionary.Этаж,
        Description = CaeProjectLocalizationDictionary.Этаж,
        Category = PlatformLocalizationDictionary.Общие)]
    [ItemPropertySerializable]
    public int RoomFloor
    {
        get => this._roomContour.RoomFloor;
        // Assigned values are discarded; the floor always comes from the contour.
        set { }
    }

    /// <summary>
    /// Назначение помещения.
    /// </summary>
    [PropertyOrder(102)]
    [Property(
        Text = CaeProjectLocalizationDictionary.Назначение,
        Description = CaeProjectLocalizationDictionary.Назначение,
        Category = PlatformLocalizationDictionary.Общие)]
    [ItemPropertySerializable]
    public string RoomName
    {
        get => this._roomContour.RoomName;
        // Assigned values are discarded; the name always comes from the contour.
        set { }
    }

    /// <summary>
    /// Свойство, возвращающее примечание к помещению.
    /// </summary>
    [PropertyOrder(103)]
    [Property(
        Text = CaeProjectLocalizationDictionary.Примечание,
        Description = CaeProjectLocalizationDictionary.Примечание,
        Category = PlatformLocalizationDictionary.Общие)]
    [ItemPropertySerializable]
    public string RoomDescription
    {
        get => this._roomContour.RoomDescription;
        // Assigned values are discarded; the note always comes from the contour.
        set { }
    }

    /// <summary>
    /// Свойство, возвращающее площадь помещения.
    /// </summary>
    [PropertyOrder(104)]
    [Property(
        Text = CaeProjectLocalizationDictionary.ПлощадьПомещения,
        Description = CaeProjectLocalizationDictionary.ПлощадьПомещения,
        Category = PlatformLocalizationDictionary.Общие)]
    public double RoomArea
    {
        get => this._roomContour.RoomArea;
        // Assigned values are discarded; the area always comes from the contour.
        set { }
    }

    /// <summary>
    /// Свойство, задающее расчетную температуру внутреннего воздуха помещения.
    /// </summary>
    [PropertyOrder(105)]
    [Property(
        Text = HtNetsLocalizationDictionary.РасчётнаяТемпература,
        Description = HtNetsLocalizationDictionary.РасчётнаяТемпература,
        Category = PlatformLocalizationDictionary.Сеть)]
    [ItemPropertySerializable]
    public double AirTemperature
    {
        // Reads 0 both when the contour has no heating extension and when its temperature is
        // unset.
        get => this._roomContour.GetExtension<HeatingRoomExtension>()?.AirTemperature ?? 0;
        set
        {
            HeatingRoomExtension extn = this._roomContour.GetExtension<HeatingRoomExtension>();
            if (extn is null)
            {
                // With no extension there is nowhere to store the value, so the assignment is
                // silently dropped.
                return;
            }

            // An unset temperature is compared as 0. So assigning 0 to an unset value leaves it
            // unset and does not mark the contour modified. Assigning 20.000001 when 20 is stored
            // is also skipped.
            if (extn.AirTemperature.GetValueOrDefault().EqualsWithEpsilon(value, 1e-5))
            {
                return;
            }

            extn.AirTemperature = value;
            // The contour is marked modified only after a real change.
            this._roomContour.Modify();
        }
    }

    /// <summary>
    /// Свойство, возвращающее итоговую тепловую нагрузку в помещении.
    /// </summary>
    [PropertyOrder(106)]
    [Property(
        Text = HtNetsLocalizationDictionary.ВводимаяТепловаяНагрузка,
        Description = HtNetsLocalizationDictionary.ВводимаяТепловаяНагрузка,
        Category = PlatformLocalizationDictionary.Сеть)]
    [ItemPropertySerializable]
    public double Heat
    {
        // Reads 0 when the contour has no heating extension.
        get => this._roomContour.GetExtension<HeatingRoomExtension>()?.Heat ?? 0;
        set
        {
            HeatingRoomExtension extn = this._roomContour.GetExtension<HeatingRoomExtension>();
            if (extn is null)
            {
                return;
            }

            // The comparison uses the raw value, before the clamp below. So if the stored heat is
            // 0 and -150 is assigned, the values differ, 0 is stored again, and Modify still runs.
            if (extn.Heat.EqualsWithEpsilon(value, 1e-5))
            {
                return;
            }

            // Negative loads are stored as 0. For example, -150 becomes 0, while 1200 is stored as
            // 1200.
            if (value < 0)
            {
                extn.Heat = 0;
            }
            else
            {
                extn.Heat = value;
            }

            this._roomContour.Modify();
        }
    }
}
