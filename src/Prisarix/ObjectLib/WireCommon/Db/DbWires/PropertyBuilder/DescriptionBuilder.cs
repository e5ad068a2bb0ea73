/*
 * Picks a property description by application edition: the nested builder stores the edition from
 * IApplicationInformation when it is built, and each read of Description returns either an empty
 * string or a localized caption.
 */
using Prisarix.Studio;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.PropertyBuilder;

public class DescriptionBuilder
{
    public sealed class ZxDescription : IDescriptionPropertyBuilder
    {
        private readonly ApplicationTypeEnum _applicationTypeEnum;

        public ZxDescription(IApplicationInformation information)
        {
            // The edition is captured once at construction, and the argument is not null-checked
            // here.
            _applicationTypeEnum = information.ApplicationType;
        }

        /// <summary>
        /// The SCS and OPS editions get an empty string, and every other edition, including
        /// Electrica, gets the localized caption.
        /// </summary>
        public string Description =>
            _applicationTypeEnum is ApplicationTypeEnum.SCS or ApplicationTypeEnum.OPS
                ? string.Empty
                : WireCommonLocalizationDictionary.ПолноеУдельноеСопротивлениеПетли__мОм_м_.GetLocalizedString<WireCommonLocalizationDictionary>();
    }
}
