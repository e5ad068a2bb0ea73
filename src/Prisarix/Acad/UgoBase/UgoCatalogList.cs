using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Controls.UI;


namespace Prisarix.Acad.UgoBase
{
    /// <summary>
    /// Список каталогов УГО.
    /// </summary>
    public sealed class UgoCatalogList
    {
        /// <summary>
        /// Инициализирует экземпляр класса <see cref="UgoCatalogList"/>.
        /// </summary>
        public UgoCatalogList()
        {
            // The three built-in catalogs start in this order. AddCatalog re-sorts the whole list,
            // so they keep this order only until the first other catalog is added.
            CatalogList.Add(CadToolwareLocalizationDictionary.УГО_Оборудование.GetLocalizedString());
            CatalogList.Add(ComplexPath);
            CatalogList.Add(CadToolwareLocalizationDictionary.УГО_Графика.GetLocalizedString());
        }

        public ArrayList CatalogList { get; } = new ArrayList();

        public string ComplexPath { get; } = CadToolwareLocalizationDictionary.УГО_Комплексы.GetLocalizedString();

        /// <summary>
        /// Загружает наборы УГО.
        /// </summary>
        /// <param name="ugoList">Список УГО.</param>
        public void LoadCatalog(WoUgoData[] ugoList)
        {
            // Only the array is checked. Every element must be non-null, and null or empty catalog
            // paths are skipped by AddCatalog.
            Guard.ThrowIf.Argument.IsNull(ugoList, "ugoList");

            foreach (var ugoData in ugoList)
                AddCatalog(ugoData.UgoCatalogPath);
        }

        /// <summary>
        /// Получает список названий папок из пути каталога.
        /// </summary>
        public List<string> GetFolderPath(string catalogPath)
        {
            // Splits on backslashes only and drops empty segments from leading, trailing or
            // doubled separators. For example, "\A\\B\" gives [A, B]. A null path throws at
            // IndexOf.
            var path = catalogPath;
            var folders = new List<string>();

            int ind;
            do
            {
                ind = path.IndexOf(@"\", StringComparison.Ordinal);
                string folder;
                if (ind >= 0)
                {
                    folder = path.Substring(0, ind);
                    path = path.Remove(0, ind + 1);
                }
                else
                    folder = path;

                if (folder != String.Empty)
                    folders.Add(folder);
            }
            while (ind >= 0);

            return folders;
        }

        /// <summary>
        /// Добавляет папку каталога УГО.
        /// </summary>
        /// <param name="catalogPath">Каталог УГО.</param>
        public void AddCatalog(string catalogPath)
        {
            if (String.IsNullOrEmpty(catalogPath))
                return;

            // Duplicates are found by exact, case-sensitive comparison, so each path appears at
            // most once.
            if (IsCatalog(catalogPath))
                return;

            CatalogList.Add(catalogPath);
            // ArrayList.Sort uses the default comparer, which orders strings by the current
            // culture.
            CatalogList.Sort();
        }

        /// <summary>
        /// Является ли путь к папке каталогом.
        /// </summary>
        public bool IsCatalog(string catalogPath)
        {
            // String == is an ordinal, case-sensitive comparison.
            return CatalogList.Cast<string>().Any(str => str == catalogPath);
        }

        /// <summary>
        /// Удаляет папку каталога УГО.
        /// </summary>
        /// <param name="catalogPath">Каталог УГО.</param>
        public void RemCatalog(string catalogPath)
        {
        }
    }
}
