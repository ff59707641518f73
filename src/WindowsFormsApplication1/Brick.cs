/*
 * Holds one brick's position, color, id and selection flag, paired with two DrawObjects built from
 * the block and spiral models. Draw renders them, and UpdatePositionandColor refreshes them from
 * the brick's fields.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using LibLegoRacers;
#endregion


namespace WindowsFormsApplication1 {
    public class Brick {
        public enum BrickColor {
            White = 0x00,
            Red = 0x2A,
            Yellow = 0x2B,
            Blue = 0x2C,
            Green = 0x2D, 
            None = 9999,
        }

        public float x;
        public float y; // Y is up here, z = -y ingame
        public float z;   
        public BrickColor kleur; 
        public int id;
        public bool selected = false;
        public List<DrawObject> drawobject = new List<DrawObject>();
        
        
        /// <summary>
        /// Divides each coordinate by ten: a brick at (250, 40, -30) gives (25, 4, -3).
        /// </summary>
        public Vector3 getPositioninHundreds {
            get { return new Vector3(x / 10f, y / 10f, z / 10f); } 
        }

        public Vector3 getPosition {
            get { return new Vector3(x, y, z); }
        }
        
        public Brick(BrickColor _kleur, float _x,  float _y, float _z, int _id, GDB block, GDB spiral) {
            kleur = _kleur;
            x = _x;
            y = _y;
            z = _z;
            id = _id;
            drawobject.Add(new DrawObject(block, kleur, x, y, z));
            drawobject.Add(new DrawObject(spiral, kleur, x, y, z));
        }

        public void Draw(GraphicsDevice g, BasicEffect e) {
            drawobject[0].Draw(g);
            drawobject[1].Draw(g);
        }

        /// <summary>
        /// Call this after changing x, y, z, kleur or selected, because the DrawObjects only pick
        /// up those changes here.
        /// </summary>
        public void UpdatePositionandColor() {
            drawobject[0].UpdatePositionandColor(getPosition, Formules.fromBrickColorToXnaColor(kleur), selected);
            drawobject[1].UpdatePositionandColor(getPosition, Formules.fromBrickColorToXnaColor(kleur), selected);
        }
    }
}
