/*
 * Models one tier of a knot stand as a tree item whose children are DbGcKnotPlain carrier
 * elements. Its caption is a localized format filled with Number, and setting Number raises a
 * text-change notification so the shown caption follows. SetLevelType grows or shrinks the set of
 * plain children to match the stand type, one for a one-sided stand and two for a two-sided stand,
 * then numbers them from 1 in child order. The tier contributes no context-menu commands and no
 * utility types of its own.
 */
using System;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    [ItemSerializable]
    public sealed class DbGcKnotLevel : DbGcMsPart
    {
        #region Text

        /// <summary>
        /// Заголовок ДСЕ
        /// </summary>
        public override string Text => string.Format(WireCommonLocalizationDictionary.Ярус_0_.GetLocalizedString(), Number);

        #endregion

        #region Number

        private int _number;

        /// <summary>
        /// Номер
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(100)]
        [Property(Text = WireCommonLocalizationDictionary.НомерЯруса, Category = PlatformLocalizationDictionary.Main, ReadOnly = true)]
        public int Number
        {
            get => _number;
            // Text is built from Number, so every assignment raises OnTextChanged, even when the
            // value is unchanged.
            set
            {
                _number = value;
                OnTextChanged();
            }
        }

        #endregion

        #region Height

        /// <summary>
        /// Высотная отметка яруса - от дна лотка в миллиметрах
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(102)]
        [Property(Text = WireCommonLocalizationDictionary.ВысотнаяОтметкаОтНизаТрассы_мм_, Category = PlatformLocalizationDictionary.Main)]
        public double Height { get; set; }

        #endregion

        #region SetLevelType

        /// <summary>
        /// ONE_SIDE, and any stand type not listed in the switch, keeps the default of one plain;
        /// TWO_SIDE asks for two. For example, a tier with two plains switched to ONE_SIDE loses
        /// plains[1], and the remaining plain is renumbered "1".
        /// </summary>
        internal void SetLevelType(ScsGcStandType knotType)
        {
            var plains = GetChildren<DbGcKnotPlain>();
            var newPlainCount = 1;
            switch (knotType)
            {
                case ScsGcStandType.ONE_SIDE:
                    newPlainCount = 1;
                    break;
                case ScsGcStandType.TWO_SIDE:
                    // ReSharper disable once RedundantAssignment
                    newPlainCount = 2;
                    break;
            }

            // When the count already matches, this returns before the try, so no plain is added or
            // removed and the existing numbers are left as they are.
            if (newPlainCount == plains.Count) return;

            try
            {
                if (plains.Count < newPlainCount)
                {
                    // Adds as many new plains as the tier is short of the requested count.
                    for (int i = 0; i < newPlainCount - plains.Count; i++)
                    {
                        var plain = new DbGcKnotPlain();
                        this.Children.Add(plain);
                    }

                    // The return is inside the try, so the finally block still runs and the new
                    // plains receive their numbers.
                    return;
                }

                if (plains.Count > newPlainCount)
                {
                    // Keeps the first newPlainCount plains in child order and removes every plain
                    // after them.
                    for (var i = newPlainCount; i < plains.Count; i++)
                    {
                        this.Children.Remove(plains[i]);
                    }
                }
            }
            finally
            {
                // Runs after an addition, after a removal, or after an exception, so numbering is
                // rebuilt from the children actually present.
                RenumberPlains();
            }
        }

        #endregion

        #region Plains

        /// <summary>
        /// Несущие элементы яруса
        /// </summary>
        public System.Collections.Generic.List<DbGcKnotPlain> Plains => GetChildren<DbGcKnotPlain>();

        #endregion

        #region RenumberPlains

        /// <summary>
        /// Numbers are 1-based strings assigned in child order. Each assignment goes through
        /// DbGcKnotPlain.Number, which refreshes that plain's caption.
        /// </summary>
        private void RenumberPlains()
        {
            var plains = GetChildren<DbGcKnotPlain>();
            var i = 1;
            foreach (var plain in plains)
            {
                plain.Number = i.ToString();
                i++;
            }
        }

        #endregion

        #region Item Members

        public override string ToString()
        {
            return Text;
        }

        #region Images

        public override System.Collections.Generic.IEnumerable<System.Enum> Images => new System.Collections.Generic.List<Enum>
        {
            Prisarix.ObjectLib.WireCommon.Db.Images.GcKnotLevel
        };

        #endregion

        #region GetMenuItems

        /// <summary>
        /// Returns an empty list whatever isReadOnly is, so a tier offers no commands of its own.
        /// </summary>
        public override System.Collections.Generic.List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var list = new System.Collections.Generic.List<ContextMenuCommandItem>();

            return list;
        }

        #endregion

        #region GetUtilityTypes

        /// <summary>
        /// Получить типы поставщиков утилит
        /// </summary>
        protected override System.Collections.Generic.List<System.Type> GetUtilityTypes() => new System.Collections.Generic.List<Type>();

        #endregion

        #endregion
    }
}
