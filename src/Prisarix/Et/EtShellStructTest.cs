/*
 * Builds an electrical model and derives per-shell schemas and structure descriptions from it.
 * GetEtModelStruct must run first, because it builds and sorts the model and keeps it in _model.
 * Until then, the other two methods return empty collections. Both of those methods walk the same
 * filtered and sorted shell list, so their outputs come out in the same shell order.
 */
using Prisarix.Common.Nets;
using Prisarix.Electrica;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;
using Prisarix.Studio;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.Et
{
    /// <summary>
    /// Тестовый.
    /// </summary>
    public sealed class EtShellStructTest
    {
        #region Поля

        /// <summary>
        /// Set only by GetEtModelStruct, and each call replaces it with a freshly built model.
        /// </summary>
        private Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.EtModel? _model;

        private readonly IEtModelService _etModelService;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        public EtShellStructTest()
        {
            _etModelService = CwPlatform.Resolve<IEtModelService>();
        }

        #endregion

        #region Методы

        /// <summary>
        /// Получает структуру эл модели.
        /// </summary>
        /// <returns>.</returns>
        public Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy.EtModel GetEtModelStruct()
        {
            _model = _etModelService.BuildEtModel();
            _model.SortShells();
            return _model;
        }

        /// <summary>
        /// Получает схемы шкафов.
        /// </summary>
        /// <returns>.</returns>
        public ShellSchemaCollection GetShellSchemas()
        {
            var schemaColl = new ShellSchemaCollection();

            if (_model == null)
            {
                return schemaColl;
            }

            // A new generator is created for every shell, so no generator state carries over
            // between shells.
            foreach (IShell shell in Shells)
            {
                SchemaD1Generator generator = new SchemaD1Generator();

                SchemaModel schemaModel = generator.GenerateSchema(shell);

                schemaColl.Schemas.Add(schemaModel);
            }

            return schemaColl;
        }

        /// <summary>
        /// Получает структуру шкафов.
        /// </summary>
        /// <returns>.</returns>
        public ShellSchemaStructCollections GetShellStructs()
        {
            var schemaStructCollection = new ShellSchemaStructCollections();

            if (_model == null)
            {
                return schemaStructCollection;
            }

            foreach (IShell shell in Shells)
            {
                // The display name fills the localized template with the shell's label as argument
                // 0 and its database name as argument 1.
                var shellSchemaStruct = new ShellSchemaStruct
                {
                    ShellName = string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString<ElectricaAddInLocalizationDictionary>(ElectricaAddInLocalizationDictionary.Шкаф__0___1_), shell.Label, shell.ShellDbName),
                    BusStructure = shell.GetShellStructure()
                };

                schemaStructCollection.Structures.Add(shellSchemaStruct);
            }

            return schemaStructCollection;
        }

        #endregion

        #region Допполя

        /// <summary>
        /// Шкафы.
        /// </summary>
        private List<IShell> Shells
        {
            get
            {
                var shells = new List<IShell>();

                // The list is rebuilt on every access, so each method call scans the model's nodes
                // again.
                if (_model is null)
                {
                    return shells;
                }

                foreach (INode node in _model.AcadNet.Nodes)
                {
                    // Only top-level shells are kept. Shell nodes marked IsSubBoard and all
                    // non-shell nodes are skipped.
                    if (node is IShell shell && !shell.IsSubBoard)
                    {
                        shells.Add(shell);
                    }
                }

                // Sorting with ShellTextComparer makes the shell order follow that comparer rather
                // than the order of nodes in the net.
                CollectionUtills.InsertionSort(shells, new ShellTextComparer<IShell>());
                return shells;
            }
        }

        #endregion
    }
}
