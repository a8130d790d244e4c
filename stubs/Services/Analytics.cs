// Stand-in for the game's analytics service (UserAnalytics, AnalyticMessages): analytics is an
// outside service and is not rebuilt. Messages are kept in a list the host and the tests can read,
// and printed to the console.
using System;
using System.Collections.Generic;

public static class UserAnalytics
{
    public static readonly List<string> Messages = new List<string>();

    public static void PushMessageSent(string message)
    {
        Messages.Add(message);
        Console.WriteLine("[analytics] " + message);
    }
}

public static class AnalyticMessages
{
    public static void OpenInteractiveBulding(string building) { UserAnalytics.PushMessageSent("OpenInteractiveBulding: " + building); }
}
