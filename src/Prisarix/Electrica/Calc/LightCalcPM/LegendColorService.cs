/*
 * Keeps the legend colour schemes for illuminance results and stores them in an XML file in the
 * local user settings directory. Load reads the root item from that file. If the file holds
 * another type or an exception occurs, it falls back to an empty root. It then adds the standard
 * scheme when the settings hold no schemes, removes duplicate items in each scheme and clears the
 * active scheme choice. ActiveScheme falls back to the first scheme whenever the stored choice is
 * unset or no longer among the root's settings. Save writes the root back and logs failures
 * instead of throwing.
 */
using System;
using System.Linq;
using Prisarix.ObjectLib.ESN.LumRoomData;
using static Prisarix.OS;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Electrica.Calc;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    /// <summary>
    /// Сервис для управления цветовой легендой
    /// </summary>
    [Component]
    public sealed class LegendColorService : ILegendColorService
    {
        private readonly IDirectories _directories;
        /// <summary>
        /// _root starts out non-null, and both Root and Save recreate it if it ever becomes null.
        /// </summary>
        private IlluminationRootItemBase? _root = new();

        private IlluminationRootItem? _activeScheme;

        /// <summary>
        /// Имя файла с сохранёнными настройками
        /// </summary>
        private const string FileName = "IlluminationSettings.xml";

        /// <summary>
        /// Инициализировать новый экземпляр
        /// </summary>
        /// <param name="directories">Доступ до каталогов</param>
        public LegendColorService(IDirectories directories)
        {
            Guard.ThrowIf.Argument.IsNull(directories);

            _directories = directories;
        }

        /// <summary>
        /// Контейнер подобластей (схем) расцветки легенды
        /// </summary>
        public IlluminationRootItemBase Root => _root ??= new IlluminationRootItemBase();

        /// <summary>
        /// Активная схема
        /// </summary>
        public IlluminationRootItem ActiveScheme
        {
            get
            {
                // When Root.Settings is empty, EnsureNotEmpty adds the standard scheme to
                // Root.Children before First is called.
                EnsureNotEmpty();
                // A stored scheme that is no longer in the root's settings, for example after a
                // reload, is replaced by the first scheme.
                if (_activeScheme is null || !Root.Settings.Contains(_activeScheme))
                {
                    _activeScheme = Root.Settings.First();
                }
                return _activeScheme;
            }
            set => _activeScheme = value;
        }

        private void EnsureNotEmpty()
        {
            if (!Root.Settings.Any())
            {
                Root.Children.Add(StandardIlluminationScheme.Create());
            }
        }

        /// <summary>
        /// Получить путь к файлу, где хранятся данные
        /// </summary>
        /// <returns>Путь к файлу с данными</returns>
        private string GetFileName()
        {
            return PathCombiner.Combine(_directories.LocalUserSettings, FileName);
        }

        /// <summary>
        /// Сохранить настройки
        /// </summary>
        public void Save()
        {
            try
            {
                _root ??= new IlluminationRootItemBase();
                // The whole root item, with all its schemes, is written to
                // IlluminationSettings.xml.
                ItemSerializer.Serializer.Save(GetFileName(), _root);
            }
            catch (Exception e)
            {
                // Save failures are logged and are not rethrown.
                ExceptionLogger.Log(e);
            }
        }

        /// <summary>
        /// Загрузить настройки
        /// </summary>
        public void Load()
        {
            try
            {
                var item = ItemSerializer.Serializer.Load(GetFileName());
                // A file that holds another item type results in a fresh empty root.
                _root = item as IlluminationRootItemBase ?? new IlluminationRootItemBase();
            }
            catch (Exception e)
            {
                _root = new IlluminationRootItemBase();
                ExceptionLogger.Log(e);
            }

            EnsureNotEmpty();
            
            // очищаем повторяющиеся элементы в схемах
            foreach (var scheme in Root.Settings)
            {
                // Duplicate items are removed from every scheme after each load.
                scheme.RemoveDuplicateItems();
            }

            // Clearing the choice makes the next read of ActiveScheme pick the first scheme of the
            // newly loaded root.
            _activeScheme = null;
        }
    }
}
