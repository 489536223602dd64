/*
 * A rocket projectile that flies in a straight line set by its launch angle and tells the caller
 * when it has left a fixed 1280 by 720 area. The direction is computed once in the constructor, so
 * setting angle afterwards does not change its path.
 */
using System;
using Microsoft.Xna.Framework;

namespace CalneVex
{
    class Rocket : SpaceWeapon
    {
        private const float _launchDist = 40.0f;
        protected float _angle;
        private Vector2 _direction;
        private bool _plated = false;

        public Rocket(Vector2 position, float angle, float width, float height)
            : base(position, width, height)
        {
            _angle = angle;
            // Unit direction from an angle in radians: angle 0 gives (0, -1), which points up
            // because screen Y grows downward, and angle pi/2 gives (1, 0), which points right.
            _direction = new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
            // Starts the rocket 40 units ahead along its direction, so at angle 0 it spawns 40
            // above the given position.
            _position += _launchDist * _direction;
            _damage = 100.0f;
            _speed = 2f;
        }

        public Rocket(Vector2 pos, float angle, float width, float height, bool plated)
            : this(pos, angle, width, height)
        {
            _plated = plated;
            // Replaces the speed of 2 set by the chained constructor.
            _speed = 4;
        }

        public float angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        public bool plated
        {
            get { return _plated; }
            set { _plated = value; }
        }

        public override void update()
        {
            // The direction has length 1, so each call moves the rocket exactly speed units.
            _position += _direction * _speed;
        }

        public bool isOffScreen()
        {
            // Tests only the top-left position and ignores width and height.
            return (position.X < 0 || position.Y < 0 || position.X > 1280 || position.Y > 720);
        }
    }
}
