using Microsoft.Xna.Framework;

namespace CalneVex
{
    //basic slug class (only slug for now, but there is always room for more)
    class Slug : SpaceWeapon
    {
        /// <summary>
        /// The speed is doubled before it reaches the base class, so a slug moves twice as fast as
        /// the speed passed in.
        /// </summary>
        public Slug(Vector2 position, float width, float height, float speed) : base(position, width, height, 2 * speed)
        {
            _damage = 25;
            _points = 50;
        }
    }
}
