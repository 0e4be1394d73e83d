/*
 * Converts a dash-separated hexadecimal ID to an unsigned 32-bit value, e.g. "0A-FF" becomes 2815.
 */
using System;

namespace BrimeDex
{
    public class BrimeDexToolFxns
    {
        public static uint HexIDToDecID(string DID)
        {
            return Convert.ToUInt32(DID.Replace("-", ""), 16);
        }
    }
}
