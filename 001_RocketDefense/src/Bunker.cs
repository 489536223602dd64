using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Rocket_Defense
{
    /// <summary>
    /// A bunker's health starts at 1000 and only goes down; the weapons' Damage values are
    /// subtracted from it.
    /// </summary>
    class Bunker : SpaceWeapon
    {
        protected const float    _MAXHEALTH = 1000;    // maximum

        protected Vector2   _drawPos;                // pos of center where launching rockets from

        // start with only a position, dimensions are predetermined. Set max health
        public Bunker(Vector2 position, float width, float height):      // width and height should default to 50,50
            base(new Vector2(position.X - width / 2, position.Y - height / 4), width, height)
        {
            // The base position is shifted left by half the width and up by a quarter of the
            // height, so the collision box is centred on the given point; DrawPos keeps that
            // point.
            _drawPos = position;
            _health = _MAXHEALTH;
        }

        // mutator and accessor methods not mentioned above

        public Vector2 DrawPos
        {
            get { return _drawPos; }
            set { _drawPos = value; }
        }

        // get the percent left in health to calculate offset image rect for draw
        public float GetHealthPercent()
        {
            // Gives a fraction from 1 down to 0, or below 0 once damage overshoots. For example,
            // 750 health gives 0.75.
            return _health / _MAXHEALTH;
        }

        // if current health is greater than 0 return true
        public bool Exists()
        {
            // A bunker at exactly 0 health counts as destroyed.
            if (Health > 0)
                return true;
            return false;
        }
    }
}
