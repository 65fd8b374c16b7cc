/*
 * Coolant modes as integer codes; the internal-supply variants take values 6 to 9.
 */
namespace WTAlphacamInterface
{
    public enum CoolantType : int
    {
        None = 0,
        Air = 1,
        On = 2,
        Mist = 3,
        Flood1 = 4,
        Flood2 = 5,
        OnInternal = 6,
        MistInternal = 7,
        Flood1Internal = 8,
        Flood2Internal = 9
    }
}
