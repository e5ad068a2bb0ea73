using Cad.Impl.DataContainers;
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Utils;

// ReSharper disable once CheckNamespace
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    ///     Реализация интерфейса поставщика полей динамических данных онлайн
    /// </summary>
    [Component]
    public sealed class DsFieldsResolver : IDsFieldsResolver
    {
        /// <summary>
        ///     Менеджер полей динамических данных зарегистрироанных в справочнике
        /// </summary>
        [NotNull,ItemNotNull]
        private readonly IMngDataFieldRegisterService _dsRegisterService;

        /// <summary>
        ///     Поставщик полей динамических хранящихся в таблице версий
        /// </summary>
        [NotNull,ItemNotNull]
        private readonly IDataFieldVersionService _dsVersionService;
    
        /// <summary>
        ///     Поставщик полей динамических данных из справочника enablers
        /// </summary>
        [NotNull,ItemNotNull]
        private readonly IEnablerNameVersionService _dsEnablersService;

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="dsRegisterService">Менеджер полей динамических данных зарегистрироанных в справочнике</param>
        /// <param name="dsVersionService">Поставщик полей динамических хранящихся в таблице версий</param>
        /// <param name="dsEnablersService">Поставщик полей динамических данных из справочника enablers</param>
        public DsFieldsResolver([NotNull]IMngDataFieldRegisterService dsRegisterService, [NotNull]IDataFieldVersionService dsVersionService,
            [NotNull]IEnablerNameVersionService dsEnablersService)
        {
            ThrowIf.Argument.IsNull(dsRegisterService, nameof(dsRegisterService));
            ThrowIf.Argument.IsNull(dsVersionService, nameof(dsVersionService));
            ThrowIf.Argument.IsNull(dsEnablersService, nameof(dsEnablersService));
            _dsRegisterService = dsRegisterService;
            _dsVersionService = dsVersionService;
            _dsEnablersService = dsEnablersService;
        }

        /// <inheritdoc />
        
        public DsFields? GetDsFields([NotNull] string dataName, int versionId)
        {
            // The registry entry is consulted first; a negative versionId means "any version", so
            // the registry answer is final whether or not it was found.
            var dsFields = _dsRegisterService.GetDsFields(dataName);
            if (dsFields == null && versionId < 0)
                return null;
            if (dsFields != null && versionId < 0)
                return dsFields;
            // A registry entry only wins for a specific version when its VersionId matches
            // exactly; otherwise the version table and then the add-on files are tried in that
            // order.
            if (dsFields != null && dsFields.VersionId == versionId)
                return dsFields;
            dsFields = _dsVersionService.GetDsFields(dataName, versionId);
            if (dsFields != null)
                return dsFields;
            // Null here means no source knows this name and version.
            return _dsEnablersService.GetDsFields(dataName, versionId);
        }
    }
}
