/*
 * Exports the structure of the loaded database model as an item tree that the user previews and
 * can save as XML. Export walks every data type of the assembly chosen by the database loader. It
 * builds one table node per type, one field node per primitive, parent or file-reference field,
 * and one node per member of enum fields, all under a root that records application name, version
 * and release. The tree is shown in a preview dialog. Only a true result leads to ExportToXml,
 * which asks for a file and serializes the root there.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Guard;
using JetBrains.Annotations;
using Prisarix.Data.DataBaseMager;
using Prisarix.Data.DataModel;
using Prisarix.Data.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform.BugsAndFeedback;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using static Prisarix.Studio.Reflection.ItemSerializer;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.ExportModel;

[Component]
public sealed class ExportDbModelService : CwComponent, IExportDbModelService
{
    #region Поля

    private readonly IGlbDbLoader _glbDbLoader;
    private readonly IUserJiraInfoService _userJiraInfoService;
    private readonly IDialogStack _dialogStack;

    #endregion

    #region Конструторы

    public ExportDbModelService(IGlbDbLoader glbDbLoader, IUserJiraInfoService userJiraInfoService, IDialogStack dialogStack)
    {
        // All three dependencies are required, and a null one throws before any field is set.
        ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        ThrowIf.Argument.IsNull(glbDbLoader, nameof(glbDbLoader));
        ThrowIf.Argument.IsNull(userJiraInfoService, nameof(userJiraInfoService));

        _dialogStack = dialogStack;
        _glbDbLoader = glbDbLoader;
        _userJiraInfoService = userJiraInfoService;
    }

    #endregion

    #region Методы

    public void Export()
    {
        // Преобразуем модель в обрезаную модель для выгружки

        var rootItem = new ExportDBEntity
        {
            ApplicationName = ApplicationInformation.ApplicationName,
            AppVersion = ApplicationInformation.ProductVersion,
            Release = _userJiraInfoService.Release,
            Text = nameof(DataBaseLocalizationDictionary.DataBase),
            IsCategorized = true
        };

        // Only the data types of the assembly selected by the loader are exported.
        foreach (IDataType type in AddIn.DataModel.DataAssemblies[_glbDbLoader.DbAssembly].DataTypes)
        {
            var exportTableEntity = new ExportTableEntity
            {
                Text = $"Name = <{type.Name}>; Text = <{type.Text}>",
                RealText = type.Text,
                Category = type.Category,
                Description = type.Description,
                IsCategorized = true
            };

            // Union merges the three field kinds into one sequence and drops entries equal by
            // default equality, so a field listed twice is exported once.
            foreach (var dataField in type.DataFieldsPrimitive.OfType<IDataField>().Union(type.DataFieldsParent).Union(type.DataFieldsFileReference))
            {
                var exportFieldEntity = new ExportFieldEntity { Name = dataField.Name, Category = dataField.Category, Description = dataField.Description, RealText = dataField.Text };
                // Reference fields record the referenced type's display text and name, and use
                // that name as FType.
                if (dataField is DataFieldParent dataFieldParent)
                {
                    exportFieldEntity.IsReference = true;
                    exportFieldEntity.TableText = dataFieldParent.ReferenceType.Text;
                    exportFieldEntity.TableName = dataFieldParent.ReferenceType.Name;
                    exportFieldEntity.Text = $"Name = <{dataFieldParent.Name}>; Text = <{dataFieldParent.Text}>; FType = <Reference>";
                    exportFieldEntity.FType = dataFieldParent.ReferenceType.Name;
                }

                // Primitive fields use the CLR property type as FType. A field that is neither
                // parent nor primitive keeps only the values set above, with no Text or FType.
                if (dataField is DataFieldPrimitive dataFieldPrimitive)
                {
                    exportFieldEntity.FType = dataFieldPrimitive.PropertyType.ToString();
                    exportFieldEntity.Text = $"Name = <{dataFieldPrimitive.Name}>; Text = <{dataFieldPrimitive.Text}>; FType = <{dataFieldPrimitive.TypeOfField}>";
                    if (dataFieldPrimitive.TypeOfField == PrimitiveType.Enum)
                    {
                        var type1 = dataFieldPrimitive.PropertyType;

                        var arrayValues = Enum.GetValues(type1);

                        exportFieldEntity.IsCategorized = true;
                        exportFieldEntity.IsEnum = true;

                        foreach (var value in arrayValues)
                        {
                            // The (int) cast unboxes the enum value, so it succeeds only for enums
                            // whose underlying type is int.
                            var exportEnumEntity = new ExportEnumEntity
                            {
                                Name = Enum.GetName(type1, value),
                                EnumId = (int)value
                            };

                            ThrowIf.Variable.IsNull(exportEnumEntity.Name, "Name");

                            // The display string is looked up for the member parsed back from its
                            // name.
                            var stringValue = EnumManager.GetStringValue(type1, Enum.Parse(type1, exportEnumEntity.Name!));

                            exportEnumEntity.Text = $" Id = <{exportEnumEntity.EnumId}>; Name = <{value}>; Text = <{stringValue}>";
                            exportEnumEntity.RealText = stringValue;
                            exportFieldEntity.Children.Add(exportEnumEntity);
                        }
                    }
                }

                exportTableEntity.Children.Add(exportFieldEntity);
            }

            rootItem.Children.Add(exportTableEntity);
        }

        var exportModelToXmlPreview = new ExportModelToXmlPreview();

        exportModelToXmlPreview.SetData(rootItem);
        // The dialog result is nullable. Only an explicit true continues, while false or null ends
        // the export without saving.
        if (exportModelToXmlPreview.ShowDialogOnOwner(_dialogStack) is { } result && result)
        {
            ExportToXml(rootItem);
        }
    }

    /// <summary>
    ///     Save Data Base Model to the selected file
    /// </summary>
    private void ExportToXml(ExportDBEntity rootItem)
    {
        // RestoreDirectory puts the working directory back to its previous value after the dialog
        // closes.
        var saveFileDialog = new SaveFileDialog
        {
            Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*",
            RestoreDirectory = true
        };

        // Nothing is written unless the user confirms with OK.
        if (saveFileDialog.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
        {
            ItemSerializer.Serializer.Save(saveFileDialog.FileName, rootItem);
        }
    }

    #endregion
}
