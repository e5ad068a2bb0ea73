using System;
using System.IO;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
    using Studio = Prisarix.Studio.Core.Studio;

    /// <summary>
    /// Документ проекта: файл с объектом класса своего типа документа. Объект создается
    /// создателем типа (или конструктором класса без параметров), читается и пишется
    /// сериализатором типа; объект, реализующий <see cref="ISetDocument"/>, узнает свой документ,
    /// а изменение объекта <see cref="IObjectItem"/> помечает документ измененным.
    /// </summary>
    internal sealed class Document : PersistentItem<object>, IDocument
    {
        private readonly ViewList _views = new ViewList();

        /// <summary>Конструктор.</summary>
        /// <param name="docType">Тип документа.</param>
        public Document(DocType docType)
            : base(docType)
        {
            IsCategorized = true;
            Name = docType.Name;
            Text = docType.Text;
        }

        /// <summary>
        /// Тип документа
        /// </summary>
        public IDocumentType DocType => ItemType as IDocumentType;

        private DocType OwnType => ItemType as DocType;

        /// <inheritdoc />
        public override System.Collections.Generic.IEnumerable<Enum> Images
        {
            get
            {
                var type = OwnType;
                if (IsCorrupted && type?.IconCorrupted != null)
                {
                    return new System.Collections.Generic.List<Enum> { type.IconCorrupted };
                }

                return type?.IconSmall == null ? base.Images : new System.Collections.Generic.List<Enum> { type.IconSmall };
            }
        }

        /// <summary>
        /// Открытые представления документа
        /// </summary>
        public IViews Views => _views;

        /// <summary>
        /// Документ лежит прямо в проекте, а не внутри другого документа.
        /// </summary>
        public bool IsRootDocument => !(Parent is IDocument);

        /// <summary>
        /// Контекст отмены документа в студии.
        /// </summary>
        public IUndoContext UndoContext => Studio.Instance.UndoManager.GetContext(this);

        /// <summary>
        /// Папка файла документа; пустая строка у документа без файла.
        /// </summary>
        public string Directory => string.IsNullOrEmpty(Path) ? string.Empty : System.IO.Path.GetDirectoryName(Path);

        /// <summary>
        /// Файл документа не удалось прочитать.
        /// </summary>
        public bool IsCorrupted { get; set; }

        /// <summary>
        /// Открывает представление по умолчанию; у типа без представлений – null.
        /// </summary>
        public IView OpenView()
        {
            return (DocType?.DefaultViewType)?.CreateInstance(this);
        }

        /// <summary>
        /// Обновляет все открытые представления.
        /// </summary>
        public void UpdateViews()
        {
            foreach (IView view in _views)
            {
                view.Update();
            }
        }

        /// <summary>
        /// Новый документ: объект создается заново.
        /// </summary>
        public override void Create()
        {
            SetObject(CreateObject());
            base.Create();
        }

        /// <summary>
        /// Читает объект из файла сериализатором типа. Ошибка чтения помечает документ
        /// поврежденным, и документ остается без объекта.
        /// </summary>
        protected override bool TryDeserialize()
        {
            var serializer = OwnType?.Serializer;
            if (serializer == null)
            {
                // Без сериализатора файл не читается: у документа новый объект.
                SetObject(CreateObject());
                return true;
            }

            try
            {
                SetObject(serializer.Deserialize(Path));
                IsCorrupted = false;
                return true;
            }
            catch (Exception ex)
            {
                Utils.ExceptionLogger.Log(ex);
                IsCorrupted = true;
                return false;
            }
        }

        /// <summary>
        /// Пишет объект в файл сериализатором типа; без сериализатора или объекта ничего не пишется.
        /// </summary>
        protected override void Serialize()
        {
            var serializer = OwnType?.Serializer;
            if (serializer == null || Object == null || string.IsNullOrEmpty(Path))
            {
                return;
            }

            var directory = System.IO.Path.GetDirectoryName(Path);
            if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            serializer.Serialize(Path, Object);
        }

        private object CreateObject()
        {
            var type = OwnType;
            if (type?.Object == null)
            {
                return null;
            }

            var creator = type.Creator;
            return creator != null ? creator.Create() : Activator.CreateInstance(type.Object);
        }

        private void SetObject(object value)
        {
            if (Object is IObjectItem oldItem)
            {
                oldItem.Changed -= ObjectChanged;
            }

            Object = value;

            if (value is ISetDocument setDocument)
            {
                setDocument.SetDocument(this);
            }

            if (value is IObjectItem item)
            {
                item.Changed += ObjectChanged;
            }
        }

        private void ObjectChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }
    }
}
