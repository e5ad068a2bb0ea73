/*
 * Starts the standalone database editor. It builds the data model from the given assemblies,
 * creates the global DataBase, opens the global database and then shows the database manager. The
 * steps run in a fixed order. Model builders and old-field converters are registered first, then
 * the assemblies are reflected between StartReflection and EndReflection, and only then is the
 * DataBase created from the filled model. The splash screen shown at start is hidden in a finally
 * block, and the manager is shown even if opening the global database throws.
 */
using Prisarix.Platform;
using Prisarix.Reflection;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Data.DataBaseMager;

namespace Prisarix.Data
{
    public class DataBaseEditor
    {
        public static void RunDbEditor(List<Assembly> assemblies, Assembly globalAssm)
        {
            CultureHelper.SetRuCulture();

            var glbDbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
            var dbManager = CwPlatform.ResolveNotNull<IDataBaseManager>();
            var directoryNamerator = CwPlatform.ResolveNotNull<IDirectories>();

            try
            {
                directoryNamerator.CreateLocalUserSettingsDirectory();

                SplashExtension.Show();

                IReflector reflector = new Reflector();

                DataModelBuilder dmBuilder = new(reflector, AddIn.DataModel);
                dmBuilder.Build();
                ReflectorBuilders.Build(reflector);

                // Each converter is tied to an attribute type for renamed old fields and is
                // registered on the model before the assemblies are reflected.
                AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldImageFieldNameAttribute), DataBaseConverter.ConvertImages);
                AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldPrimitiveTableFieldNameAttribute), DataBaseConverter.ConvertPrimitiveTableField);
                AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldEnumFieldNameAttribute), DataBaseConverter.ConvertEnumField);
                AddIn.DataModel.AddOldFieldAttributeConverterDelegate(typeof(SerializationConverters.DataOldGraphicFieldAttribute), SerializationConverters.DbGraphicSerializationConverter.Convert);

                reflector.StartReflection();
                foreach (Assembly assembly in assemblies)
                {
                    reflector.Reflect(assembly);
                }
                reflector.EndReflection();

                AddIn.DataBase = DataModelCreator.CreateDataBase(AddIn.DataModel);
                AddIn.DataBase.Text = "DataBase";

                // The loader gets both the DataBase and the global assembly here, before
                // OpenGlobalDataBase runs on it below.
                glbDbLoader.DataBase = AddIn.DataBase;
                glbDbLoader.DbAssembly = globalAssm;
            }
            finally
            {
                // без этой задержки программа вылетает
                System.Threading.Thread.Sleep(3000);
                SplashExtension.HideSplash();
            }

            try
            {
                glbDbLoader.OpenGlobalDataBase(false);
            }
            finally
            {
                dbManager.ShowDataBaseManager();
            }
        }
    }
}
