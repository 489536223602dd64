/*
 * A projectile that sets damage to 50 and points to 25; the base builds the rest.
 */
using Microsoft.Xna.Framework;

namespace CalneVex
{
    class Bomb : SpaceWeapon
    {
        public Bomb(Vector2 position, float width, float height, float speed)
            : base(position, width, height, speed)
        {
            _damage = 50;
            _points = 25;
        }
    }
}
