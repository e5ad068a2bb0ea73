using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Тип объекта для работы с состоянием импорта. Содержит признак конфликтности импортируемого объекта, его тип (новый или обновляющийся), а также ID в таблице и имя таблицы, к котороый он относится.
    /// </summary>
    [DataType(Text = "ImportObjectStatus", Visible = false)]
    public class ImportObjectStatus
    {
        private bool _isConflicted;

        /// <summary>
        /// ID объекта в таблице
        /// </summary>       
        [DataFieldPrimitive]
        public int ObjectId { get; set; }

        /// <summary>
        /// Имя таблицы, которой принадлежит объект
        /// </summary>
        [DataFieldPrimitive]
        public string TableName { get; set; }

        /// <summary>
        /// Статус объекта - Обновленный или новый
        /// </summary>       
        [DataFieldPrimitive]
        public ImportObjectType ObjectStatus { get; set; }

        /// <summary>
        /// Признак конфликтности объекта
        /// </summary>       
        [DataFieldPrimitive]
        public bool IsConflicted
        {
            get { return _isConflicted; }
            // Every assignment raises ObjectConflictedChanged, even when the value is unchanged.
            set
            {
                _isConflicted = value;
                OnObjectConflictedChanged();
            }
        }

        /// <summary>
        /// Событие возникающие когда изменяется флаг Конфликтности объекта
        /// </summary>
        public event EventHandler ObjectConflictedChanged;

        /// <summary>
        /// Генерирует событие <see cref="ObjectConflictedChanged"/>
        /// </summary>
        protected virtual void OnObjectConflictedChanged()
        {
            // The handler is copied to a local, so an unsubscribe between the check and the call
            // cannot lead to a null invocation.
            var handler = ObjectConflictedChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
