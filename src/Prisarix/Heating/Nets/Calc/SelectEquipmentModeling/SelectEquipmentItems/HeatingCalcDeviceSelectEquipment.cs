/*
 * Adapts a radiator from the calculation model into a device node for equipment selection. The
 * node reads its title, database link and errors from the Radiator placed on the plan, and writes
 * a newly chosen DbId back to that radiator. Count is fixed at one per radiator. After a
 * selection, ObjectToUpdate and Update pass the follow-up recalculation to the wrapped model
 * object, and IsChanged records that a DbId was written.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Piping.Common.SelectEquipment.ViewModel;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems
{
    /// <summary>
    /// Прибор отопления
    /// </summary>
    [UsedImplicitly]
    [DeviceGroupItem(typeof(HeatingCalcDeviceGroupItem))]
    sealed class HeatingCalcDeviceSelectEquipment: IDeviceNode, IDeviceNodeParams, IHtNeedUpdateAfterCalcObject
    {
        readonly RadiatorCalcDeviceModelObject _deviceCalcModel;

        public HeatingCalcDeviceSelectEquipment(RadiatorCalcDeviceModelObject calcModelObject)
        {
            _deviceCalcModel = calcModelObject;
        }
        public double Count => 1;

        /// <summary>
        /// A section radiator shows its section count, and any other radiator shows the database
        /// HeatArea, or 0 when there is no database record, passed through Round(2). For example,
        /// 10 sections gives "10" and a HeatArea of 1.234 gives 1.23.
        /// </summary>
        public string Title => $"{(Radiator.Db != null ? Radiator.Db.ShortName: string.Empty)}, {HtNetsLocalizationDictionary.РазмерКоличествоСекций.GetLocalizedString()}: " +
                               $"{(Radiator.IsSectionRadiator ? Radiator.SectionCount: Radiator.Db?.HeatArea ?? 0).Round(2)} {Radiator.SizeUnit} ";

        public string MeasureUnit => PipingDBLocalizationDictionary.Число.GetLocalizedString();

        public string Category => HtNetsLocalizationDictionary.ПриборыОтопления.GetLocalizedString();

        public IAcadObject ObjectOnPlan => _deviceCalcModel.RealNode;
        /// <summary>
        /// The plan object viewed as a Radiator. Every radiator-based member below reads through
        /// this cast.
        /// </summary>
        private Radiator Radiator => ObjectOnPlan as Radiator;
        public int DbId
        {
            get => Radiator.DbId;
            // Writes the id to the radiator, marks the node as changed and saves the radiator at
            // once, so the choice is stored without a separate commit step. Nothing in this class
            // clears IsChanged afterwards.
            set
            {
                Radiator.DbId = value;
                IsChanged = true;
                Radiator.Save();
            }
        }

        public bool IsChanged { get; private set; }

        public GlobalId ObjectToUpdate => _deviceCalcModel.ObjectToUpdate;

        public void Update()
        {
            _deviceCalcModel.Update();
        }

        public System.Type DbIdType => typeof(DbRadiator);

        public bool IsSelected => !Errors.Any();
        public List<string> Errors
        {
            get
            {
                // A null Db and the EmptyObjRef placeholder both count as unselected, and either
                // one yields the single ВыполнитеПодбор message.
                if (Radiator.Db != null && Radiator.Db != DbRadiator.EmptyObjRef)
                    return new List<string>();
                else
                    return new List<string> { CAE.Localization.CaeProjectLocalizationDictionary.ВыполнитеПодбор.GetLocalizedString() };
            }
        }

        public IDbObject Db => Radiator.Db;

        public bool IsProcessed
        {
            get => true;
            set { }
        }

        /// <summary>
        /// Section counts are compared only when this radiator is a section radiator. The project
        /// names must then match before the shared AreNodesEqual check runs.
        /// </summary>
        public bool IsEquals(IDeviceNode otherNode)
        {
            if (otherNode is HeatingCalcDeviceSelectEquipment h)
            {
                if (!Radiator.IsSectionRadiator || Radiator.SectionCount == h.Radiator.SectionCount)
                {
                    if (Radiator.ProjectName == h.Radiator.ProjectName)
                    {
                        return this.AreNodesEqual(otherNode);
                    }
                }
            }
            return false;
        }
    }
}
