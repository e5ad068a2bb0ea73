using Prisarix.Studio.Reflection;
using Prisarix.Data;

namespace Prisarix.CAE.Db.DbDevice
{
    /// <summary> Конвертор прибора которые... </summary>
    public sealed class DbNameConverter : IDbConverter
    {
        /// <summary> Если в свойстве ShortName ничего нет, то переносит в него значение из Name.
        /// Свойство ShortName выражается в тексте элемента дерева, и это свойство добавлено для того,
        /// чтобы можно было хранить строчное описание элемента дерева. А в Name может быть храниться
        /// полное описание устройства </summary>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            if (!typeof(DbAcadDevice).IsAssignableFrom(dataTypedSource.DataType.Type))
            {
                return;
            }
            // Both fields are looked up by stored name; DbName is stored as "Name".
            var shortNameField = dataTypedSource.DataType.DataFieldsPrimitive["ShortName"];
            var nameField = dataTypedSource.DataType.DataFieldsPrimitive["Name"];
            foreach (var acadDevice in dataTypedSource.DataObjects)
            {
                // Only empty or null short names are filled, so existing short names are never
                // overwritten.
                if (string.IsNullOrEmpty(shortNameField.GetValue(acadDevice) as string))
                {
                    shortNameField.SetValue(acadDevice, nameField.GetValue(acadDevice));
                }
            }
        }

        public int PriorityLevel => 0;
    }
}
