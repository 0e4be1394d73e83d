/*
 * Tests two helpers: HexIDToDecID, which drops the dashes from a device ID and reads the remaining
 * digits as one unsigned hexadecimal number, and MyErrorLog, whose log call appends one line to a
 * file under Error_Log in the working directory named for today's date. The second test checks
 * that the line holds both the context text and the exception message.
 */
using System;
using System.IO;
using BrimeDex;
using Xunit;

namespace BrimeDex.Tests
{
    public class BrimeDexToolTests
    {
        [Fact]
        public void HexIDToDecID_StripsDashesAndParsesHex()
        {
            Assert.Equal(0x14063017u, BrimeDexToolFxns.HexIDToDecID("14-06-30-17"));
            Assert.Equal(26u, BrimeDexToolFxns.HexIDToDecID("00-1A"));
        }

        [Fact]
        public void HexIDToDecID_MoreThanEightDigitsOverflows()
        {
            // Five two-digit groups give ten hex digits, more than a 32-bit unsigned value can
            // hold.
            Assert.Throws<OverflowException>(() => BrimeDexToolFxns.HexIDToDecID("01-02-03-04-05"));
        }

        [Fact]
        public void MyErrorLog_AppendsALineToTheDaysFile()
        {
            var log = new MyErrorLog();
            string file = Path.Combine(Directory.GetCurrentDirectory(), "Error_Log", "Log_" + DateTime.Now.ToString("MM-dd-yyyy"));
            long before = File.Exists(file) ? File.ReadAllLines(file).Length : 0;
            log.log_error_to_local_file(new InvalidOperationException("boom"), "test");
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(before + 1, lines.Length);
            Assert.Contains("| test |", lines[lines.Length - 1]);
            Assert.Contains("boom", lines[lines.Length - 1]);
        }
    }
}
