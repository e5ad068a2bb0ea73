/*
 * Keeps illumination palettes as a tree under one root item and persists that tree to an XML file
 * in the local user settings directory. Add inserts a palette only when no stored palette matches
 * it under EqualsSettings. Save writes the current root, and Load replaces the root with the file
 * contents. Errors in Save and Load are logged instead of thrown.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.Core;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using IlluminationRootItem = Prisarix.ObjectLib.ESN.LumRoomData.Illumination.IlluminationRootItem;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Сервис работы с палитрой света
    /// </summary>
    [Component]
    public sealed class LegendColorService : ILegendColorService
    {
        private readonly IDirectories _directories;
        /// <summary>
        /// Starts as an empty root so Root and Save work before any Load.
        /// </summary>
        private IlluminationRootItemBase _root = new();
        private const string FileName = "IlluminationSettings.xml";


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="directories"></param>
        public LegendColorService(IDirectories directories)
        {
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
            _directories = directories;
        }


        /// <summary>
        /// Корень дерева
        /// </summary>
        public IlluminationRootItemBase Root => _root ??= new IlluminationRootItemBase();

        /// <summary>
        /// Add new item
        /// </summary>
        /// <param name="selectedIlluminationRootItem"></param>
        public void Add(IlluminationRootItem selectedIlluminationRootItem)
        {
            // Duplicates are judged by name and ordered levels, not by reference, so an equal copy
            // is ignored. Otherwise the given instance itself is added.
            if (!Root.Settings.Any(s => EqualsSettings(s, selectedIlluminationRootItem)))
            {
                Root.Children.Add(selectedIlluminationRootItem);
            }
        }

        /// <summary>
        /// Equals to <see cref="IlluminationRootItem"/> items
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        public bool EqualsSettings(IlluminationRootItem first, IlluminationRootItem second)
        {
            if (first.Text != second.Text || first.Children.Count != second.Children.Count)
            {
                return false;
            }

            // Levels are compared by position, so the same levels in another order are unequal:
            // 300 and 500 lux against 500 and 300 lux fails at index 0. Illumination matches
            // within an epsilon, colours must be equal, and a child that is not an
            // IlluminationItem throws on the cast.
            for (var i = 0; i < first.Children.Count; i++)
            {
                var firstItem = (IlluminationItem)first.Children[i];
                var secondItem = (IlluminationItem)second.Children[i];
                if (firstItem.Illumination.EqualsWithEpsilon(secondItem.Illumination) == false
                    || firstItem.IlluminationColor.Equals(secondItem.IlluminationColor) == false)
                {
                    return false;
                }
            }

            return true;
        }


        private string GetFileName() => PathCombiner.Combine(_directories.LocalUserSettings, FileName);


        /// <summary>
        /// Сохранение
        /// </summary>
        public void Save()
        {
            try
            {
                // Ensures the serializer always receives a root item.
                _root ??= new IlluminationRootItemBase();
                ItemSerializer.Serializer.Save(GetFileName(), _root);
            }
            catch (Exception ex)
            {
                // The caller gets no sign that the file was not written.
                ExceptionLogger.Log(ex);
            }
        }

        /// <summary>
        /// Загрузка
        /// </summary>
        public void Load()
        {
            try
            {
                // Anything that is not an IlluminationRootItemBase, including a null result,
                // yields an empty root. Palettes that were never saved are replaced either way.
                _root = ItemSerializer.Serializer.Load(GetFileName()) as IlluminationRootItemBase ?? new IlluminationRootItemBase();
            }
            catch (Exception ex)
            {
                // A failed load resets the palettes to an empty root instead of keeping the
                // previous ones.
                _root = new IlluminationRootItemBase();
                ExceptionLogger.Log(ex);
            }
        }
    }
}
