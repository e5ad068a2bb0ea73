using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.SP130;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica;

/// <summary>
/// Группа потребителей
/// </summary>
public sealed class ElConsumerGroup
{
    /// <summary>
    /// Every group gets its first consumer right after construction, so the getters that read
    /// _consumers[0] assume a non-empty list and throw on an empty group.
    /// </summary>
    private readonly List<ElConsumerData> _consumers = new List<ElConsumerData>();

    /// <summary>
    /// Код объекта из базы
    /// </summary>
    public int DbId { get; set; } = -1;

    /// <summary>
    /// Режим расчета мощности
    /// </summary>
    public PowerCalculationMode PowerCalculationMode
    {
        get => _powerCalculationMode;
        set
        {
            _powerCalculationMode = value;
            if (_consumers.Count > 0)
            {
                UseInCalculationsPhrase = GetModeCaption();
            }
        }
    }

    private PowerCalculationMode _powerCalculationMode;

    /// <summary>
    /// Имя оборудования из базы данных
    /// </summary>
    public string Name
    {
        get
        {
            switch (ConsumerType)
            {
                case ElConsumerType.DB_OBJECT:
                    // Relies on DbObject having been set for catalogue groups; it is null-forgiven
                    // here.
                    return DbObject!.RefToDb.DbName;
                case ElConsumerType.TE_OBJECT:
                    return TeRec!.NameTe;
                case ElConsumerType.CUSTOM_OBJECT:
                    // A custom group takes its name from its first consumer.
                    return _consumers[0].Name;
                default:
                    return string.Empty;
            }
        }
    }

    public string ConsumersNames
    {
        get
        {
            List<string> list = new List<string>(_consumers.Count);
            foreach (ElConsumerData data in _consumers)
            {
                // Loading equipment gives its tree text, otherwise the technology equipment label;
                // blank names are dropped and duplicates removed with ordinal comparison.
                string str = (data.ConsumerObject is ILoadingEq tEq
                    ? tEq.TreeText
                    : data.TechEquip?.Label) ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(str))
                {
                    list.Add(str);
                }
            }
            return string.Join("; ", list.Distinct(StringComparer.Ordinal));
        }
    }


    /// <summary>
    /// Тип потребителя
    /// </summary>
    public ElConsumerType ConsumerType { get; set; }

    /// <summary>
    /// Найденный объект из базы данных
    /// </summary>
    public IRefToDb? DbObject { get; set; }

    /// <summary>
    /// Найденный объект из базы данных
    /// </summary>
    public TechnicalEquip? TeRec
    {
        get
        {
            // Only technology groups expose a record; for the other types it is null even if a
            // consumer has equipment.
            if (ConsumerType != ElConsumerType.TE_OBJECT)
            {
                return null;
            }
            return _consumers[0].TechEquip;
        }
    }

    /// <summary>
    /// Номинальная мощность
    /// </summary>
    public double Pnom => _consumers[0].Pnom;

    /// <summary>
    /// Количество потребителей в группе
    /// </summary>
    public int Count => _consumers.Count;

    /// <summary>
    /// Cos фи
    /// </summary>
    public double CosPhi => _consumers[0].Pnom > 0 ? _consumers[0].CosPhi : 0;

    /// <summary>
    /// Реактивная нагрузка
    /// </summary>
    public double Qnom => _consumers[0].Qnom;

    /// <summary>
    /// Коэффициент включения
    /// </summary>
    public double Ki => _consumers[0].Ki;

    /// <summary>
    /// Коэффициент пуска
    /// </summary>
    public double Kstart => _consumers[0].Kstart;

    /// <summary>
    /// Фаза
    /// </summary>
    public ElPhaseEnum Phase => _consumers[0].Phase;

    /// <summary>
    /// Коэффициент сезонности нагрузки
    /// </summary>
    public WorkSeasonality Seasonality => _consumers[0].TechEquip?.WorkSeasonality ?? default;

    /// <summary>
    /// Режим работы ОУ
    /// </summary>
    public ElLtWorkMode LightingWorkMode => (_consumers[0].ConsumerObject as ILightingConsumerInfo)?.WorkMode ?? default;

    /// <summary>
    /// Категория потребителя
    /// </summary>
    public ElObjCategory ObjCategory => _consumers[0].ObjCategory;

    public int GxId => _consumers[0].GxId;

    public bool IsReservedEquipFound => _consumers[0].IsReservedEquipFound;

    public bool GetIsNotUseInCalculation(PowerCalculationMode powerCalculationMode, PowerCalculationSeason season)
    {
        return _consumers[0].GetIsNotUseInCalculation(powerCalculationMode, season);
    }

    public string? UseInCalculationsPhrase { get; private set; }

    /// <summary>
    /// Добавить в группу новый потребитель
    /// </summary>
    public void Add(ElConsumerData data)
    {
        _consumers.Add(data);
        // The caption is computed when the first consumer is added and is kept for later
        // additions; setting PowerCalculationMode recomputes it.
        UseInCalculationsPhrase ??= GetModeCaption();
    }

    /// <summary>
    /// The checks run in this order: input-to-building exclusion first, then technology equipment,
    /// lighting, shielding unit; the first match wins.
    /// </summary>
    private String GetModeCaption()
    {
        if (_consumers[0].IsNotUseOnInputToBuilding)
        {// Не входит в расчет на вводной
            return ElConsumerData.UseInCalcOnInputToBuilding();
        }
        if (null!= TeRec)
        {
            // Uses PowerCalculationMode as it currently stands; the caption is recomputed when the
            // mode is set.
            return ElConsumerData.UseInCalcTe(_consumers[0], PowerCalculationMode);
        }

        if (_consumers[0].ConsumerObject is ElLighting elLighting) 
        {
            return ElConsumerData.UseInCalcLighting(elLighting, PowerCalculationMode);
        }
        
        if (_consumers[0].ConsumerObject is ElShieldingUnit unit)
        {
            return ElConsumerData.UseInCalcShieldingUnit(unit, PowerCalculationMode);
        }
        return string.Empty;
    }
}
