/*
 * Parses SubRip subtitle text into timed cues and reports which caption text is showing at a given
 * playback time. Read checks every block and fills the private cue list, which nothing changes
 * afterwards. TextAt relies on that list being sorted by start time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace WKTP
{
    sealed class WesleySubtitleTrack
    {
        /// <summary>
        /// Hours take exactly two digits and the fraction one to three, separated by a comma or a
        /// period.
        /// </summary>
        static readonly Regex Timing = new Regex(@"^(\d{2}:\d{2}:\d{2}[,.]\d{1,3})\s+-->\s+(\d{2}:\d{2}:\d{2}[,.]\d{1,3})$");

        readonly List<Cue> cues = new List<Cue>();

        internal static WesleySubtitleTrack Read(TextReader reader)
        {
            var track = new WesleySubtitleTrack();
            // Blank input leaves one empty block, which fails the cue-number check, so Read throws
            // instead of returning an empty track.
            string text = reader.ReadToEnd().Trim().TrimStart('\uFEFF');
            foreach (string block in Regex.Split(text, @"\r?\n(?:[ \t]*\r?\n)+"))
            {
                string[] lines = block.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                if (lines.Length < 3 || !int.TryParse(lines[0].Trim(), out int number))
                    throw new FormatException("Invalid SRT cue number.");
                Match timing = Timing.Match(lines[1].Trim());
                if (!timing.Success)
                    throw new FormatException("Invalid SRT timestamp at cue " + number);
                double start = ParseTime(timing.Groups[1].Value), end = ParseTime(timing.Groups[2].Value);
                // Start times must not decrease, which lets TextAt stop scanning early; equal
                // starts are allowed.
                if (end <= start || (track.cues.Count > 0 && start < track.cues[track.cues.Count - 1].Start))
                    throw new FormatException("Invalid SRT time range at cue " + number);
                // Every line after the timing line is cue text, rejoined with plain newlines.
                track.cues.Add(new Cue { Start = start, End = end, Text = string.Join("\n", lines, 2, lines.Length - 2) });
            }
            return track;
        }

        static double ParseTime(string value)
        {
            string[] parts = value.Split(':', ',', '.');
            int hour = int.Parse(parts[0], CultureInfo.InvariantCulture), minute = int.Parse(parts[1], CultureInfo.InvariantCulture), second = int.Parse(parts[2], CultureInfo.InvariantCulture);
            if (minute >= 60 || second >= 60) throw new FormatException("Invalid SRT minutes or seconds.");
            // The fraction is right-padded, so "01:02:03,5" gives 500 ms and 3723.5 seconds.
            int millis = int.Parse(parts[3].PadRight(3, '0'), CultureInfo.InvariantCulture);
            return hour * 3600.0 + minute * 60.0 + second + millis / 1000.0;
        }

        internal string TextAt(double seconds)
        {
            StringBuilder result = null;
            foreach (Cue cue in cues)
            {
                // A cue counts from its start inclusive to its end exclusive. Overlapping active
                // cues are joined with newlines, and no match gives "".
                if (cue.Start > seconds) break;
                if (seconds < cue.End) result = result == null ? new StringBuilder(cue.Text) : result.Append('\n').Append(cue.Text);
            }
            return result == null ? "" : result.ToString();
        }

        sealed class Cue
        {
            internal double Start, End;
            internal string Text;
        }
    }
}
