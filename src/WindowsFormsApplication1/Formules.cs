/*
 * Static conversions between hex strings and ints, and between uppercase color names,
 * Brick.BrickColor values, their byte codes and XNA colors.
 */
using System;
using Microsoft.Xna.Framework;

namespace WindowsFormsApplication1 {
    static class Formules {
        //-------------DEC TO HEX STRING BCOLOR FORMULES-------------------
        public static int fromHexStringtoInt(string s) {
            // Parses base 16, so "2A" gives 42; the inverse below writes 42 as uppercase "2A" with
            // no leading zeros.
            return Convert.ToInt32(s, 16);
        }

        public static string fromInttoHexString(int i) {
            return i.ToString("X");
        }



        /// <summary>
        /// Matching is exact and case-sensitive, so "red", empty or unknown names all fall back to
        /// White (0x00).
        /// </summary>
        public static byte fromColortoByte(string s) {
            if (s == "RED") { return (byte)Brick.BrickColor.Red; }
            else if (s == "YELLOW") { return (byte)Brick.BrickColor.Yellow; }
            else if (s == "BLUE") { return (byte)Brick.BrickColor.Blue; }
            else if (s == "GREEN") { return (byte)Brick.BrickColor.Green; }
            else return (byte)Brick.BrickColor.White;
        }

        /// <summary>
        /// Any value not listed, None included, maps to Color.White.
        /// </summary>
        public static Color fromBrickColorToXnaColor(Brick.BrickColor kleur) {
            if (kleur == Brick.BrickColor.Red) { return Color.Red; }
            else if (kleur == Brick.BrickColor.Yellow) { return Color.Yellow; }
            else if (kleur == Brick.BrickColor.Green) { return Color.Green; }
            else if (kleur == Brick.BrickColor.Blue) { return Color.Blue; }
            else return Color.White;
        }


        public static Brick.BrickColor fromStringToBrickColor(string s) {
            if (s == "RED") { return Brick.BrickColor.Red; }
            else if (s == "BLUE") { return Brick.BrickColor.Blue; }
            else if (s == "YELLOW") { return Brick.BrickColor.Yellow; }
            else if (s == "GREEN") { return Brick.BrickColor.Green; }
            else return Brick.BrickColor.White;
        }
    }
}
