using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.DbConverters
{
    /// <summary>
    /// Конвертер БД из r3.5 в r4.0 для <see cref="ScsCommutatorPanelR35"/>.
    /// </summary>
    [Component]
    public sealed class DbScsCommutatorPanelR35Converter : IDbScsCommutatorPanelR35Converter
    {
        /// <summary>
        /// Сервис для управления банками обьектов
        /// </summary>
        private readonly IWoBankCollection _bankCollectionService;

        /// <summary>
        /// Универсальный интерфейс, предоставляющий разные функции для работы с чертежом
        /// </summary>
        private readonly IAcadNetFactory _netFactory;


        /// <summary>
        /// Определяет новый экземпляр класса DbScsCommutatorPanelR35Converter с указанными реализациями <see cref="IAcadNetFactory"/> и  <see cref="IWoBankCollection"/>.
        /// </summary>
        /// <param name="bankCollectionService">Сервис для управления банками обьектов, <see cref="IWoBankCollection"/>.</param>
        /// <param name="netFactory">Универсального фабрики.</param>
        public DbScsCommutatorPanelR35Converter(IWoBankCollection bankCollectionService, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));

            _bankCollectionService = bankCollectionService;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Конвертировать БД из r3.5 в r4.0 для <see cref="ScsCommutatorPanelR35"/>
        /// </summary>
        public void Convert()
        {
            // The id map is cleared in the finally block, so a failed conversion cannot leave
            // stale panel-to-controller pairs for a later run.
            try
            {
                ConvertCommutatorPanels();
            }
            finally
            {
                DbScsCommutatorPanelIdMap.PanelToControllerDbIdMap.Clear();
            }
        }

        /// <summary>
        /// Конвертировать ScsCommutatorPanel.
        /// </summary>
        private void ConvertCommutatorPanels()
        {
            // One net is used for every object opened here, so the single save at the end writes
            // all panels changed in the loop.
            var net = _netFactory.NewNet();

            // Загружаем все банки коммуник. объектов.
            _bankCollectionService.LoadBank();

            // Получаем банку ScsShellDistr. В ней "сидят" ScsCommutatorPanel.
            _bankCollectionService.GetBankColl(out var panelsToUpdate, ScsShellDistrR4.ShellDistrR4ClassId);
            // Stops the conversion if the bank lookup returned no id collection, rather than
            // failing later inside the loop.
            Guard.ThrowIf.Variable.IsNull(panelsToUpdate, "globalIds");

            // Для кадого Id открываем как AcadObject.
            foreach (var globalId in panelsToUpdate)
            {
                // Если открывается как ScsShellDistr.
                if (net.OpenObject(globalId) is ScsShellDistr acadShellDistrO)
                {
                    // Берем ScsPanels и проверяем, что это ScsCommutatorPanel.
                    foreach (var panel in acadShellDistrO.PanelList)
                    {
                        // Only commutator panels are remapped; other panel types in the shell keep
                        // their DbId.
                        if (panel is ScsCommutatorPanel commutatorPanel)
                        {
                            SetDbId(commutatorPanel);
                        }
                    }
                }
            }

            // Сохраняем модифицированные объекты.
            net.ModelObjects.SaveMeModifiedObjects();
        }

        /// <summary>
        /// Определить поле DbId в <see cref="ScsCommutatorPanel"/> из <see cref="DbScsCommutatorPanelIdMap.PanelToControllerDbIdMap"/>.
        /// </summary>
        /// <param name="commutatorPanel"><see cref="ScsCommutatorPanel"/> которой назначаем DbId.</param>
        private void SetDbId(IScsPanel commutatorPanel)
        {
            var panelDbId = commutatorPanel.DbId;

            // Возможно в ScsCommutatorPanel уже был насильно назначен DbId контроллера.
            // Т.е. в этом случае работаем так как в этом случае его не трогаем.
            if (!DbScsCommutatorPanelIdMap.PanelToControllerDbIdMap.TryGetValue(panelDbId, out var controllerDbId))
            {
                // A DbId that is missing from the map is kept as it is. This also covers panels
                // that already hold a controller DbId.
                return;
            }

            commutatorPanel.DbId = controllerDbId;
            // Marks the panel as modified so that SaveMeModifiedObjects at the end persists the
            // new DbId.
            commutatorPanel.Modify();
        }
    }
}
