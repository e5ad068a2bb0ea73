using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    ///Класс элемента бд - Подвесное крепление ОКЛ кабельного канала
    /// </summary>
    public abstract class DbCcMountFireProofMountSystem : DbCanalMountSystem
    {
        #region Properties

        /// <summary>
        /// Режим огнестойкого кабеля
        /// </summary>
        [PropertyOrder(105)]
        [Property(Text = WireCommonLocalizationDictionary.РежимОКЛ, Category = WireCommonLocalizationDictionary.ОКЛ,
            EditorType = typeof(DbEditorExistObjectNotFiltred))]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.РежимОКЛ,
            Category = WireCommonLocalizationDictionary.ОКЛ)]
        public FireProofCableMode FireProofMode { get; set; }

        /// <summary>
        /// Сведения об огнестойкой кабельной системе
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.ОКЛ,
            Category = WireCommonLocalizationDictionary.ОКЛ, HasResetMenuItem = true)]
        [Property(Text = WireCommonLocalizationDictionary.ОКЛ,
            Category = WireCommonLocalizationDictionary.ОКЛ, EditorType = typeof(DbEditorExistObjectNotFiltred))]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem.PropertyVisible.PropertyVisible.IsFireProofCableSystem))]
        public FireProofCableSystem FireProofCableSystem { get; set; }

        /// <summary>
        /// Режим огнестойкой кабельной системы(Наименование параметра для экспорта в спецификацию)
        /// </summary>
        public override FireProofCableMode FireProofCableMode => FireProofMode;

        /// <summary>
        /// Кабельная система(Наименование параметра для экспорта в спецификацию)
        /// </summary>
        public override string FireProofCableSystems =>
            FireProofCableMode == FireProofCableMode.NotFireProof
                ? string.Empty
                : FireProofCableSystem?.DbName ?? string.Empty;

        #endregion
    }
}
