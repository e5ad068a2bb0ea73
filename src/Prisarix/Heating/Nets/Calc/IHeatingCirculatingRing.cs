using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Циркуляционное кольцо системы отопления.
/// </summary>
public interface IHeatingCirculatingRing
{
    /// <summary>
    /// Возвращает данные о части контура, относящейся к циркуляционному кольцу.
    /// </summary>
    IEnumerable<IHeatingSegment> Segments { get; }

    /// <summary>
    /// Возвращает объекты графа, относящиеся к циркуляционному кольцу.
    /// </summary>
    IEnumerable<IHeatingCalcModelObject> Objects { get; }
    
    /// <summary>
    /// Перечисление стояков, лежащих на кольце (через пробел).
    /// </summary>
    string StandPipes { get; }

    /// <summary>
    /// Регулирующие органы, лежащие на кольце.
    /// </summary>
    string PressureRegulationFixtures { get; }


    /// <summary>
    /// Возвращает величину суммарной потери давления, кПа.
    /// </summary>
    double PreassureLoss { get; }

    /// <summary>
    /// Возвращает величину средняя потеря давления, кПа.
    /// </summary>
    double AveragePreassureLoss { get; }

    /// <summary>
    /// Возвращает величину средняя потеря давления на трение, кПа.
    /// </summary>
    double AveragePreassureLossToFriction { get; }

    /// <summary>
    /// Возвращает длину циркуляционного кольца, м.
    /// </summary>
    double Length { get; }

    /// <summary>
    /// Возвращает и задает признак того, что для данного кольца
    /// необходима увязка.
    /// </summary>
    bool SelectedForBalancing { get; set; }

    /// <summary>
    /// Возвращает или задает признак основного циркуляционного кольца.
    /// </summary>
    bool IsMain { get; set; }

    /// <summary>
    /// Возвращает и задает отклонение.
    /// </summary>
    double PreassureDiff { get; set; }

    /// <summary>
    /// Возвращает и задает отклонение в Па.
    /// </summary>
    double RegulationPreassureDiff { get; set; }
    
    /// <summary>
    /// Возвращает и задает отклонение в кПа.
    /// </summary>
    double RegulationPreassureDiffInkPa { get; }
    
    /// <summary> Имя кольца.  </summary>
    string Name { get; set; }
    
    /// <summary> Обновляет параметры кольца. </summary>
    void RecalcRingParams();

    /// <summary> Потери давления на трение. </summary>
    double PressureLossToFriction { get; }

    /// <summary> Потери давления на местное сопротивление. </summary>
    double PressureLossToLocalResistance { get; }

    /// <summary> Суммарный коэффициент местного сопротивления. </summary>
    double CoefficientsOfLocalResistanceSum { get; }

    /// <summary> Создает сегменты. </summary>
    /// <param name="startNumber"> Начальный номер для сегмента. </param>
    int CreateSegments(int startNumber);
}
