// Shared by the ad SDK stand-ins in this folder: each call prints one line with its arguments.
// No ad network is ever contacted.
using System;

internal static class AdLog
{
    public static void Print(string call, params object[] args)
    {
        Console.WriteLine(call + "(" + string.Join(", ", args) + ")");
    }
}
