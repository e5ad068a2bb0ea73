/*
 * Exposes a DbUtilityUnit's DbId and SpecCount through a wrapper whose attributes configure
 * property-page display, editing and conversion. Reads and writes pass straight through to the
 * wrapped unit, so the wrapper holds no state of its own. The two selectors report which DbId type
 * applies: RectControlDbIdSelector reads it through the wrapper, and UtilityUnitDbIdSelector reads
 * it from the unit directly.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.Common;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Data.UI;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    public class DbUtilityUnitRectControlWrapper
    {
        public DbUtilityUnit UtilityUnit { get; }

        /// <summary>
        /// The unit is stored without a null check, so a null unit surfaces as an exception only on
        /// the first property access.
        /// </summary>
        public DbUtilityUnitRectControlWrapper(DbUtilityUnit utilityUnit)
        {
            UtilityUnit = utilityUnit;
        }

        /// <summary>
        /// RefreshProperties.All makes the property grid re-read every property after DbId changes.
        /// The converter is parameterised with RectControlDbIdSelector, which resolves the id type
        /// through this wrapper's DbIdType.
        /// </summary>
        [Property(Text = DataBaseLocalizationDictionary.Term_protected_DbId, Category = DataBaseLocalizationDictionary.Term_Category_General, HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<RectControlDbIdSelector>))]
        [PropertyOrder(200)]
        public int DbId
        {
            get { return UtilityUnit.DbId; }
            set { UtilityUnit.DbId = value; }
        }

        /// <summary>
        /// Read-only and carries no display attributes; RectControlDbIdSelector reads the id type
        /// from here.
        /// </summary>
        public Type DbIdType => UtilityUnit.DbIdType;

        [Property(Text = DataBaseLocalizationDictionary.Term_DbSpecCount, Category = DataBaseLocalizationDictionary.Term_Category_General)]
        [PropertyOrder(201)]
        public double SpecCount
        {
            get { return UtilityUnit.SpecCount; }
            set { UtilityUnit.SpecCount = value; }
        }
    }

    public class RectControlDbIdSelector : IObjectTypeSelector
    {
        private readonly DbUtilityUnitRectControlWrapper _controlWrapper;

        public RectControlDbIdSelector(DbUtilityUnitRectControlWrapper controlWrapper)
        {
            Guard.ThrowIf.Argument.IsNull(controlWrapper, nameof(controlWrapper));
            _controlWrapper = controlWrapper;
        }

        /// <summary>
        /// Evaluated on every call, so it follows the unit's current DbIdType.
        /// </summary>
        public Type SelectType() => _controlWrapper.DbIdType;
    }

    public class UtilityUnitDbIdSelector : IObjectTypeSelector
    {
        private readonly DbUtilityUnit _utilityUnit;

        public UtilityUnitDbIdSelector(DbUtilityUnit utilityUnit)
        {
            _utilityUnit = utilityUnit;
        }

        /// <summary>
        /// Same result as RectControlDbIdSelector, but it needs no wrapper, and a null unit is
        /// accepted here and only fails when this is called.
        /// </summary>
        public Type SelectType() => _utilityUnit.DbIdType;
    }
}
