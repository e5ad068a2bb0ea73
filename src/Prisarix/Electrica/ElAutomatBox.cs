/*
 * Models a circuit breaker mounted on a box, whose reference id, label type and label rated
 * current all come from the SafeAutomat of its Fider rather than from the box itself. A small
 * selector gives the id editor and converter the box's DbIdType. The DbId getter reports -1 when
 * there is no Fider or no SafeAutomat. The setter ignores the value without a Fider, adds an
 * automat when none exists, and otherwise writes through. The two label properties fall back to
 * the base text unless the automat holds a valid reference.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using static Prisarix.Data.Images;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Utils;
using System.Drawing.Design;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Конвертер типов ID БД
    /// </summary>
    public class AutomatBoxDbIdSelector : IObjectTypeSelector
    {
        #region Private field

        /// <summary>
        /// The box is kept by reference, so each SelectType call reads DbIdType as it is at that
        /// moment.
        /// </summary>
        private readonly ElSingleBox _singleBox;

        #endregion

        #region Public constructors.

        /// <summary>
        /// Конструктор параметров конвертера
        /// </summary>
        /// <param name="singleBox">Объект</param>
        public AutomatBoxDbIdSelector(ElSingleBox singleBox) => _singleBox = singleBox;

        #endregion

        #region Public members.

        /// <inheritdoc />
        public Type SelectType() => _singleBox.DbIdType;

        #endregion
    }

    /// <summary>
    /// Автоматический выключатель на коробке
    /// </summary>
    [UgoType(3066, Version = ElAutomatBox.Version, Text = ElsLocalizationDictionary.CircuitBreaker)]
    public sealed class ElAutomatBox : ElSingleBox
    {
        #region Constants.

        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 15;

        #endregion

        #region Constructor.

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">Представитель нативного объекта AutoCAD</param>
        public ElAutomatBox(IAcadNet net) : base(net)
        {
            // Label and Comment are resolved from the localization dictionary once, at
            // construction, under the language active then.
            Label = ElsLocalizationDictionary.AutomatBoxLabel.GetLocalizedString();
            Comment = ElsLocalizationDictionary.AutomatBoxComment.GetLocalizedString();
        }

        #endregion Конструктор.

        #region Public members.

        #region Свойства

        /// <inheritdoc />
        protected override IDbGraphicProvider DbGraphicProvider => base.DbGraphicProvider ?? this.Fider?.SafeAutomat?.Db;

        /// <summary>
        /// Ид БД
        /// </summary>
        [PropertyOrder(121)]
        [Property(Text = PlatformLocalizationDictionary.Manufacturer,
            Category = PlatformLocalizationDictionary.Source,
            ReadOnly = false)]
        [PropPageButton(Text = PlatformLocalizationDictionary.Manufacturer,
            Icon = Images.Edit, HandlerType = typeof(DbIdEditorButtonHandler))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<AutomatBoxDbIdSelector>))]
        public override int DbId
        {
            // For example, a box whose Fider has no SafeAutomat yet reports -1 as its id.
            get => this.Fider?.SafeAutomat == null ? -1 : this.Fider.SafeAutomat.DbId;
            set
            {
                // With no Fider the assignment is dropped, so the getter keeps returning -1.
                if (this.Fider == null)
                {
                    return;
                }

                if (this.Fider.SafeAutomat == null)
                {
                    // The id is handed to AddSafeAutomat, and the method returns at once instead
                    // of also assigning DbId below.
                    this.Fider.AddSafeAutomat(value);
                    return;
                }

                this.Fider.SafeAutomat.DbId = value;
            }
        }

        /// <summary>
        /// Тип в бирке автомата
        /// </summary>
        protected override string BoxFiderType
        {
            get
            {
                var safeAutomatDb = this.Fider?.SafeAutomat;
                // IsValidDbRef is checked before Db.DbName is read; an unresolved reference yields
                // the base type text.
                return safeAutomatDb != null && safeAutomatDb.IsValidDbRef() ? this.Fider.SafeAutomat.Db.DbName : base.BoxFiderType;
            }
        }

        /// <summary>
        /// Номинальный ток в бирке автомата
        /// </summary>
        protected override string BoxFiderIn
        {
            get
            {
                var safeAutomatDb = this.Fider?.SafeAutomat;
                // The rated current is formatted through DoubleParser, and the base text is used
                // when the reference is not valid.
                return safeAutomatDb != null && safeAutomatDb.IsValidDbRef() ? DoubleParser.ToString(this.Fider.SafeAutomat.Db.NominalCur) : base.BoxFiderIn;
            }
        }

        /// <summary>
        /// Пустой объект справочника
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbElAutomat.EmptyObjRef;

        /// <summary>
        /// Возвращает объект изображения устройства
        /// </summary>
        public override Enum Image => ElectricaImages.BoxWithAparats;

        #endregion Свойства
        #endregion
    }
}
