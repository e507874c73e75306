// Stand-in for the Unbiased Time asset (global namespace; not served by any registry): the clock
// is the machine's clock plus Offset, which tests and the host move forward to pass time.
using System;

public class UnbiasedTime
{
    public static TimeSpan Offset = TimeSpan.Zero;

    static readonly UnbiasedTime _instance = new UnbiasedTime();

    public static UnbiasedTime Instance
    {
        get { return _instance; }
    }

    public DateTime Now()
    {
        return DateTime.Now + Offset;
    }
}
