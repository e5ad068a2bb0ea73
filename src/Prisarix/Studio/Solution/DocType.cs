using System;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Solution.Views;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Тип документа: описание класса объекта документа с его атрибутом
    /// <see cref="DocumentAttribute"/> и связанными с ним типами представлений.
    /// </summary>
    internal class DocType : ItemType, IDocumentType
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="attribute">Атрибут класса документа.</param>
        /// <param name="type">Класс объекта документа.</param>
        public DocType(DocumentAttribute attribute, Type type)
            : base(attribute, type)
        {
            if (attribute == null)
            {
                return;
            }

            FileName = attribute.FileName;
            DefaultFolder = LocalizationManager.Localize(attribute.DefaultFolder);
            IsCanBeCreatedByUI = attribute.IsCanBeCreatedByUI;
            DefaultDocumentApplications = attribute.DefaultDocumentApplications;
            DefaultOrder = attribute.DefaultOrder;
        }

        /// <summary>
        /// Типы представлений документа; первый открывается по умолчанию.
        /// </summary>
        public ViewTypeList ViewTypes { get; } = new ViewTypeList();

        IViewTypes IDocumentType.ViewTypes => ViewTypes;

        /// <summary>
        /// Первый из типов представлений документа или null.
        /// </summary>
        public IViewType DefaultViewType => ViewTypes.Count > 0 ? ViewTypes[0] : null;

        /// <inheritdoc />
        public string DefaultFolder { get; protected set; }

        /// <inheritdoc />
        public string FileName { get; protected set; }

        /// <inheritdoc />
        public Enum IconSmall { get; set; }

        /// <summary>
        /// Пиктограмма повреждённого документа
        /// </summary>
        public Enum IconCorrupted { get; set; }

        /// <inheritdoc />
        public ApplicationTypeEnum[] DefaultDocumentApplications { get; protected set; }

        /// <inheritdoc />
        public int DefaultOrder { get; protected set; }

        /// <summary>
        /// Можно ли создать документ этого типа из интерфейса
        /// </summary>
        public bool IsCanBeCreatedByUI { get; protected set; }

        /// <summary>
        /// Объект, создающий объект нового документа; null – конструктор класса без параметров.
        /// </summary>
        public IObjectCreator Creator => Attribute?.Creator == null ? null : Activator.CreateInstance(Attribute.Creator) as IObjectCreator;

        /// <summary>
        /// Объект, читающий и пишущий файл документа; null у документа без сериализатора.
        /// </summary>
        public IObjectSerializer Serializer => Attribute?.Serializer == null ? null : Activator.CreateInstance(Attribute.Serializer) as IObjectSerializer;

        /// <summary>
        /// Создает документ этого типа.
        /// </summary>
        protected override IItemObject CreateItem(IItemType type)
        {
            return new Document(this);
        }
    }
}
