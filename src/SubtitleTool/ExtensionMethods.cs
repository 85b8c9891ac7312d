/*
 * Empties a StringBuilder, zeroing Length before Capacity, since capacity can't drop below length.
 */
using UnityEngine;

namespace SubtitleTool
{
    public static class ExtensionMethods
    {
        public static void Clear(this System.Text.StringBuilder value)
        {
            value.Length = 0;
            value.Capacity = 0;
        }
    }
}
