using System;

namespace Prisarix.ObjectLib.ESN.Db.PM
{
    /// <summary>
    /// Members carry no explicit values, so their declaration order fixes the numbers any stored or
    /// compared value depends on; keep new members at the end.
    /// </summary>
    [Flags]
    public enum KccSymmetry
    {
        NoSymmetry, //Нет симметрии
        VerticalAxis, //Симметрия относительно вертикальной оси
        VerticalPlane, //Симметрия относительно вертикальной плоскости
        VerticalPlaneNeg90, //Симметрия относительно вертикальной плоскости при развороте на устройстве на -90 градусов по часовой (относительно вертикальной прямой проходящей вдоль axisAngle)
        Bilaterally90270, //Симметрия по минус 90 и 270 градусов по часовой стрелке
        Quadrants, //Симметрия по квадрантам стороны света
    }

    //В файле IES наличие симметрии кодируется значением переменной Tilt.
    //Сами значения переменной могут быть следующими
    // NONE - нет симметрии
    // INCLUDE - вертикальная плоскость симметрии нормалью к которой и является указанное этой величиной направление.   
    // INCLUDE90 - вертикальные плоскости симметрии нормалями к которым являются направления указанное величиной axisAngle и плюс 90 градусов от указанного. 
    //В отсутствии данной переменной считается что NONE.
}
