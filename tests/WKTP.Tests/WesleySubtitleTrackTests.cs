/*
 * Tests WesleySubtitleTrack on SRT text given as strings. They check what TextAt returns at chosen
 * seconds, and that malformed cues make Read throw a FormatException whose message names the cue
 * or field.
 */
using System;
using System.IO;
using Xunit;

namespace WKTP
{
    public sealed class WesleySubtitleTrackTests
    {
        static WesleySubtitleTrack Read(string srt) => WesleySubtitleTrack.Read(new StringReader(srt));

        [Fact]
        public void TextAtGivesEveryCueShowing()
        {
            // The input mixes a byte order mark, CRLF and LF endings, a dot fraction and extra
            // blank lines, and Read accepts all of them.
            var track = Read("\uFEFF1\r\n00:00:01,000 --> 00:00:04,000\r\nHello\r\n\r\n2\n00:00:02.5 --> 00:00:05,000\nOne\nTwo\n\n\n3\n00:00:06,000 --> 00:00:07,000\nC\n");
            Assert.Equal("", track.TextAt(0.5));
            Assert.Equal("Hello", track.TextAt(2.4));
            // Starts are inclusive: at 2.5 both cues show, joined by newlines in file order.
            Assert.Equal("Hello\nOne\nTwo", track.TextAt(2.5));
            // Ends are exclusive, so at 4 the first cue is gone.
            Assert.Equal("One\nTwo", track.TextAt(4));
            Assert.Equal("", track.TextAt(5));
            Assert.Equal("C", track.TextAt(6));
        }

        /// <summary>
        /// The cases are a non-numeric index, a time without milliseconds, a zero-length cue, a cue
        /// starting before its predecessor, and a 60 field.
        /// </summary>
        [Theory]
        [InlineData("x\n00:00:01,000 --> 00:00:02,000\nA", "cue number")]
        [InlineData("1\n00:00:01 --> 00:00:02,000\nA", "cue 1")]
        [InlineData("1\n00:00:02,000 --> 00:00:02,000\nA", "cue 1")]
        [InlineData("1\n00:00:02,000 --> 00:00:03,000\nA\n\n2\n00:00:01,000 --> 00:00:04,000\nB", "cue 2")]
        [InlineData("1\n00:60:00,000 --> 01:00:00,000\nA", "minutes or seconds")]
        [InlineData("1\n00:00:00,000 --> 00:00:60,000\nA", "minutes or seconds")]
        public void ReadThrowsOnBadCue(string srt, string named)
        {
            Assert.Contains(named, Assert.Throws<FormatException>(() => Read(srt)).Message);
        }
    }
}
