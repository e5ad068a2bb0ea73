/*
 * Acts as a tree folder for one canal type. The constructor stores the type and marks the folder
 * as categorized. It then sets the folder's display text to the localized name chosen by that
 * type. The folder always shows a single tray image.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Common.Extensions;
using Prisarix.Data.DataBaseMager;
using Prisarix.Kit.Localization;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.Core.Properties;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

// ReSharper disable LocalizableElement

namespace Prisarix.SCS
{
    /// <summary>
    /// Папка приложений с выборкой по типу каналов
    /// </summary>
    [ItemSerializable]
    public class CanalCategory : Prisarix.Data.DbKitItem
    {
        #region Properties

        /// <summary>
        /// Тип категоризируемого каналов
        /// </summary>
        public ScsCanalTypeEnum CanalType { get; }

        /// <summary>
        /// Builds a new one-element list on every read, so callers never share or change a common
        /// list.
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get
            {
                return new List<Enum>
				{
					Prisarix.Platform.Images.Лотки
				};
            }
        }

        #endregion

        #region Constructor

        public CanalCategory(ScsCanalTypeEnum canalType)
        {
            CanalType = canalType;
            IsCategorized = true;

            // Each of the three handled types maps to its own localized caption. Any other
            // CanalType value leaves Text unset.
            switch (CanalType)
            {
                case ScsCanalTypeEnum.CableCanal:
                    Text = WireCommonLocalizationDictionary.КанальНесуще_Кабельный.GetLocalizedString();
                    break;
                case ScsCanalTypeEnum.TrayCanal:
                    Text = WireCommonLocalizationDictionary.КанальЛоток.GetLocalizedString();
                    break;
                case ScsCanalTypeEnum.TubeCanal:
                    Text = WireCommonLocalizationDictionary.КанальКороб.GetLocalizedString();
                    break;
            }
        }

        #endregion
    }
}
