/*
 * Defines a bomb that falls straight down by its speed on each Update, dealing 50 damage and worth
 * 25 points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Rocket_Defense
{
    class Bomb : SpaceWeapon
    {
        public Bomb(Vector2 position, float width, float height, float speed) : 
            base(position, width, height, speed)
        {
            // Ship subtracts this from a bunker's health on a hit.
            _damage = 50;
            _points = 25;

        }

        // inherits update method;

    }
}
