namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    /// <summary>
    /// A fire safety sign placed on the plan (exit, extinguisher and similar signs of the fire alarm
    /// drawing); it has no catalogue record and no connections.
    /// </summary>
    public interface IOpsSignFireSucurity
    {
    }
}
