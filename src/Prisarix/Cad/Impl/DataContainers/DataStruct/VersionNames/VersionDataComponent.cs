using Cad.Impl.DataContainers;
using Guard;
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using Prisarix.Studio.Utils;

// ReSharper disable once CheckNamespace
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Обобщенный интерфейс загрузки сущностей работающих с версиями динамических полей
    /// </summary>
    [Component]
    public sealed class VersionDataComponent : CwComponent
    {
        /// <summary>
        /// Предоставяет сведения о имени динамических данных с множеством версий
        /// </summary>
        private readonly IEnablerNameVersionService _enablerNameVersionService;

        /// <summary>
        /// Предоставяет сведения о имени динамических данных c несколькими вариантами
        /// </summary>
        private readonly IDataFieldVersionService _dataFieldVersionService;
        
        /// <summary>
        /// Сервис конвертации наименований типов динамических данных из старого в новое
        /// </summary>
        private readonly IOldVersionNameCnvrService _oldVersionConvertorService;

        /// <summary>
        /// Сервис предоставляющий доступ к глобальным переменным
        /// </summary>
        private readonly IGlobVarsService _globVars;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="enablerNameVersionService">Предоставяет сведения о имени динамических данных с множеством версий</param>
        /// <param name="dataFieldVersionService">Предоставяет сведения о имени динамических данных c несколькими вариантами</param>
        /// <param name="oldVersionConvertorService">Сервис конвертации наименований типов динамических данных из старого в новое</param>
        /// <param name="globVars">Сервис предоставляющий доступ к глобальным переменным</param>
        public VersionDataComponent(IEnablerNameVersionService enablerNameVersionService, 
            IDataFieldVersionService dataFieldVersionService, 
            IOldVersionNameCnvrService oldVersionConvertorService,
            IGlobVarsService globVars)
        {
            ThrowIf.Argument.IsNull(oldVersionConvertorService, nameof(oldVersionConvertorService));
            ThrowIf.Argument.IsNull(enablerNameVersionService, nameof(enablerNameVersionService));
            ThrowIf.Argument.IsNull(dataFieldVersionService, nameof(dataFieldVersionService));
            ThrowIf.Argument.IsNull(globVars, nameof(globVars));
            _enablerNameVersionService = enablerNameVersionService;
            _dataFieldVersionService = dataFieldVersionService;
            _oldVersionConvertorService = oldVersionConvertorService;
            _globVars = globVars;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            // The three sources load independently; any of them may be empty afterwards if its
            // path is missing or unreadable, and lookups then simply fall through.
            _enablerNameVersionService.LoadEnablers(_globVars.EnablersDataPath);
            _dataFieldVersionService.LoadVersionNamesXml(_globVars.VersionDoiXmlPath);
            // The user data path comes from casting the globals service to
            // IApplicationUserDataPath, so the service passed in must implement that interface or
            // this cast throws.
            _oldVersionConvertorService.LoadOldVersions(((IApplicationUserDataPath)_globVars).UserDataPath);
        }
    }
}
