/*
 * Presents a socket as an electrical consumer. Its type, name, label and group are read from the
 * TechnicalEquip. Its load data comes from the equipment, re-keyed to the socket's id and forced
 * to the phase fixed at construction.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.Equipment.Sockets;

public sealed class ElSocketConsumer : IElConsumer
{
    private readonly IAcadNet _net;

    private readonly GlobalId _socketId;

    private readonly ElPhaseEnum _actualPhase;

    private TechnicalEquip TechnicalEquip { get; }

    public ElSocketConsumer(IAcadNet net, GlobalId socketId, TechnicalEquip te, ElPhaseEnum actualPhase)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        _net = net;
        _socketId = socketId;
        _actualPhase = actualPhase;

        TechnicalEquip = te;
    }

    public string ConsumerType => TechnicalEquip.MarkType;

    public string ConsumerName => TechnicalEquip.NameTe;

    public string ConsumerLabel => TechnicalEquip.Label;

    public GxlGroup ConsumerGxlGroup => TechnicalEquip.GxlGroupPrp;

    public List<IConsumerData> GetConsumerData()
    {
        // The equipment computes its data against the given net. A null result becomes an empty
        // list, so callers never receive null.
        var result = TechnicalEquip.GetConsumerData(_net);

        if (result is null)
        {
            return new List<IConsumerData>();
        }

        // ConsId from the equipment is kept, but the id's owner becomes the socket. The phase is
        // then overwritten with _actualPhase, so the equipment's own phase never reaches the
        // caller.
        result.ConsumerId = new ConsumerId(_socketId, result.ConsumerId.ConsId);
        result.Phase = _actualPhase;

        return new List<IConsumerData> {result};
    }
}
