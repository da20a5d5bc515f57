/*
 * Reads subtitle cues from standard input and prints the text showing at each time argument.
 */
using System;
using System.Globalization;

namespace WKTP
{
    static class Program
    {
        static void Main(string[] args)
        {
            var track = WesleySubtitleTrack.Read(Console.In);
            // Each argument is seconds, parsed with invariant culture so the decimal separator is
            // a dot.
            foreach (string arg in args)
                Console.WriteLine(arg + ": " + track.TextAt(double.Parse(arg, CultureInfo.InvariantCulture)));
        }
    }
}
