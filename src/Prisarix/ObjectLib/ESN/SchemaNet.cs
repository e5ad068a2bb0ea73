using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.ESN;

/// <summary>
/// Класса описывает структуру схемы
/// </summary>
public sealed class SchemaNet
{
    /// <summary>
    /// Создание нового объекта структуры схемы
    /// </summary>
    /// <param name="rootElement"><see cref="SchemaElement"/> корневой элемент</param>
    /// <param name="isGroup">Определяет, что корневой объект это группа</param>
    public SchemaNet(SchemaElement rootElement, bool isGroup)
    {
        Guard.ThrowIf.Argument.IsNull(rootElement, nameof(rootElement));

        RootElement = rootElement;
        IsGroup = isGroup;
    }

    /// <summary>
    /// Потребители, не отслеженные по цепи
    /// </summary>
    public List<SchemaElement> UntracedConsumerElements { get; } = new();
    
    /// <summary>
    /// Потребители, которые находятся в цепи
    /// </summary>
    public List<SchemaElement> ConsumerElements { get; } = new();

    /// <summary>
    /// Соединения схемы
    /// </summary>
    public List<SchemaWire> Wires { get; } = new();

    /// <summary>
    /// Корневой элемент
    /// </summary>
    public SchemaElement RootElement { get; }

    /// <summary>
    /// Лист всех потребителей, которые находятся в цепи
    /// </summary>
    public IReadOnlyList<SchemaElement> AllConsumerElements =>
        ConsumerElements.Union(UntracedConsumerElements).ToList();

    /// <summary>
    /// Кол-во светильников в цепи
    /// </summary>
    public int ConsumerLtCount
    {
        get
        {
            int ltCount = 0;
            foreach (var elem in ConsumerElements.Union(UntracedConsumerElements))
            {
                if (elem is null)
                    continue;
                if (elem.ElementNode?.PropertyObject is ElLighting)
                    ++ltCount;
                // Lights fed from a shielding unit's ports are added to the unit itself.
                ltCount += ShieldingUnitElLightingCount(elem);
            }

            return ltCount;
        }
    }

    /// <summary>
    /// Количество розеток в цепи
    /// </summary>
    public int ConsumerSocCount
    {
        get
        {
            var socCount = 0;
            // Only traced consumers are counted here, unlike the light count.
            foreach (var elem in ConsumerElements)
            {
                if (elem.ElementNode?.PropertyObject is ElSocket)
                    ++socCount;
                // Sockets fed from a shielding unit's ports are added to the unit itself.
                if (elem.ElementNode?.PropertyObject is ElShieldingUnit shUnit)
                    socCount += GetShieldingUnitSlaves(shUnit).OfType<ElSocket>().Count();
            }

            return socCount;
        }
    }

    private int ShieldingUnitElLightingCount(SchemaElement elem)
    {
        if (elem.ElementNode?.PropertyObject is not ElShieldingUnit shUnit)
            return 0;
        return GetShieldingUnitSlaves(shUnit).OfType<ElLighting>().Count();
    }

    private List<IAcadNode> GetShieldingUnitSlaves(IPortMaster shUnit)
    {
        var res = new List<IAcadNode>();
        foreach (var port in shUnit.PortList)
        {
            foreach (var slave in port.Slaves)
            {
                // Slaves whose main owner is not an AcadNode are skipped; the cast throws if a
                // slave is not an IAcadObject.
                if (((IAcadObject)slave).MainAcadNodeOwner is not AcadNode node)
                    continue;

                res.Add(node);
            }
        }

        return res;
    }

    /// <summary>
    /// Количество щитов в цепи
    /// </summary>
    public int ConsumerTbCount
    {
        get
        {
            // Only traced consumers are counted as boards.
            return ConsumerElements.Count(elem => elem.ElementNode?.PropertyObject is ElShieldingUnit);
        }
    } 

    /// <summary>
    /// Схема для группы
    /// </summary>
    public bool IsGroup { get; private set; }

    /// <summary>
    /// Данная коммутация для розетки
    /// </summary>
    public bool IsSockets { get; set; }
}
