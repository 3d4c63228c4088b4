// Stand-in for the rating plug-in (not rebuilt): counts events and, past a set count, shows its rate
// prompt once when allowed.
using System;

public class UniRate
{
    public static readonly UniRate Instance = new UniRate();

    public int eventsUntilPrompt = 5;
    int _events;
    bool _prompted;

    public void LogEvent(bool canPrompt)
    {
        _events++;
        Console.WriteLine("[rate] event " + _events);
        if (canPrompt && !_prompted && _events >= eventsUntilPrompt)
        {
            _prompted = true;
            Console.WriteLine("[rate] Enjoying the game? Please rate it.");
        }
    }
}
