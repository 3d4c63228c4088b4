// Stand-in for the analytics service (not rebuilt): prints what it would do.
using System;

public class AnalyticsManager
{
    public static readonly AnalyticsManager I = new AnalyticsManager();

    public void Init() { Console.WriteLine("[analytics] session started"); }
}
