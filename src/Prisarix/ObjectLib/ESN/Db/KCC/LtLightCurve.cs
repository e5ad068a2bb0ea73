using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Prisarix.ObjectLib.ESN.Db.KCC
{
    /// <summary>
    /// Кривая коэффициентов использования (КСС) светильника: таблица точек
    /// <see cref="LtKccRecord"/>, имя кривой и файл, из которого она получена. Хранится в базе
    /// строкой XML (<see cref="SerializeToString"/> / <see cref="DeserializeFromString"/>).
    /// </summary>
    public sealed class LtLightCurve
    {
        /// <summary>
        /// Имя кривой
        /// </summary>
        public string CurveName { get; set; } = string.Empty;

        /// <summary>
        /// Имя файла кривой с расширением, без каталога
        /// </summary>
        public string KccFileName { get; set; } = string.Empty;

        /// <summary>
        /// Имя файла кривой без каталога и расширения; по нему старые записи светильников
        /// находят свою кривую.
        /// </summary>
        [XmlIgnore]
        public string KccShortFileName => string.IsNullOrEmpty(KccFileName) ? string.Empty : Path.GetFileNameWithoutExtension(KccFileName);

        /// <summary>
        /// Стандартная кривая (из поставки), а не пользовательская. Не сохраняется в строке
        /// кривой: её задаёт таблица, которая кривую хранит.
        /// </summary>
        [XmlIgnore]
        public bool IsStandart { get; set; }

        /// <summary>
        /// Точки кривой
        /// </summary>
        public List<LtKccRecord> FactorList { get; set; } = new List<LtKccRecord>();

        /// <summary>
        /// Строка XML с именем, файлом и точками кривой.
        /// </summary>
        public string SerializeToString()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LtLightCurve));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Заменяет точки и файл кривой прочитанными из строки <see cref="SerializeToString"/>.
        /// Пустая строка очищает точки. Имя кривой заменяется только непустым сохранённым именем,
        /// так что заданное до чтения имя остаётся у кривой без имени.
        /// </summary>
        public void DeserializeFromString(string text)
        {
            FactorList.Clear();
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(LtLightCurve));
            LtLightCurve stored;
            using (StringReader reader = new StringReader(text))
            {
                stored = (LtLightCurve)serializer.Deserialize(reader);
            }

            if (!string.IsNullOrEmpty(stored.CurveName))
            {
                CurveName = stored.CurveName;
            }

            KccFileName = stored.KccFileName ?? string.Empty;
            FactorList.AddRange(stored.FactorList);
        }
    }
}
