/*
 * Holds three RGBA colors (components 0–1) that HorseInfo uses for stat levels 1, 2 and 3: red,
 * blue and green.
 */
using Game.Core.Common;
using UnityEngine;

namespace Game.Gamble
{
    public static class HorseInfoDefine
    {
        public static Color COLOR_BLUE = new Color(0, 0.58f, 0.992f, 1);
        public static Color COLOR_RED = new Color(0.992f, 0.365f, 0.522f, 1f);
        public static Color COLOR_GREEN = new Color(0.271f, 0.573f, 0f, 1f);
    }
}
