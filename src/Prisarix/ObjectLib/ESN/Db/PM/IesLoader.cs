/*
 * Parses the text of an IES photometric file into an IesResult. Parse first walks the header,
 * storing each bracketed keyword line in a dictionary until it reaches the TILT line.
 * ReadParameters, ReadAngles and ReadValues then take whitespace- or comma-separated tokens from
 * the same _reader, one after another. Each of them may read across line breaks until it has the
 * count it needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.Db.PM;

/// <summary>
/// Представляет собой реализацию интерфейса <see cref="IKccLoader"/>
/// для работы с IES-файлом кривой светораспределения.
/// </summary>
public sealed class IesLoader : IKccLoader
{

    //Символы, используемые разделения параметров
    private readonly char[] _splitChars = { ' ', ',', '\n', '\t' };

    //Поток для чтения IES-файла
    private StringReader _reader;

    /// <summary>
    /// Производит чтение и парсинг строки IES-файла кривой светораспределения,
    /// возвращает результат.
    /// </summary>
    /// <param name="content">Строка с содержимым IES-файла.</param>
    /// <returns>Данные кр.св. определённые в данном классе.</returns>
    public IKccResult Parse(string content)
    {
        if (String.IsNullOrEmpty(content))
        {
            // Null or empty content gives null rather than an IesResult.
            return null;
        }
        var info = new Dictionary<string, string>();
        var iesParameters = new IesParameters();
        var horizontalAngles = new List<double>();
        var verticalAngles = new List<double>();
        var lightValues = new List<List<double>>();
        // The Read* methods pull successive lines from this shared field, so they only work inside
        // this using block and in this order. Two Parse calls running at once on the same instance
        // would share the reader.
        using (_reader = new StringReader(content))
        {
            while (true)
            {
                var str = _reader.ReadLine();
                if (str == null)
                {
                    break;
                }
                if (str.StartsWith("["))
                {
                    var n = str.IndexOf(']');
                    if (n >= 0)
                    {
                        // The key is the text between '[' and the first ']', and the value is the
                        // trimmed rest of the line, so "[MANUFAC] X" stores MANUFAC → X. A
                        // repeated keyword keeps its last value.
                        info[str.Substring(1, (n - 1))] = str.Substring(n + 1).Trim();
                    }
                }
                else if (str.StartsWith("TILT"))
                {
                    // The TILT line itself is consumed, so the next line read is the start of the
                    // numeric header. With no TILT line the reader is already at the end, and the
                    // parameters, angles and values stay at their defaults and empty.
                    break;
                }
            }

            ReadParameters(iesParameters);
            ReadAngles(iesParameters, horizontalAngles, verticalAngles);
            ReadValues(iesParameters, lightValues);
        }
        return new IesResult(iesParameters, info, horizontalAngles, verticalAngles, lightValues);
    }

    /// <summary>
    /// Fills thirteen slots in file order, whatever the line layout, then hands them to SetData. If
    /// the text ends first, SetData is never called and every parameter stays zero.
    /// </summary>
    private void ReadParameters(IesParameters parameters)
    {
        //Парсим первые 13 параметров.
        var parameterTexts = new string[13];
        var parameterCount = 0;
        while (parameterCount < 13)
        {
            var str = _reader.ReadLine();
            if (str == null)
            {
                return;
            }
            foreach (var item in str.Split(_splitChars))
            {
                if (item.Length != 0)
                {
                    parameterTexts[parameterCount] = item;
                    ++parameterCount;
                }
            }
        }
        for (var index = 0; index < parameterTexts.Length; ++index)
        {
            // Every decimal point is turned into a comma before SetData parses the tokens.
            parameterTexts[index] = parameterTexts[index].Replace('.', ',');
        }
        parameters.SetData(parameterTexts);
    }

    /// <summary>
    /// Vertical angles come first and horizontal angles second, each loop counting tokens up to the
    /// header's number. An early end of text leaves the lists short.
    /// </summary>
    private void ReadAngles(IesParameters parameters, ICollection<double> horizontalAngles, ICollection<double> verticalAngles)
    {
        var angleCount = 0;
        while (angleCount < parameters.VerticalAnglesNumber)
        {
            var str = _reader.ReadLine();
            if (str == null)
            {
                return;
            }
            foreach (var item in str.Split(_splitChars))
            {
                if (item.Length != 0)
                {
                    verticalAngles.Add(DoubleParser.Parse(item));
                    ++angleCount;
                }
            }
        }
        angleCount = 0;
        while (angleCount < parameters.HorizontalAnglesNumber)
        {
            var str = _reader.ReadLine();
            if (str == null)
            {
                return;
            }
            foreach (var item in str.Split(_splitChars))
            {
                if (item.Length != 0)
                {
                    horizontalAngles.Add(DoubleParser.Parse(item));
                    ++angleCount;
                }
            }
        }
    }

    /// <summary>
    /// Builds one inner list per horizontal angle, each holding VerticalAnglesNumber values, so
    /// values[h][v] matches horizontalAngles[h] and verticalAngles[v].
    /// </summary>
    private void ReadValues(IesParameters parameters, IList<List<double>> values)
    {
        for (var horizontalIndex = 0; horizontalIndex < parameters.HorizontalAnglesNumber; ++horizontalIndex)
        {
            var valueCount = 0;
            values.Add(new List<double>());
            while (valueCount < parameters.VerticalAnglesNumber)
            {
                var str = _reader.ReadLine();
                if (str == null)
                {
                    return;
                }
                foreach (var item in str.Split(_splitChars))
                {
                    if (item.Length != 0)
                    {
                        var value = DoubleParser.Parse(item);
                        // A lumen value of -1 skips normalisation. Any other value rescales to a
                        // per-1000-lumen figure: 250 with 2000 lm and 2 lamps gives
                        // 250·1000/(2000·2) = 62.5. A zero lumen value or lamp count produces
                        // infinite or NaN values instead of an exception.
                        if (!parameters.InitialRatedLumens.EqualsWithEpsilon(-1.0))
                        {
                            value = (value * 1000.0) / (parameters.InitialRatedLumens * parameters.LampsNumber);
                        }
                        // The multiplying factor is applied to every value, normalised or not.
                        values[horizontalIndex].Add(value * parameters.MultiplyingFactor);
                        ++valueCount;
                    }
                }
            }
        }
    }
}
