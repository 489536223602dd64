/*
 * A base class for game objects with damage, points and health. It adds an axis-aligned box
 * overlap test and a default per-frame movement. Each constructor only forwards its arguments to
 * SpaceObject.
 */
using Microsoft.Xna.Framework;

namespace CalneVex
{
    class SpaceWeapon : SpaceObject
    {
        protected float _damage;
        protected float _points;
        protected float _health;

        public SpaceWeapon() : base()
        {
        }

        public SpaceWeapon(float depth, float speed) : base(0, 0, speed, depth)
        {
        }

        public SpaceWeapon(Vector2 position, float width, float height) : base(position, width, height)
        {
        }

        public SpaceWeapon(Vector2 position, float width, float height, float speed) : base(position, width, height, speed)
        {
        }

        public SpaceWeapon(Vector2 position, float width, float height, float speed, float depth) : base(position, width, height, speed, depth)
        {
        }

        public float damage
        {
            get { return _damage; }
            set { _damage = value; }
        }

        public float points
        {
            get { return _points; }
            set { _points = value; }
        }

        public float health
        {
            get { return _health; }
            set { _health = value; }
        }

        public bool collides(SpaceWeapon sw)
        {
            // The comparisons are strict, so boxes that only share an edge do not collide: a box
            // at X 0 with width 10 does not hit one at X 10, because 10 > 10 is false.
            return (position.X + width > sw.position.X && position.X < sw.position.X + sw.width)
                && (position.Y + height > sw.position.Y && position.Y < sw.position.Y + sw.height);
        }

        public virtual void update()
        {
            // Moves straight down the screen by speed on each call. Rocket overrides this to move
            // along its own direction.
            _position.Y += _speed;
        }
    }
}
