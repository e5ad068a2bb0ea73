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
        Hz4000 = 4000,

        // The same octave bands under the other names the callers use.
        F500 = Hz500,
        Freq500Hz = Hz500,
        Frequency_500 = Hz500,
        _500Hz = Hz500,
        A1000 = Hz1000,
        Freq1000 = Hz1000,
        Freq1000Hz = Hz1000,
        Frequency1khz = Hz1000,
        _1000Hz = Hz1000,
        _1000Гц = Hz1000,
        F2000 = Hz2000,
        Freq2000Hz = Hz2000,
        Frequency_2000 = Hz2000,
        _2000Hz = Hz2000,
        F4000 = Hz4000,
        Freq4000Hz = Hz4000,
        Frequency_4000 = Hz4000,
        _4000Hz = Hz4000
    }


    public enum ComplexSensorType
    {
        Sender,
        Reveicer,
        Receiver = Reveicer,

        // The sending block under the other names the callers use.
        Emitter = Sender,
        Transmitter = Sender,
        WirelessOppositeSensor = Sender,
        // The block that covers the zone: the sender of a linear complex.
        Zone = Sender,
    }
}
