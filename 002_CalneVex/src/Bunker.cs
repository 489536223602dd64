/*
 * A bunker target that starts at 1000 health and counts as existing only while its health stays
 * above zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CalneVex
{
    class Bunker : SpaceWeapon
    {
        // Max health stuff
        protected const float _MAXHEALTH = 1000;

        // Positional stuff
        protected Vector2 _drawPos;

        /// <summary>
        /// The base position is moved half a width left and a quarter height up from pos, and pos
        /// is kept as drawPos; pos (200, 600) at 100 by 80 gives (150, 580).
        /// </summary>
        public Bunker(Vector2 pos, float width, float height)
            : base(new Vector2(pos.X - width / 2, 
                                pos.Y - height / 4),
                                width,
                                height)
        {
            _drawPos = pos;
            _health = _MAXHEALTH;
        }

        public Vector2 drawPos { get { return _drawPos; } 
            set { _drawPos = value; } }

        public float getHealthPercent()
        {
            return _health / _MAXHEALTH;
        }

        public bool exists()
        {
            if (health > 0) return true;
            else return false;
        }
    }
}
