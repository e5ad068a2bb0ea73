/*
 * Supplies property captions that change with the wire's category, and for ZrText also with the
 * running application. Each nested builder takes its providers in the constructor, rejects null
 * ones and works out Text on every read, so a caption follows later category changes without
 * rebuilding the builder.
 */
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.PropertyBuilder;

public class TextBuilder
{
    public sealed class ConductorsNumberLText : ITextPropertyBuilder
    {
        private readonly IWireCategoryProvider _wire;

        public ConductorsNumberLText(IWireCategoryProvider wire)
        {
            Guard.ThrowIf.Argument.IsNull(wire);

            this._wire = wire;
        }

        public string Text
        {
            get
            {
                // Power wires get the main-conductor wording first; of the rest, optic wires get
                // the fibre count and all other categories the plain conductor count.
                if (_wire.WireCategory == DbWireCategory.POWER) 
                    return WireCommonLocalizationDictionary.КоличествоОсновныхЖил.GetLocalizedString<WireCommonLocalizationDictionary>();
                
                return _wire.WireCategory == DbWireCategory.OPTIC 
                    ? WireCommonLocalizationDictionary.КоличествоОптическихВолокон.GetLocalizedString<WireCommonLocalizationDictionary>() 
                    : WireCommonLocalizationDictionary.КоличествоЖил.GetLocalizedString<WireCommonLocalizationDictionary>();
            }
        }
    }

    public sealed class SectionalAreaLText : ITextPropertyBuilder
    {
        private readonly IWireCategoryProvider _wire;

        public SectionalAreaLText(IWireCategoryProvider wire)
        {
            Guard.ThrowIf.Argument.IsNull(wire);

            this._wire = wire;
        }

        /// <summary>
        /// Only power wires get the main-conductor cross-section caption; every other category gets
        /// the generic one.
        /// </summary>
        public string Text =>
            (_wire.WireCategory == DbWireCategory.POWER
                ? WireCommonLocalizationDictionary.СечениеОсновнойЖилы_Мм_.GetLocalizedString<WireCommonLocalizationDictionary>()
                : WireCommonLocalizationDictionary.СечениеЖилы_Мм_.GetLocalizedString<WireCommonLocalizationDictionary>());
    }

    public sealed class ZrText : ITextPropertyBuilder
    {
        private readonly IWireCategoryProvider _wire;
        private readonly IApplicationInformation _appInformation;

        public ZrText(IWireCategoryProvider wire, IApplicationInformation appInformation)
        {
            Guard.ThrowIf.Argument.IsNull(wire);
            Guard.ThrowIf.Argument.IsNull(appInformation);

            _wire = wire;
            _appInformation = appInformation;
        }

        /// <summary>
        /// The phase-zero caption needs both the Electrica application and a power wire; if either
        /// is false, the general conductor impedance caption is used.
        /// </summary>
        public string Text =>
            _appInformation.ApplicationType == ApplicationTypeEnum.Electrica && _wire.WireCategory == DbWireCategory.POWER 
                ? WireCommonLocalizationDictionary.Zфаза_ноль_МОм_м.GetLocalizedString<WireCommonLocalizationDictionary>() 
                : WireCommonLocalizationDictionary.ПолноеСопротивлениеЖилыКабеляZ__Ом_км_.GetLocalizedString<WireCommonLocalizationDictionary>();
    }
}
