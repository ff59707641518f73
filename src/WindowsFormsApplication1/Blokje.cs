/*
 * Represents one placed brick with a float position, a color and an id, backed by two DrawObject
 * instances built from the block and spiral GDB models at construction. Draw renders both, and
 * UpdatePositionandColor pushes the current coordinates, converted color and selection flag into
 * both, so callers change x, y, z, kleur or selected and then call it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using LibLegoRacers;
using Microsoft.Xna.Framework;

namespace WindowsFormsApplication1
{
    public class Blokje
    {
        public float x;
        public float y;
        public float z;
        /// <summary>
        /// Values are cast by number to Brick.BrickColor, so each color here maps to the member
        /// with the same number, not the same name.
        /// </summary>
        public enum BrickColor
        {
            None = 9999,
            White = 0,
            Blue = 44,
            Yellow = 43,
            Red = 42,
            Green = 45

        };

        public BrickColor kleur;
        public int id;
        public bool selected;

        public Vector3 getPositioninHundreds
        {
            get
            {
                // Divides each coordinate by 10, so x = 250 gives 25.
                return new Vector3(x / 10, y / 10, z / 10);
            }
        }

        public Vector3 getPosition
        {
            get
            {
                return new Vector3(x, y, z);
            }
        }

        public List<DrawObject> drawobject = new List<DrawObject>();

        public Blokje(BrickColor _kleur, float _x, float _y, float _z, int _id, GDB block, GDB spiral)
        {

            kleur = _kleur;
            x = _x;
            y = _y;
            z = _z;
            id = _id;

            drawobject.Add(new DrawObject(block, (Brick.BrickColor)kleur, x, y, z));
            drawobject.Add(new DrawObject(spiral, (Brick.BrickColor)kleur, x, y, z));
            
        }



        public void Draw(GraphicsDevice g, BasicEffect e)
        {
            // Index 0 holds the block model and index 1 the spiral, in the order the constructor
            // added them.
            drawobject[0].Draw(g);
            drawobject[1].Draw(g);

        }
        public void UpdatePositionandColor()
        {
            drawobject[0].UpdatePositionandColor(getPosition, Formules.fromBrickColorToXnaColor((Brick.BrickColor)kleur), selected);
            drawobject[1].UpdatePositionandColor(getPosition, Formules.fromBrickColorToXnaColor((Brick.BrickColor)kleur), selected);
        }



    }
}
