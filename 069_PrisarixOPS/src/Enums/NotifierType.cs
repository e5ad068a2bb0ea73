namespace Prisarix.OPS.Enums
{
    /// <summary>
    /// The values equal the frequency in Hz.
    /// </summary>
    public enum SoundFrequency
    {
        Hz500 = 500,
        Hz1000 = 1000,
        Hz2000 = 2000,
        Hz4000 = 4000
    }


    public enum ComplexSensorType
    {
        Sender,
        Reveicer,
        Receiver = Reveicer,
    }
}
