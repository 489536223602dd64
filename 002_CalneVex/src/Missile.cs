using System;
using Microsoft.Xna.Framework;

namespace CalneVex
{
    /// <summary>
    /// Homing projectile that steers toward a fixed target point on every update.
    /// </summary>
    class Missile : SpaceWeapon
    {
        // Target position holder and angle
        private Vector2 _tPosition;
        private Vector2 _motion;
        private float _angle = 0;

        /// <summary>
        /// The target is fixed at launch; moving the bunker later does not retarget the missile.
        /// </summary>
        public Missile(Vector2 position, Vector2 tPosition, float width, float height, float speed)
            : base(position, width, height, speed)
        {
            _tPosition = tPosition;
            _damage = 100;
            _points = 100;
        }

        public Vector2 targetPosition { get { return _tPosition; } set { _tPosition = value; } }

        public float angle { get { return _angle; } set { _angle = value; } }

        /// <summary>
        /// A missile that sits exactly on its target stays there: a zero vector is not normalized,
        /// since that would give NaN components.
        /// </summary>
        public override void update()
        {
            _motion = _tPosition - _position;
            if (_motion != Vector2.Zero) _motion.Normalize();
            _position += _motion * speed;
            float x = _tPosition.X - _position.X;
            float y = _tPosition.Y - _position.Y;
            // Atan2(-x, y) gives 0 when the target is straight below, for a sprite whose resting
            // orientation points down.
            angle = (float)Math.Atan2(-x, y);
        }
    }
}
