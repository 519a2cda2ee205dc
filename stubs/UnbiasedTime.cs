// Replacement of the third-party UnbiasedTime asset: the time is the device's clock.
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now() { return DateTime.Now; }
}
