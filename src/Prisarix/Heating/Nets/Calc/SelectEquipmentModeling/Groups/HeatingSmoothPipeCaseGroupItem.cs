/*
 * Wraps a group of smooth-pipe register devices for the property grid. Reads come from the group's
 * first HeatingSmoothPipeCaseSelectEquipment. Writes to the main and connection pipe ids go to
 * every such device in the group, then raise text and image change notifications. A nested image
 * provider puts a warning beside the connection pipe when the first device reports a missing pipe.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;
using Prisarix.Heating.DB.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;

sealed class HeatingSmoothPipeCaseGroupItem : TbDeviceGroupItem
{
    public HeatingSmoothPipeCaseGroupItem( DeviceGroup deviceGroup )
        : base( deviceGroup )
    {
    }

    /// <summary>
    /// Every getter below reads this device, so values held by other devices in the group are not
    /// shown.
    /// </summary>
    private HeatingSmoothPipeCaseSelectEquipment FirstSmoothPipeCase => DeviceGroup.GetFirstDevice<HeatingSmoothPipeCaseSelectEquipment>();

    [PropertyOrder( 100 )]
    [Property( Text = HtNetsLocalizationDictionary.ТрубаОсновная, Category = PlatformLocalizationDictionary.Параметры, HasResetMenuItem = true,
        EditorType = typeof(DbIdEditorT<DbPipe>), PropertyImageProviderType = typeof(DbIdPropertyImageProvider) )]
    [TypeConverter( typeof(DbIdConverter<DbPipe>) )]
    public override int DbId
    {
        get => FirstSmoothPipeCase.DbId;
        set
        {
            // Each device's setter saves its plan object, so setting 42 here writes and saves 42
            // on every register in the group, not just the first.
            DeviceGroup.Devices.OfType<HeatingSmoothPipeCaseSelectEquipment>().ForEach( sm => sm.DbId = value );
            // The notifications follow the write so the grid's text and warning icon are
            // recomputed from the new id.
            OnTextChanged();
            OnImagesChanged();
        }
    }

    [PropertyOrder( 200 )]
    [Property( Text = HtNetsLocalizationDictionary.ТрубаОбвязки, Category = PlatformLocalizationDictionary.Параметры, HasResetMenuItem = true,
        EditorType = typeof(DbIdEditorT<DbPipe>), PropertyImageProviderType = typeof(SecondDbIdPropertyImageProvider) )]
    [TypeConverter( typeof(DbIdConverter<DbPipe>) )]
    public int SecondDbId
    {
        get => FirstSmoothPipeCase.SecondDbId;
        set
        {
            DeviceGroup.Devices.OfType<HeatingSmoothPipeCaseSelectEquipment>().ForEach( sm => sm.SecondDbId = value );
            OnTextChanged();
            OnImagesChanged();
        }
    }

    [Property( Text = HtDbLocalizationDictionary.НомерПроекта,
        Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true )]
    [PropertyOrder( 90 )]
    public string ProjectName => (FirstSmoothPipeCase.ObjectOnPlan as SmoothPipesCase)?.ProjectName ?? string.Empty;

    [Property( Text = HtNetsLocalizationDictionary._N_ЧислоТруб,
        Category = PlatformLocalizationDictionary.Параметры, ReadOnly = true )]
    [PropertyOrder( 300 )]
    public int PipesCount => FirstSmoothPipeCase.PipesCount;
    
    private sealed class SecondDbIdPropertyImageProvider : IPropertyImageProvider
    {
        public PropertyImageInfo? GetImage( object? obj, string propertyName )
        {
            if (obj is not TbDeviceGroupItem tbItem)
            {
                return null;
            }

            // Only the group's first device node is checked; any other node type yields an empty
            // list and so no icon.
            var errors = tbItem.DeviceGroup.FirstDeviceNode is HeatingSmoothPipeCaseSelectEquipment sm
                ? sm.SecondErrors
                : new List<string>();

            // Shows only the first error message; null means no image.
            return errors.Any()
                ? new PropertyImageInfo( Prisarix.Heating.Nets.Images.Warning, errors.First() )
                : null;
        }
    }
}
