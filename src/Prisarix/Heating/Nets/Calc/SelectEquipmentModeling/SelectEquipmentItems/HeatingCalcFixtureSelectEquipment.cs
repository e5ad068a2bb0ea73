/*
 * Exposes a fixture from the heating calculation model as a selectable device node. Reads go
 * through the protected FixtureModel, and a DbId write is copied back to the owning object by
 * CopyParamsToOwner. Errors drives IsSelected and, when automatic selection is on, compares the
 * chosen record's diameter with the calculated one. IsEquals groups nodes that share the
 * auto-select flag and, for auto-selected nodes, the calculated diameter. Category, DbId and
 * Errors are virtual so that the regulation fixture subclass can extend them.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Piping.Common.SelectEquipment.ViewModel;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.WS;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems
{
    /// <summary>
    /// Арматура
    /// </summary>
    [UsedImplicitly]
    [DeviceGroupItem(typeof(HeatingFixtureDeviceGroupItem))]
    class HeatingCalcFixtureSelectEquipment : IHeatingFixtureNode
    {
        /// <summary>
        /// Модель арматуры (из расчетной схемы)
        /// </summary>
        protected readonly IHeatingCalcFixtureModelObject FixtureModel;

        public HeatingCalcFixtureSelectEquipment(IHeatingCalcFixtureModelObject modelObject)
        {
        FixtureModel = modelObject;
        }

        public double Count => 1;

        /// <summary>
        /// The title has three cases. With a DbFixture it shows the type name plus the fixture's Db
        /// diameter. With only a DbObject it shows the type name. Otherwise it shows the generic
        /// fixture text, formatted with the type name when DbIdType is set. The auto-select yes/no
        /// flag is appended in every case.
        /// </summary>
        public string Title => 
            $"{(FixtureModel.DbFixture != null ? string.Format(PipingCommonLocalizationDictionary.ТипТрубопроводнойАрматурыШифр.GetLocalizedString(), TbFixtures.GetTypeNameByEnum(TbFixtures.GetEnumByType(DbIdType)), FixtureModel.Fixture.Db.Diameter):
                FixtureModel.DbObject != null ? TbFixtures.GetTypeNameByEnum(TbFixtures.GetEnumByType(DbIdType)):
                    (DbIdType == null ? PipingCommonLocalizationDictionary.ТрубопроводнаяАрматура.GetLocalizedString() : string.Format(PipingCommonLocalizationDictionary.ТрубопроводнаяАрматура.GetLocalizedString(), TbFixtures.GetTypeNameByEnum(TbFixtures.GetEnumByType(DbIdType)))))} " +
            $"({PipingCommonLocalizationDictionary.АвтоматическийВыбор.GetLocalizedString()}: {(AutoSelect ? PlatformLocalizationDictionary.yes.GetLocalizedString() : PlatformLocalizationDictionary.no.GetLocalizedString())})";

        public string MeasureUnit => PipingDBLocalizationDictionary.Число.GetLocalizedString();
        public virtual string Category => PipingDBLocalizationDictionary.ТрубопроводнаяАрматура.GetLocalizedString();
        public IAcadObject ObjectOnPlan => FixtureModel.RealNode;
        
        public virtual int DbId
        {
            get => FixtureModel.Fixture.DbId;
            set
            {
                FixtureModel.Fixture.DbId = value;
                // CopyParamsToOwner runs after the id is stored, so the owner receives the new
                // value.
                FixtureModel.CopyParamsToOwner();
            }
        }

        public System.Type DbIdType => FixtureModel.Fixture.DbDbIdType;

        public bool AutoSelect => FixtureModel.AutoSelect;

        /// <summary>
        /// Подобрана ли арматура
        /// </summary>
        public bool IsSelected => !Errors.Any();

        /// <summary>
        /// Returns at most one message, in a new list on each call, which lets overrides append to
        /// it. A diameter mismatch counts only for auto-selected fixtures, so a manually chosen
        /// record may differ from the calculated diameter without an error.
        /// </summary>
        public virtual List<string> Errors
        {
            get
            {
                if (FixtureModel.DbObject == null && FixtureModel.DbFixture == null)
                {
                    return new List<string> { CAE.Localization.CaeProjectLocalizationDictionary.ВыполнитеПодбор.GetLocalizedString() };
                }
                if (FixtureModel.DbFixture != null && FixtureModel.AutoSelect &&
                    !FixtureModel.DbFixture.Diameter.EqualsWithEpsilon(FixtureModel.CalculatedDiameter))
                {
                    return new List<string> { HtNetsLocalizationDictionary.РеальныйДиаметрНеСовпадаетСРассчитанным.GetLocalizedString() };
                }
                return new List<string>();
            }
        }

        public IDbObject Db => FixtureModel.DbFixture;

        public bool IsProcessed
        {
            get => true;
            set { }
        }

        public bool IsEquals(IDeviceNode otherNode)
        {
            // Auto-selected nodes match only when their calculated diameters agree within epsilon.
            // For manual nodes the diameter is ignored and AreNodesEqual alone decides.
            if (otherNode is IHeatingFixtureNode f && AutoSelect == f.AutoSelect && (!AutoSelect || CalculatedDiameter.EqualsWithEpsilon(f.CalculatedDiameter)))
            {
                return this.AreNodesEqual(f);
            }
            return false;
        }

        public double CalculatedDiameter => FixtureModel.CalculatedDiameter;
    }
}
