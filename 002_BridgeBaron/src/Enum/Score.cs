/*
 * Converts a point score into a whole-number band from 0 to 24 using one static lookup built from
 * inclusive ranges. No state is kept between calls.
 */
using System;

namespace BridgeBaron.Enum
{
    /// <summary>
    /// Holds only the static conversion, so callers use Score.toImp directly without creating an
    /// instance.
    /// </summary>
    public class Score
    {
        /// <summary>
        /// Maps a single score to its band by testing inclusive lower and upper bounds, starting
        /// with the lowest range; the first range that matches supplies the result.
        /// </summary>
        public static int toImp(int value)
        {
            // For example, 450 fails every test up to the 430 to 490 range and returns 10. Any
            // value of 4000 or more passes all the checks, reaches the final else and gets the
            // maximum of 24.
            if ((value >= 0) && (value <= 10))
                return 0;
            else if ((value >= 20) && (value <= 40))
                return 1;
            else if ((value >= 50) && (value <= 80))
                return 2;
            else if ((value >= 90) && (value <= 120))
                return 3;
            else if ((value >= 130) && (value <= 160))
                return 4;
            else if ((value >= 170) && (value <= 210))
                return 5;
            else if ((value >= 220) && (value <= 260))
                return 6;
            else if ((value >= 270) && (value <= 310))
                return 7;
            else if ((value >= 320) && (value <= 360))
                return 8;
            else if ((value >= 370) && (value <= 420))
                return 9;
            else if ((value >= 430) && (value <= 490))
                return 10;
            else if ((value >= 500) && (value <= 590))
                return 11;
            else if ((value >= 600) && (value <= 740))
                return 12;
            else if ((value >= 750) && (value <= 890))
                return 13;
            else if ((value >= 900) && (value <= 1090))
                return 14;
            else if ((value >= 1100) && (value <= 1290))
                return 15;
            else if ((value >= 1300) && (value <= 1490))
                return 16;
            else if ((value >= 1500) && (value <= 1740))
                return 17;
            else if ((value >= 1750) && (value <= 1990))
                return 18;
            else if ((value >= 2000) && (value <= 2240))
                return 19;
            else if ((value >= 2250) && (value <= 2490))
                return 20;
            else if ((value >= 2500) && (value <= 2990))
                return 21;
            else if ((value >= 3000) && (value <= 3490))
                return 22;
            else if ((value >= 3500) && (value <= 3990))
                return 23;
            else
                return 24;
        }
    }
}
