/*
 * Defines the local control station, a slave vertical-cable object that is always in the spec,
 * never marked and has no catalogue id, together with a component that assigns new stations their
 * default layer. The [Component] setter receives an IObjectDefaultLayerSetter and passes each
 * station to it with a fixed layer key. Label is kept in a private field and every assignment is
 * copied into TitleName, the text used by the tooltip and ToString.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Дефолтный сеттер слоя
    /// </summary>
    [Component]
    internal sealed class ElLocalControlStationDefaultLayerSetter : IDefaultDataSetterT<ElLocalControlStation>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ElLocalControlStationDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // Fails fast on a missing layer setter so SetupObject needs no null check.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, "defaultLayerSetter");
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ElLocalControlStation objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElLocalControlStation");
        }
    }

    /// <summary>
    /// Местный пункт управления.
    /// </summary>
    [UgoType((int)ElDevices.LocalControlStation, Text = ElsLocalizationDictionary.ElLocalControlStation, Version = Version)]
    public sealed class ElLocalControlStation : ScsVerticalCableObject
    {
        /// <summary>
        /// Constant of the object version.
        /// </summary>
        public new const int Version = 13;
        /// <summary>
        /// The initializer fills only the field; TitleName is set when the constructor assigns
        /// Label.
        /// </summary>
        private string _label = ElsLocalizationDictionary.MstDevLabel.GetLocalizedString();

        /// <summary>
        /// Starts with the localized default comment and stays editable.
        /// </summary>
        [PropertyOrder(120)]
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Comment, Category = PlatformLocalizationDictionary.UgoPropCategoryDefault)]
        [SpecField(Text = PlatformLocalizationDictionary.Comment)]
        public override string Comment { get; set; } = ElsLocalizationDictionary.MstDevComment.GetLocalizedString();

        public ElLocalControlStation(IAcadNet net)
            : base(net)
        {
            IsSlave = true;
            // Going through the Label setter copies the default text into TitleName; the field
            // initializer alone would not update TitleName.
            Label = ElsLocalizationDictionary.MstDevLabel.GetLocalizedString();
        }

        protected override string GetTooltipString()
        {
            System.Text.StringBuilder tipString = new System.Text.StringBuilder();
            // Title on the first line, then the mounting height in millimetres via the localized
            // format string.
            tipString.AppendFormat("{0}\n", TitleName);
            tipString.AppendFormat(WireCommonLocalizationDictionary.TipMountingHeight.GetLocalizedString(), MountingHeightMm);
            return tipString.ToString();
        }

        public override Enum Image
        {
            get
            {
                return ElectricaImages.LocalControlStation;
            }
        }

        [PropertyOrder(100)]
        [UgoProperty]
        [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Label, Category = PlatformLocalizationDictionary.UgoPropCategoryDefault)]
        [SpecField(Text = PlatformLocalizationDictionary.Label)]
        public override string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                TitleName = value;
            }
        }

        public override string Category
        {
            get { return ElsLocalizationDictionary.AutomaticDevices.GetLocalizedString(); }
        }

        public override bool IsSpec
        {
            get { return true; }
            // Assignments are dropped, so the flag reads true in every case.
            set { }
        }

        public override int DbId
        {
            // Always -1; the empty setter discards any id written to it.
            get { return -1; }
            set { }
        }

        public override string ToString()
        {
            return TitleName;
        }

        public override bool IsDoMarking
        {
            // Reads false always; writes have no effect.
            get { return false; }
            set { }
        }
    }
}
