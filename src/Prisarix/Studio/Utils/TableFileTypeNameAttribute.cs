using System;

namespace Prisarix.Studio.Utils
{
    /// <summary>
    /// Имя, под которым строки типа записываются в файл таблицы вместо имени типа: так строки
    /// разных типов дают файлы одного вида.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class TableFileTypeNameAttribute : Attribute
    {
        public TableFileTypeNameAttribute(string typeName)
        {
            TypeName = typeName;
        }

        /// <summary>
        /// Имя строки в файле таблицы
        /// </summary>
        public string TypeName { get; }
    }
}
