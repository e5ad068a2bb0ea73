/*
 * Input side of a boiler connection. It reads and writes the return temperature on the owning
 * boiler and exports one output-style element to the building model using symbol type 6521.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.HeatingInput
{
    /// <summary>
    /// Ввод на подключении к теплообменнику
    /// </summary>
    [UgoType(6537, Version = Version, Text = PipingDBLocalizationDictionary.InputBoiler)]
    public class TbBoilerInput : TbBoilerInOut, IHeatingOutput
    {
        /// <exclude />
        public new const int Version = 6;

        /// <exclude />
        public TbBoilerInput(IAcadNet net) : base(net)
        {
            // This stored title is not what TitleName returns, because the base getter rebuilds it
            // from the capacity template.
            TitleName = PipingDBLocalizationDictionary.InputBoiler.GetLocalizedString();
        }

        /// <inheritdoc/>
        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var node = MainAcadNodeOwner;
            // Without an owning node there is no layer or symbol source, so nothing is exported.
            if (node == null)
            {
                return new List<IBuildingModelObject>();
            }

            // Looks up type 6521 in the global symbol list and falls back to the node's own symbol
            // data. Failure in both gives an empty result.
            var ugoData = GetUgoData(6521, node);
            if (!ugoData.HasValue)
            {
                return new List<IBuildingModelObject>();
            }

            // Takes the node's layer and sets the centre at Height on Z, and passes in the
            // boiler's return temperature as read at generation time.
            var oModel = new HeatingOutputElementModel(this, new HeatingOutputModelDwgViewCreator(ugoData.Value)
            {
                TitleName = TitleName,
                Level = Height,
                ReturnTemperature = ReturnTemperature,
            })
            { Layer = node.Layer, Center = new Utils.Point3d.Point3d(0.0, 0.0, Height) };
            return new List<IBuildingModelObject> { oModel };
        }

        /// <exclude />
        protected override string TitleTemplateString => PipingDBLocalizationDictionary.InputBoilerHeatingCapacity.GetLocalizedString();

        /// <exclude />
        public double ReturnTemperature
        {
            // Both accessors pass through to the owning boiler, so the value is shared with it,
            // and access throws when there is no boiler owner.
            get => Boiler.ReturnTemperature;
            set => Boiler.ReturnTemperature = value;
        }
    }
}
