/*
 * Lets the user pick a folder and builds one schema model per control device. For each model whose
 * controller database name contains "сириус", it writes an XML .schema file and a JSON file
 * converted by SchemaFactory. Models for other controllers are skipped without notice. The dialog,
 * builder, serializers and message box are supplied through the constructor.
 */
using Prisarix.Extensions;
using Prisarix.OPS.FireSchema.BolidJsonSchema;
using Prisarix.OPS.FireSchema.Model;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.OPS.FireSchema.Generator;

[Component]
public sealed class OpsFireSchemaToXmlExporter:IOpsFireSchemaToXmlExporter
{
    private readonly IFolderBrowserDialog _folderBrowserDialog;
    private readonly IOpsFireSchemaModelToXmlFileSerializer _fireSchemaModelToXmlFileSerializer;
    private readonly IOpsFireSchemaModelToJsonFileSerializer _fireSchemaModelToJsonFileSerializer;
    private readonly IOpsFireSchemaModelBuilder _fireSchemaModelBuilder;
    private readonly IMessageBox _messageBox;
   
    public OpsFireSchemaToXmlExporter(IFolderBrowserDialog folderBrowserDialog,
                                      IOpsFireSchemaModelToXmlFileSerializer fireSchemaModelToXmlFileSerializer,
                                      IOpsFireSchemaModelToJsonFileSerializer fireSchemaModelToJsonFileSerializer,IOpsFireSchemaModelBuilder fireSchemaModelBuilder, IMessageBox messageBox)
    {
        Guard.ThrowIf.Argument.IsNull(fireSchemaModelToJsonFileSerializer,nameof(fireSchemaModelToJsonFileSerializer));
        Guard.ThrowIf.Argument.IsNull(folderBrowserDialog, nameof(folderBrowserDialog));
        Guard.ThrowIf.Argument.IsNull(messageBox,nameof(messageBox));
        Guard.ThrowIf.Argument.IsNull(fireSchemaModelBuilder, nameof(fireSchemaModelBuilder));
        Guard.ThrowIf.Argument.IsNull(fireSchemaModelToXmlFileSerializer, nameof(fireSchemaModelToXmlFileSerializer));
        
        _folderBrowserDialog = folderBrowserDialog;
        _fireSchemaModelToXmlFileSerializer = fireSchemaModelToXmlFileSerializer;
        _fireSchemaModelToJsonFileSerializer = fireSchemaModelToJsonFileSerializer;
        _fireSchemaModelBuilder = fireSchemaModelBuilder;
        _messageBox = messageBox;
    }

    /// <summary>
    /// outDirectory is only handed to the dialog. Files go to the directory the dialog returns.
    /// </summary>
    public void Export(string outDirectory)
    {
        //Открываем диалог выбора папки
        if(!_folderBrowserDialog.ShowDialog(outDirectory,out var currentDirectory))
        {
            // A false result from the dialog ends the export without any message.
            return;
        }
        //Если отменили операцию останавливаем выполнение
        if(string.IsNullOrEmpty(currentDirectory))
        {
            // A successful dialog that returns an empty path also stops here, so nothing is built.
            return;
        }
        
        // BuildModel loads and routes the whole net on every call, so it runs only after a folder
        // has been chosen.
        var fireSchemasList = _fireSchemaModelBuilder.BuildModel();

        if (fireSchemasList.IsEmpty())
        {
            // This message appears only when no control device produced a model. A non-empty list
            // in which no controller matches the name filter writes nothing and shows nothing.
            _messageBox.Show("Нет данных для экспорта", "Экспорт в файл", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }
        
        foreach (var fireSchemaModel in fireSchemasList)
        {
            // ToLower makes the match ignore case, so a DbName such as "Сириус-М" matches.
            if (fireSchemaModel.Controller.DbName.ToLower().Contains("сириус"))
            {
                //сохраняем в файл схему, полученную из выбранных для обработки контроллеров
                var schemaExportFileName = currentDirectory.Combine($"{fireSchemaModel.Name}.schema");    
                // The XML file is written before the JSON conversion. If the conversion throws,
                // this model's .schema file already exists.
                _fireSchemaModelToXmlFileSerializer.SerializeModelToFile(schemaExportFileName,fireSchemaModel);

                var jsonSchemaFactory = new SchemaFactory();
                var jsonBolidSchema = jsonSchemaFactory.CreateSchema(fireSchemaModel);

                // Both files share the model Name, which the builder sets from the device Label.
                // Two models with the same name overwrite each other's files.
                var jsonSchemaExportFileName = currentDirectory.Combine($"{fireSchemaModel.Name}.json");
                _fireSchemaModelToJsonFileSerializer.SerializeModelToFile(jsonSchemaExportFileName, jsonBolidSchema);
            }
        }
    }
}
