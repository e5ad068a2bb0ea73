using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.ESN.Db.PM;

/// <summary>
/// Reads an LDT file line by line: header values one per line, then the angle lists, then the
/// intensities. A blank numeric line or a parse failure reads as 0, so damaged header values become
/// zeros.
/// </summary>
public sealed class LdtLoader : IKccLoader
{
    public IKccResult Parse(string content)
    {
        LdtParameters parameters = new LdtParameters();
        List<double> horizontalAngles = new List<double>();
        List<double> verticalAngles = new List<double>();
        // Starts with one empty plane so the first intensity has a list to go into. Each further
        // plane is added once the previous one holds VerticalAnglesCount values.
        List<List<double>> values = new List<List<double>> { new List<double>() };

        StringReader reader;
        using (reader = new StringReader(content))
        {
            // Чтение данных о производителе
            parameters.Manufacture = reader.ReadLine();

            // Чтение типа источника света
            int tmpInt = reader.ReadInt();
            parameters.LightSourceType = (LightSourceType)tmpInt;

            // Чтение типа симметрии КСС
            tmpInt = reader.ReadInt();
            // File values 4 and 3 are mapped to flag combinations; any other value is cast to
            // KccSymmetry as it stands.
            if (tmpInt == 4)
            {
                parameters.KccSymmetryType = KccSymmetry.VerticalPlane | KccSymmetry.Bilaterally90270;
            }
            else if (tmpInt == 3)
            {
                parameters.KccSymmetryType = KccSymmetry.Bilaterally90270;
            }
            else
            {
                parameters.KccSymmetryType = (KccSymmetry)tmpInt;
            }

            // Чтение количества горизонтальных углов
            parameters.HorizontalAnglesCount = reader.ReadInt();

            // Чтение расстояния между горизонтальными углами
            parameters.HorizontalAnglesDistance = reader.ReadDouble();

            // Чтение количества вертикальных углов
            parameters.VerticalAnglesCount = reader.ReadInt();

            // Чтение расстояния между вертикальными углами
            parameters.VerticalAnglesDistance = reader.ReadDouble();

            // Чтение отчёта об измерении
            parameters.MeasurementReport = reader.ReadLine();

            // Чтение имени светильника
            parameters.LuminaireName = reader.ReadLine();

            // Чтение количества светильников в одной оболочке
            parameters.LuminaireCount = reader.ReadInt();

            // Чтение имени файла
            parameters.FileName = reader.ReadLine();

            // Чтение даты и имени пользователя
            parameters.DateUser = reader.ReadLine();

            // Чтение длины, ширины и высоты светильника
            parameters.LuminaireLength = reader.ReadDouble();
            parameters.LuminaireWidth = reader.ReadDouble();
            parameters.LuminaireHeight = reader.ReadDouble();

            // Чтение длины и ширины светящегося участка
            parameters.LuminousAreaLength = reader.ReadDouble();
            parameters.LuminousAreaWidth = reader.ReadDouble();

            // Чтение высоты светящегося участка при H = 0 градусов
            parameters.LuminousAreaHeightH0Plane = reader.ReadDouble();

            // Чтение высоты светящегося участка при H = 90 градусов
            parameters.LuminousAreaHeightH90Plane = reader.ReadDouble();

            // Чтение высоты светящегося участка при H = 180 градусов
            parameters.LuminousAreaHeightH180Plane = reader.ReadDouble();

            // Чтение высоты светящегося участка при H = 270 градусов
            parameters.LuminousAreaHeightH270Plane = reader.ReadDouble();

            // Чтение доли нисходящего светового потока
            parameters.DownwardFluxFraction = reader.ReadDouble();

            // Чтение КПД светильника
            parameters.LightOutputRatioLuminaire = reader.ReadDouble();

            // Чтение коэффициента пересчета для интенсивностей
            parameters.ConversionFactorForIntensities = reader.ReadDouble();

            // Чтение параметра для дорожных светильников
            parameters.RoadLuminaires = reader.ReadDouble();

            // Чтение количества стандартных наборов ламп
            parameters.StandardSetsOfLampsCount = reader.ReadInt();

            // Пропуск стандартных наборов ламп
            reader.SkipNLs(parameters.StandardSetsOfLampsCount * 6);

            // Пропуск 10 значений с лишней информацией
            reader.SkipNItems(10);

            // Чтение значений горизонтальных углов
            int count = 0;
            // Above, each lamp set takes six lines, and the ten skipped items are counted as
            // tokens. Here every token on a line is taken, so the list can end up longer than the
            // count. Reading stops early at the end of the text.
            while (count < parameters.HorizontalAnglesCount)
            {
                var line = reader.ReadLine();
                if (line == null)
                {
                    break;
                }
                foreach (string str in line.Split())
                {
                    if (str.Length > 0)
                    {
                        horizontalAngles.Add(DoubleParser.Parse(str));
                        count++;
                    }
                }
            }

            // Чтение значений вертикальных углов
            count = 0;
            while (count < parameters.VerticalAnglesCount)
            {
                var line = reader.ReadLine();
                if (line == null)
                {
                    break;
                }
                foreach (string str in line.Split())
                {
                    if (str.Length > 0)
                    {
                        verticalAngles.Add(DoubleParser.Parse(str));
                        count++;
                    }
                }
            }

            // Чтение интенсивностей
            int valuesCount = GetValuesCount(parameters);
            // Intensities are stored one horizontal plane per inner list, VerticalAnglesCount
            // values each, in file order.
            int verticalCounter = 0;
            int index = 0;
            for (int i = 0; i < valuesCount; i++)
            {
                if (verticalCounter >= parameters.VerticalAnglesCount)
                {
                    index++;
                    values.Add(new List<double>());
                    verticalCounter = 0;
                }

                values[index].Add(reader.ReadDouble());
                verticalCounter++;
            }
                
        }

        return new LdtResult(parameters, horizontalAngles, verticalAngles, values);
    }

    /// <summary>
    /// Number of stored intensities is planes × VerticalAnglesCount. With 24 horizontal angles the
    /// plane count is 24 for no symmetry, 1 for vertical axis, 13 for vertical plane, 13 for 90–270
    /// bilateral and 7 for both planes. An unlisted symmetry leaves begin = end = 0, which means
    /// one plane.
    /// </summary>
    private int GetValuesCount(LdtParameters parameters)
    {
        double h = parameters.HorizontalAnglesCount;
        double begin = 0;
        double end = 0;

        switch (parameters.KccSymmetryType)
        {
            case KccSymmetry.NoSymmetry:
            {
                begin = 1;
                end = h;
                break;
            }
            case KccSymmetry.VerticalAxis:
            {
                begin = 1;
                end = 1;
                break;
            }
            case KccSymmetry.VerticalPlane:
            {
                begin = 1;
                end = h / 2 + 1;
                break;
            }
            case KccSymmetry.Bilaterally90270:
            {
                // Only the width matters: end − begin + 1 = h/2 + 1, the same as for
                // VerticalPlane.
                begin = 3 * h / 4 + 1;
                end = begin + h / 2;
                break;
            }
            case KccSymmetry.VerticalPlane | KccSymmetry.Bilaterally90270:
            {
                begin = 1;
                end = h / 4 + 1;
                break;
            }
        }
        // The product is truncated to int. With h = 10 and both planes, 3.5 × 19 = 66.5, which
        // gives 66 values.
        return (int)((end - begin + 1) * parameters.VerticalAnglesCount);
    }
}
