using System;
using Microsoft.Xna.Framework;

namespace WindowsFormsApplication1 {
    static class Formules {
        //-------------DEC TO HEX STRING BCOLOR FORMULES-------------------
        public static int fromHexStringtoInt(string s) {
            return Convert.ToInt32(s, 16);
        }

        public static string fromInttoHexString(int i) {
            return i.ToString("X");
        }



        public static byte fromColortoByte(string s) {
            if (s == "RED") { return (byte)Brick.BrickColor.Red; }
            else if (s == "YELLOW") { return (byte)Brick.BrickColor.Yellow; }
            else if (s == "BLUE") { return (byte)Brick.BrickColor.Blue; }
            else if (s == "GREEN") { return (byte)Brick.BrickColor.Green; }
            else return (byte)Brick.BrickColor.White;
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
