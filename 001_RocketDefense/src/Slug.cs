/*
 * Defines a slug, a weapon that falls at twice its given speed, dealing 25 damage and worth 50
 * points.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Rocket_Defense
{
    class Slug : SpaceWeapon
    {
        /// <summary>
        /// For example, a speed of 3 makes it fall 6 units per Update.
        /// </summary>
        public Slug(Vector2 position, float width, float height, float speed) :
            base(position, width, height, speed * 2)      // slug goes 2x faster
        {
            _damage = 25;
            _points = 50;
        }
    }
}
