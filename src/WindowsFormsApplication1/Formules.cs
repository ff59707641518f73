using System;
using Microsoft.Xna.Framework;

namespace WindowsFormsApplication1 {
    static class Formules {
        //-------------DEC TO HEX STRING BCOLOR FORMULES-------------------
        public static int fromHexStringtoInt(string s) {
            int intcolor = Convert.ToInt32((s),16);
            return intcolor;            
        }

        public static string fromInttoHexString(int i) {
            return i.ToString("X");
        }



        public static byte fromColortoByte(string s) {
            if (s == "RED") { return byte.Parse("42"); }
            else if (s == "YELLOW") { return byte.Parse("43"); }
            else if (s == "BLUE") { return byte.Parse("44"); }
            else if (s == "GREEN") { return byte.Parse("45"); }
            else return byte.Parse("0");
        }

        public static Microsoft.Xna.Framework.Color stringToXnaColor(Brick.BrickColor s) {
            if (s == Brick.BrickColor.Red) { return Microsoft.Xna.Framework.Color.Red; }
            else if (s == Brick.BrickColor.Yellow) { return Microsoft.Xna.Framework.Color.Yellow; }
            else if (s == Brick.BrickColor.Green) { return Microsoft.Xna.Framework.Color.Green; }
            else if (s == Brick.BrickColor.Blue) { return Microsoft.Xna.Framework.Color.Blue; }
            else return Microsoft.Xna.Framework.Color.White;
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
