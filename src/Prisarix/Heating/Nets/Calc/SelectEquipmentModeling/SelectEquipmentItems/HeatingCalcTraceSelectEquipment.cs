/*
 * Presents a pipe segment of the calculation model as a device node measured in metres, with Count
 * taken from the segment length. The selected pipe id is kept on the trace segment, and writing
 * DbId copies it to the owning object through CopyParamsToOwner. Errors checks, in order, that a
 * pipe is chosen, that it has roughness and local-resistance data, and that the model reports the
 * pick as selected. IsSelected follows from that list.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Acad;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.SelectEquipment;
using Prisarix.Piping.Common.SelectEquipment.ViewModel;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems
{
    /// <summary>
    /// Труба
    /// </summary>
    [UsedImplicitly]
    [DeviceGroupItem(typeof(TbDeviceGroupItem))]
    sealed class HeatingCalcTraceSelectEquipment : IDeviceNode, IDeviceNodeParams
    {
        readonly IHeatingCalcTraceModelObject _traceModel;

        public HeatingCalcTraceSelectEquipment(IHeatingCalcTraceModelObject traceModelObject)
        {
            // Every member dereferences _traceModel, so a null model is rejected at construction.
            Guard.ThrowIf.Argument.IsNull(traceModelObject, nameof(traceModelObject));
            _traceModel = traceModelObject;
        }

        public double Count => _traceModel.Length;
        
        /// <summary>
        /// Without a pipe, the title shows the ВыполнитеПодбор text in place of the sort and
        /// diameter, followed by the auto-select flag.
        /// </summary>
        public string Title =>
            $"{(_traceModel.Pipe == null ? CAE.Localization.CaeProjectLocalizationDictionary.ВыполнитеПодбор.GetLocalizedString() : string.Format(PipingCommonLocalizationDictionary.ТипТрубопроводнойАрматурыШифр.GetLocalizedString(), _traceModel.Pipe.DbSort, _traceModel.Pipe.Diameter))} " +
            $"({PipingCommonLocalizationDictionary.АвтоматическийВыбор.GetLocalizedString()}: {(AutoSelect ? PlatformLocalizationDictionary.yes.GetLocalizedString() : PlatformLocalizationDictionary.no.GetLocalizedString())})";
        public string MeasureUnit => PipingCommonLocalizationDictionary.м.GetLocalizedString();
        public string Category => PipingDBLocalizationDictionary.Трубопроводы.GetLocalizedString();
        public IAcadObject ObjectOnPlan => _traceModel.RealNode;
        
        
        public int DbId
        {
            get => _traceModel.TraceSegment.PipeDbId;
            set
            {
                _traceModel.TraceSegment.PipeDbId = value;
                _traceModel.CopyParamsToOwner();
            }
        }

        public System.Type DbIdType => typeof(WS.DbObjects.DbPipe);
        /// <summary>
        /// Подобана ли труба
        /// </summary>
        public bool IsSelected => !Errors.Any();

        private bool AutoSelect => _traceModel.AutoSelect;

        /// <summary>
        /// The checks stop at the first failure, so the list holds at most one message. A pipe
        /// without PipePreassureLoss is reported for that alone, even if it also lacks
        /// CoefficientOfLocalResistance.
        /// </summary>
        public List<string> Errors
        {
            get
            {
                if (_traceModel.Pipe == null)
                {
                    return new List<string> { CAE.Localization.CaeProjectLocalizationDictionary.ВыполнитеПодбор.GetLocalizedString() };
                }
                if (_traceModel.Pipe.PipePreassureLoss == null)
                {
                    return new List<string> { PipingCommonLocalizationDictionary.Свойства.GetLocalizedString() + " " + PipingDBLocalizationDictionary.ШероховатостьТрубы.GetLocalizedString() };
                }

                if (_traceModel.Pipe.CoefficientOfLocalResistance == null)
                {
                    return new List<string> { PipingCommonLocalizationDictionary.Свойства.GetLocalizedString() + " " + PipingDBLocalizationDictionary.КоэффицентВнутреннегоСопротивленияТруб.GetLocalizedString() };
                }
                // Reached only when the pipe and both of its property sets exist. The model's
                // IsSelected flag then decides whether the velocity-range message is returned.
                if (!_traceModel.IsSelected)
                {
                    return new List<string>
                    { HtNetsLocalizationDictionary.СкоростьДвиженияТеплоносителяНеПопадаетВИнтервалДопустимыхСкоростей.GetLocalizedString() };
                }

                return new List<string>();
            }
        }

        public IDbObject Db => _traceModel.Pipe;

        public bool IsProcessed
        {
            get => true;
            set { }
        }

        /// <summary>
        /// Requires the same auto-select flag as well as AreNodesEqual. Unlike fixture nodes, no
        /// calculated diameter is compared.
        /// </summary>
        public bool IsEquals(IDeviceNode otherNode)
        {
            return otherNode is HeatingCalcTraceSelectEquipment c && this.AreNodesEqual(otherNode) && 
                       AutoSelect == c.AutoSelect;
        }
    }
}
