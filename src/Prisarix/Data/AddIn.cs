/*
 * Serves as the plugin's entry point for the studio and holds static state shared across the
 * plugin. OnConnect stores the studio, registers converters for legacy field attributes in the
 * shared data model, and builds that model from the studio's reflector. OnStartUp then sets the
 * configuration directory, creates the database and refreshes empty objects, so it needs OnConnect
 * to have run first. A static registry keeps at most one active data source per reflection
 * assembly, and the GetActiveSource overloads look sources up by type, assembly or data assembly.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Data
{
    /// <summary>
    /// Точка входа плагина в Prisarix Studio
    /// </summary>
    [Component]
    public sealed class AddIn: IExtension
    {
        /// <summary>
        /// Created on the first read of TypeService and reused after that.
        /// </summary>
        private static TypeService? _typeSrv;
        /// <summary>
        /// Keyed by the assembly wrapped in each source's ReflectionDataAssembly, so
        /// SetActiveSource keeps one source per assembly.
        /// </summary>
        private static readonly Dictionary<System.Reflection.Assembly, IDataSource> _activeSources = new Dictionary<System.Reflection.Assembly, IDataSource>();

        ///<summary>TypeService</summary> 
        public static TypeService TypeService => _typeSrv ??= new TypeService();

		#region раздел переменных и свойств
        /// <summary>
        /// Код программного продукта
        /// </summary>
        public static int ProductCode { get; set; } = 0;
        public static List<string> FiltredTables { get; } = new List<string>();
        public static List<string> ReadOnlyTables { get; } = new List<string>();
        public static IExcelGenerator? ExcelGenerator { get; set; }

        /// <summary>
        /// Студия Prisarix Studio
        /// </summary>
        [UsedImplicitly]
        public static IStudio? Studio { get; private set; }
        #endregion

        /// <summary>
        /// Created once when the type is initialized, then shared by every instance and by
        /// OnConnect and OnStartUp.
        /// </summary>
        public static IDataModel DataModel { get; } = new DataModel.DataModel();

        /// <summary>
        /// Stays null until OnStartUp or a caller assigns it.
        /// </summary>
        public static IDataBase? DataBase { get; set; }

        /// <summary>
        /// Scans every active source's data types and returns the first match in dictionary order.
        /// A match in either direction counts: the given type may be a base of a data type, or the
        /// data type may accept the given type.
        /// </summary>
        public static IDataSource? GetActiveSource(Type? type)
        {
            if (type == null)
            {
                return null;
            }

            foreach (var pair in _activeSources)
            {
                foreach (var dataType in pair.Value.DataAssembly.DataTypes)
                {
                    if (type.IsAssignableFrom(dataType.Type) || dataType.IsTypeAssignableFrom(type))
                    {
                        return pair.Value;
                    }
                }
            }

            return null;
        }

        public static IDataSource? GetActiveSource(System.Reflection.Assembly? assembly)
        {
            if (_activeSources.TryGetValue(assembly, out var result))
            {
                return result;
            }

            return null;
        }

        public static IDataSource? GetActiveSource(IDataAssembly? dataAssembly)
        {
            // Only ReflectionDataAssembly instances carry the assembly used as the key, so any
            // other implementation, or null, returns null.
            if (dataAssembly is not ReflectionDataAssembly reflectionAsm)
            {
                return null;
            }

            if (_activeSources.TryGetValue(reflectionAsm.Object, out var result))
            {
                return result;
            }

            return null;
        }

        public static void SetActiveSource(IDataSource? source)
        {
            if (source == null)
            {
                return;
            }

            var assembly = (source.DataAssembly as ReflectionDataAssembly)!.Object;
            if (assembly == null)
            {
                return;
            }

            // A source that is already registered under any key is left alone, so it is never
            // stored twice.
            if (_activeSources.ContainsValue(source))
            {
                return;
            }

            // A different source for the same assembly replaces the old one.
            if (_activeSources.ContainsKey(assembly))
            {
                _activeSources[assembly] = source;
            }
            else
            {
                _activeSources.Add(assembly, source);
            }
        }

        public static bool IsActiveSource(IDataSource source)
        {
            return _activeSources.ContainsValue(source);
        }

        public static void ResetActiveSource(System.Reflection.Assembly? assembly)
        {
            // Removing an assembly that is not registered does nothing.
            if (_activeSources.ContainsKey(assembly))
            {
                _activeSources.Remove(assembly);
            }
        }

        #region IExtension Members

        public void OnConnect(IStudio studio)
        {
            Studio = studio;

            // Each legacy field attribute type is paired with a converter delegate in the shared
            // DataModel, and all four pairings are made before Build runs.
            DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldImageFieldNameAttribute), DataBaseConverter.ConvertImages);
            DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldPrimitiveTableFieldNameAttribute), DataBaseConverter.ConvertPrimitiveTableField);
            DataModel.AddOldFieldAttributeConverterDelegate(typeof(DataOldEnumFieldNameAttribute), DataBaseConverter.ConvertEnumField);
            DataModel.AddOldFieldAttributeConverterDelegate(typeof(Prisarix.Data.SerializationConverters.DataOldGraphicFieldAttribute), Prisarix.Data.SerializationConverters.DbGraphicSerializationConverter.Convert);

            var builder = new DataModelBuilder(Studio.Reflector, DataModel);
            builder.Build();
        }

        public void OnStartUp(IStudio studio)
        {
            // Relies on OnConnect having set Studio. The configuration directory is set before
            // CreateDataBase runs.
            Prisarix.Data.DataBase.ConfigPathDir = Studio!.Directories.LocalUserSettings;

            //Получения баз данных
            DataBase = DataModel.CreateDataBase();
            // Runs after DataBase has been assigned.
            DbEmptyObjectManager.RefreshEmptyObjects();
        }

        /// <summary>
        /// Nothing happens on add-in updates, shutdown or disconnect, so the static registry and
        /// model keep their contents.
        /// </summary>
        public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
        {
        }

        public void OnShutDown(IStudio studio)
        {
        }

        public void OnDisconnect(IStudio studio)
        {
        }
        #endregion
    }
}
