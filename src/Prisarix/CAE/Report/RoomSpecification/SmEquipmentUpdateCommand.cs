/*
 * Abstract command that writes an estimate exchange file from the building model. It builds a net,
 * lets the subclass fill it, attaches objects to contours, and builds the specification model from
 * that net. It then asks the user for a target file and passes everything to
 * SpecificationExportToSmGenerator. The command is visible only when the property mapping reports
 * a map. Subclasses supply the net setup and the builder. The command passes itself to the
 * generator as the spec-object extractor, so GetDbRef is the hook the generator receives.
 */
using System;
using System.Text.RegularExpressions;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Studio.Kit.FormsToWpf;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM;
using Prisarix.WireCommon.Reports;

namespace Prisarix.CAE.Report.RoomSpecification;

/// <summary>
/// Команда создает обменный файл сметы для ТеПроСм.
/// </summary>
/// <typeparam name="TSpecificationFloorType">Тип этажа в модели здания.</typeparam>
/// <typeparam name="TFloorType">Тип контура этажа в чертеже.</typeparam>
public abstract class SmEquipmentUpdateCommand<TSpecificationFloorType, TFloorType> 
    : DocReportCommand<CAE.Specification>, ISmSpecObjectExtractor
    where TSpecificationFloorType : SpecificationFloor, new()
    where TFloorType : class, IBuildingModelFloorContour
{
    #region Private Fields

    private readonly IAcadNetFactory _netFactory;
    private readonly ISmPropertiesMapping _smPropertiesMapping;
    private readonly IFileDialog _fileDialog;
    #endregion

    #region Properties
    /// <inheritdoc />
    public override bool IsVisible => _smPropertiesMapping.IsMap();
    #endregion

    #region .ctor
    /// <summary>
    /// The three guarded services are required; the remaining arguments go unchanged to the base
    /// report command.
    /// </summary>
    protected SmEquipmentUpdateCommand(
        ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings,
        IAcadNetFactory netFactory,
        ISmPropertiesMapping smPropertiesMapping,
        IFileDialog fileDialog)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(fileDialog);
        Guard.ThrowIf.Argument.IsNull(smPropertiesMapping);
        Guard.ThrowIf.Argument.IsNull(netFactory);
        _netFactory = netFactory;
        _smPropertiesMapping = smPropertiesMapping;
        _fileDialog = fileDialog;
    }
    #endregion

    #region Abstract methods
    /// <summary>
    /// Переопределить в потомке.
    /// Инициализация сети.
    /// </summary>
    /// <param name="acadNet">Сеть.</param>
    protected abstract void CustomInitNet(IAcadNet acadNet);

    protected abstract CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> CreateBuilder();
    #endregion

    #region Public methods
    /// <inheritdoc />
    public override void DoImpl()
    {
        // The net and the builder are built before the filter check and the save dialog, so this
        // work is already done even when the user cancels.
        var net = GetNet();
        var specBuilder = InitSpecificationBuilder(net);
        var specificationFilter = DocumentObject?.FiltersInfo;
        // Throws when DocumentObject or its FiltersInfo is null; the label read on the next line
        // relies on this check having passed.
        Guard.ThrowIf.Variable.IsNull(specificationFilter);

        // Replaces every backslash, slash, colon, asterisk, question mark, quote, angle bracket
        // and pipe with an underscore. For example, a label "A/B:1" gives the suggested name
        // "A_B_1". A null label falls back to a localized default name.
        var initValue = Regex.Replace(DocumentObject.DocumentLabel ?? CaeProjectLocalizationDictionary.ОбменныйФайлСметы_rcfd.GetLocalizedString(),"[\\\\/:*?\"<>|]", "_");

        // A cancelled dialog, or a null file name afterwards, ends the command without writing
        // anything.
        if (!_fileDialog.ShowSaveDialog(out var file, CaeProjectLocalizationDictionary.ОбменныйФайлСметы___rcfd____rcfd.GetLocalizedString() ,initValue))
        {
            return;
        }

        if (file == null) return;

        // Passing this command as the last argument lets subclass overrides of GetDbRef reach the
        // generator.
        var generator = new SpecificationExportToSmGenerator<TSpecificationFloorType, TFloorType>(net, 
                                                                            _smPropertiesMapping,
                                                                            specBuilder, 
                                                                            specificationFilter,
                                                                            SmSpecDocSchema,
                                                                            this);
        // The file is written only after the user has picked a path.
        generator.GenerateModel(file);
    }

    /// <summary>
    /// Schema name passed to the generator. It matches the name SpecificationUpdateCmd gives its
    /// extra data collector, and subclasses may override it.
    /// </summary>
    protected virtual string SmSpecDocSchema => "SpecificationPattern";
	/// <summary>
	/// Инициализировать построитель спецификации.
	/// </summary>
	/// <param name="net">Сеть.</param>
	/// <returns>Построитель спецификации.</returns>
	private CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> InitSpecificationBuilder(IAcadNet net)
	{
		// A new builder is created on every call, so no building model carries over between runs.
		var specBuilder = CreateBuilder();
		specBuilder.InitBuildingModel(net);
		return specBuilder;
	}

    /// <summary>
    /// Order matters here: the subclass fills the net first and objects are attached to contours
    /// afterwards, so attachment sees everything the subclass added.
    /// </summary>
    private IAcadNet GetNet()
    {
        var net = _netFactory.NewNet();

        CustomInitNet(net);
        net.ModelAreaData.AttachObjectsToContours();

        return net;
    }

    /// <summary>
    /// Default extractor hook: it rejects null and returns the same object. Subclasses can override
    /// it to return a different object for the generator.
    /// </summary>
    public virtual IDbSpecificationObject GetDbRef(IDbSpecificationObject specObject)
    {
        Guard.ThrowIf.Argument.IsNull(specObject);
        return specObject;
    }

    #endregion
}
