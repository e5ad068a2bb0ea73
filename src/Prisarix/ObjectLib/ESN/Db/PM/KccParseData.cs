using System;
using System.IO;
using System.Text;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.ESN.Db.PM;

public sealed class KccParseData
{
    /// <summary>
    /// Returns false when the file is missing or the parsed curve is null or invalid. In that case
    /// the file name, content and curve keep their earlier values.
    /// </summary>
    public bool ParseKccData(string fileName)
    {
        // Проверяем входные параметры
        Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
        
        // Если нет файла - возвращаем false
        if (!File.Exists(fileName))
        {
            return false;
        }

        // Запоминаем старое имя файла
        string oldFileName = KccFileName;
        
        // Устанавливаем свойству KccFileName новое имя файла
        KccFileName = fileName;
        
        // Считываем контент файла
        string pmContent = File.ReadAllText(fileName, Encoding.Default);
        
        // Проверяем pmContent на null
        Guard.ThrowIf.Variable.IsNull(pmContent, nameof(pmContent));
        
        // Определяем тип КСС и разбираем содержимое файла
        KccTypeEnum kccType = fileName.ToUpper().EndsWith("IES") ? KccTypeEnum.Ies : KccTypeEnum.Ldt;
        // The format comes from the extension: any name not ending in IES, in any letter case, is
        // parsed as LDT.
        IKccResult result = KccLoader.CurveLoader.Parse(pmContent, kccType);

        // Если результат обработки КСС неверен
        if (result == null || !result.IsValid())
        {
            // возвращаем обратно KccFileName
            KccFileName = oldFileName;
            
            return false;
        }

        // Инициализируем CurvePmContent и CurvePm
        CurvePmContent = pmContent;
        CurvePm = result;
        
        return true;
    }

    public string KccFileName { get; private set; }

    public string CurvePmContent { get; private set; }

    public IKccResult CurvePm { get; set; }

    public override string ToString()
    {
        // The file name is wrapped in braces and followed by the raw file text.
        return "{CURVE_FILENAME=" + KccFileName + "}" + CurvePmContent;
    }
}
