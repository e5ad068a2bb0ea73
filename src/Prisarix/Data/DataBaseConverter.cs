/*
 * Moves values from legacy database columns into the fields that replace them, then drops the old
 * columns. ConvertOldValues asks each old-field converter of the data model whether a source needs
 * work. It narrows that converter's field map to the source's assembly, loads the tables and runs
 * the converter under a synchronous progress display. ConvertImages, ConvertPrimitiveTableField
 * and ConvertEnumField take the same arguments that RunConverter receives, and they share one
 * pattern. Each counts objects to size progress steps, converts every object of each affected
 * table and removes the old SQL column, all inside BeginUpdateTypedSources and
 * EndUpdateTypedSources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Platform.UI.ProgressBar;

namespace Prisarix.Data;

public static class DataBaseConverter
{
    /// <summary>
    /// Runs once per data source. A converter that reports no need is skipped before any table is
    /// loaded or any progress window is shown.
    /// </summary>
    internal static void ConvertOldValues(DataSource dataSource)
    {
        foreach (var converter in ((AddIn.DataModel as DataModel.DataModel)!).GetOldFieldConverters())
        {
            var needConvert = converter.Value.NeedConvert(dataSource);
            var fields = converter.Value.Attributes;
            if (!needConvert)
            {
                continue;
            }
            // Keeps only the fields whose data type belongs to this source's data assembly, so a
            // converter that holds fields for several assemblies touches only this source's
            // tables.
            var currentConverters = fields.Where(pair => pair.Key.DataType.DataAssembly == dataSource.DataAssembly).ToDictionary(pair => pair.Key, pair => pair.Value);
            // Tables are loaded first because the conversion methods below index DataTypedSources
            // and enumerate each table's DataObjects.
            dataSource.LoadTables();
            var progress = ProgressShowerCreator.CreateSynchronousInstance(new ProgressBarOptions
                                                                                   {
                                                                                       HeaderText = DataBaseLocalizationDictionary.КонвертированиеБД.GetLocalizedString()
                                                                                   });
            // The work runs as a callback that shows the source path as progress text and then
            // hands the filtered map and the progress state to the converter.
            progress.Start(state =>
                           {
                               state.ProgressText = dataSource.Path;
                               converter.Value.RunConverter(dataSource, currentConverters,state);
                           });
        }
    }

    /// <summary>
    /// Replaces an old text column that names an image with a parent link to a row of the related
    /// image table. Keys that are not parent fields, or whose related table is not found, are left
    /// as they are.
    /// </summary>
    internal static void ConvertImages(IDataSource dataSource,
                                       Dictionary<IDataField,
                                           DataOldFieldNameAttributeBase> converters, IProgressState progressState)
    {
        try
        {
            // Paired with EndUpdateTypedSources in the finally block, so batch updating ends even
            // when a conversion step throws.
            dataSource.BeginUpdateTypedSources();

            int count = 0;

            foreach (var imageConverter in converters)
            {
                var typedSource = dataSource.DataTypedSources[imageConverter.Key.DataType] as DataTypedSource;
                if (typedSource != null)
                {
                    count += typedSource.DataObjects.Count;
                }
            }

            progressState.ProgressHeaderText = DataBaseLocalizationDictionary.КонвертированиеБД_ПереносИзображений.GetLocalizedString();
            // Each object moves the bar by an equal share. With 400 objects the step is 0.25, so
            // ProgressValue reaches 100 after the last object. The int cast truncates, so the bar
            // visibly moves once every four objects.
            double percentStepKof = 100d/count;
            double percent = 0;
            foreach (var imageConverter in converters)
            {
                var typedSource = dataSource.DataTypedSources[imageConverter.Key.DataType] as DataTypedSource;
                if (typedSource != null)
                {
                    var parentField = imageConverter.Key as IDataFieldParent;
                    if (parentField != null)
                    {
                        var parentTable = dataSource.DataTypedSources[parentField.RelationType];
                        if (parentTable != null)
                        {
                            IDataFieldPrimitive? imageField = null;
                            // The loop does not stop at a match, so when the image table has
                            // several ImageSource fields, the last one is used.
                            foreach (IDataFieldPrimitive dataFieldPrimitive in parentTable.DataType.DataFieldsPrimitive)
                            {
                                if (dataFieldPrimitive.GetPropertyType() == typeof(ImageSource))
                                {
                                    imageField = dataFieldPrimitive;
                                }
                            }
                            if (imageField != null && typedSource.DataObjects.Count > 0)
                            {
                                foreach (DataObject dataObject in typedSource.DataObjects)
                                {
                                    ProcessDataObject(dataSource, imageConverter, typedSource,
                                                      parentField, parentTable, imageField, dataObject);
                                    percent = percent + percentStepKof;
                                    
                                    progressState.ProgressValue = (int)percent;
                                }
                            }
                            // The old column is dropped once the related table was found, even
                            // when that table had no image field or this table had no objects.
                            typedSource.RemoveSqlColumn(imageConverter.Value.OldName);
                        }
                    }
                }
            }
            progressState.ProgressHeaderText = DataBaseLocalizationDictionary.КонвертированиеБД.GetLocalizedString();
        }
        finally
        {
            dataSource.EndUpdateTypedSources();
        }
    }

    /// <summary>
    /// Converts one object. It reads the old column as a string, turns it into an image name,
    /// reuses or creates the image row with that name and links the object to that row as its
    /// parent. Objects with a null or non-string old value, a blank image name, or a source that is
    /// not a DataSource are left unchanged.
    /// </summary>
    private static void ProcessDataObject(IDataSource dataSource, KeyValuePair<IDataField, DataOldFieldNameAttributeBase> imageConverter,
                                          DataTypedSource typedSource, IDataFieldParent parentField,
                                          IDataTypedSource imageTable, IDataFieldPrimitive imageField,
                                          DataObject dataObject)
    {
        string? val = dataObject.GetSqlValue(imageConverter.Value.OldName) as string;
        if (val == null)
        {
            return;
        }
        var dataSource2 = dataSource as DataSource;
        if (dataSource2 != null)
        {
            string? imageName = dataSource2.GetImgName(val);
            if (string.IsNullOrWhiteSpace(imageName))
            {
                return;
            }
            // Image rows are matched by Text, so several objects that name the same image share
            // one row instead of each creating a duplicate.
            IDataObject? imageObj = GetImageObj(imageTable, imageName);
            if (imageObj == null)
            {
                // A row is added only when the image itself loads. Otherwise imageObj stays null
                // and the object gets no link.
                ImageSource? img = GetImg(val, dataSource2);
                if (img != null)
                {
                    imageObj = imageTable.AddNewDataObject();
                    imageField.SetValue(imageObj, img);
                    imageObj.Text = imageName;
                    var catProvider = imageObj.Object as ICategoryProvider;
                    if (catProvider != null)
                    {
                        // Builds a category path from the table's category, the table text and the
                        // object's category. For example, Parts, Bolts and M8 give Parts\Bolts\M8,
                        // and any blank part is left out together with its separator.
                        catProvider.Category = string.Empty;
                        if (!string.IsNullOrWhiteSpace(typedSource.Category))
                        {
                            catProvider.Category += typedSource.Category + "\\";
                        }
                        catProvider.Category += typedSource.Text;
                        if (!string.IsNullOrWhiteSpace(dataObject.Category))
                        {
                            catProvider.Category += "\\" + dataObject.Category;
                        }
                    }
                    imageObj.SaveObject(imageObj.Object);
                }
            }
            if (imageObj != null)
            {
                (imageObj as DataObject)?.ResetObject();
                parentField.SetParentData(dataObject, imageObj);
            }
        }
    }

    private static ImageSource? GetImg(string val, DataSource dataSource)
    {
        return dataSource.GetImg(val);
    }

    /// <summary>
    /// Returns the first image row whose Text equals the name with an ordinal, case-sensitive
    /// comparison, or null if no row matches.
    /// </summary>
    private static IDataObject? GetImageObj(IDataTypedSource imageTable, string imageName)
    {
        return imageTable.DataObjects.FirstOrDefault(o => o.Text == imageName);
    }

    /// <summary>
    /// Replaces an old integer key column with the value that key points to in another table. The
    /// attribute names that table and its column, and the key selects the row.
    /// </summary>
    public static void ConvertPrimitiveTableField(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState)
    {
        try
        {
            dataSource.BeginUpdateTypedSources();
            int count = 0;

            foreach (var imageConverter in converters)
            {
                var typedSource = dataSource.DataTypedSources[imageConverter.Key.DataType] as DataTypedSource;
                if (typedSource != null)
                {
                    count += typedSource.DataObjects.Count;
                }
            }
            progressState.ProgressHeaderText=DataBaseLocalizationDictionary.КонвертированиеБД.GetLocalizedString();
            double percentStepKof = 100d/count;
            double percent = 0;
            foreach (var convertInfo in converters)
            {
                var typedSource = dataSource.DataTypedSources[convertInfo.Key.DataType] as DataTypedSource;
                if (typedSource != null)
                {
                    var tableField = convertInfo.Key;
                    var attr = convertInfo.Value as DataOldPrimitiveTableFieldNameAttribute;
                    if (attr != null)
                    {
                        foreach (DataObject dataObject in typedSource.DataObjects)
                        {
                            // The old value must be a boxed int or null, because unboxing any
                            // other type to int? throws InvalidCastException. Null keys are
                            // skipped without moving the progress bar.
                            var val = (int?)dataObject.GetSqlValue(attr.OldName);
                            if (val != null)
                            {
                                var dataSource2 = dataSource as DataSource;
                                if (dataSource2 != null)
                                {
                                    // When the source is not a DataSource, the field is left
                                    // unset, but progress still moves.
                                    object? primitiveVal = dataSource2.GetSqlValue(attr.PrimitiveTableField,
                                                                                   attr.TableName, val.Value);
                                    tableField.SetValue(dataObject, primitiveVal);
                                }
                                percent = percent + percentStepKof;
                    
                                progressState.ProgressValue = (int)percent;
                            }
                        }
                        typedSource.RemoveSqlColumn(convertInfo.Value.OldName);
                    }
                }
            }
        }
        finally
        {
            dataSource.EndUpdateTypedSources();
        }
    }

    /// <summary>
    /// Maps stored values to new field values through a converter type whose Values array
    /// alternates old and new entries, for example old 0, new A, old 1, new B.
    /// </summary>
    public static void ConvertEnumField(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters,IProgressState progressState)
    {
        try
        {
            dataSource.BeginUpdateTypedSources();
            int count = 0;

            foreach (var imageConverter in converters)
            {
                var typedSource = dataSource.DataTypedSources[imageConverter.Key.DataType] as DataTypedSource;
                if (typedSource != null)
                {
                    count += typedSource.DataObjects.Count;
                }
            }
            progressState.ProgressHeaderText=DataBaseLocalizationDictionary.КонвертированиеБД.GetLocalizedString();
            double percentStepKof = 100d/count;
            double percent = 0;
            foreach (var convertInfo in converters)
            {
                var typedSource = dataSource.DataTypedSources[convertInfo.Key.DataType] as DataTypedSource;
                if (typedSource != null)
                {
                    var tableField = convertInfo.Key;
                    var attr = convertInfo.Value as DataOldEnumFieldNameAttribute;
                    if (attr != null)
                    {
                        // The converter type needs a public parameterless constructor and must
                        // implement IDataOldFieldEnumConverter, or the cast below throws.
                        object oldConverter = Activator.CreateInstance(attr.Converter);
                        object[] enums = ((IDataOldFieldEnumConverter)oldConverter).Values;
                        // Values must come in old/new pairs. An odd length stops the conversion
                        // before any object changes, and the finally block still ends the update.
                        if (enums.Length % 2 != 0)
                        {
                            throw new ArgumentException($"{enums} property must be even");
                        }
                        foreach (DataObject dataObject in typedSource.DataObjects)
                        {
                            var val = dataObject.GetSqlValue(attr.OldName);
                            if (val != null)
                            {
                                bool isConverted = false;
                                object? objVal = null;
                                for (int i = 0; i < enums.Length; i += 2)
                                {
                                    // An enum entry is compared by its integer value, which
                                    // requires the stored value to be a boxed int; other entries
                                    // use Equals. The first matching pair wins, so an enum entry
                                    // whose value is 2 matches a stored 2.
                                    if ((enums[i].GetType().IsEnum &&
                                         (int)enums[i] == (int)val) || enums[i].Equals(val))
                                    {
                                        objVal = enums[i + 1];
                                        isConverted = true;
                                        break;
                                    }
                                }
                                // A value with no matching pair leaves the field as it was.
                                // Progress still moves and the old column is still removed.
                                if (isConverted)
                                {
                                    tableField.SetValue(dataObject, objVal);

                                }
                                percent = percent + percentStepKof;
                    
                                progressState.ProgressValue=(int)percent;
                            }
                        }
                        typedSource.RemoveSqlColumn(convertInfo.Value.OldName);
                    }
                }
            }
        }
        finally
        {
            dataSource.EndUpdateTypedSources();
        }
    }
}
