// Stand-in for the hidden strings of UpdataTime.GetBeijingTime. The code hides them from a reader;
// they are not decoded here and no decoder is written, so every id is refused.
using System;

namespace Utility.NetTime
{
    public static class ObfuscatedStrings
    {
        public static string GetString(int id)
        {
            throw new NotSupportedException("hidden string " + id + " is not available");
        }
    }
}
