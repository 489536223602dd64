using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Rocket_Defense
{
    class Missile : SpaceWeapon
    {
        private Vector2 _tPosition;         // Target Position of the center of the bunker
        private Vector2 _motion;            // Distance from target times speed
        private float _angle;               // angle of the tip of the missile

        // constructor with target position for where to shoot
        public Missile(Vector2 position, Vector2 tPosition, float width, float height, float speed)
            : base(position, width, height, speed)
        {
            _tPosition = tPosition;
            _damage = 100;
            _points = 100;
            _angle = 0;                 
        }

        // accesssor/mutator methods not mentioned above
        public Vector2 TargetPosition
        {
            get { return _tPosition; }
            set { _tPosition = value; }
        }

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }


        //override for tracking missile
        public override void Update()
        {
            // The heading is worked out again every frame toward the stored target, so the missile
            // turns as it flies.
            _motion = _tPosition - _position;           // get the distance we need to go towards the goal
            if (_motion != Vector2.Zero)                // a missile on its target stays there
                _motion.Normalize();

            _position += _motion * Speed;               // go the distance towards the goal

            // get current angle, use atan2
            float x = _tPosition.X - _position.X;
            float y = _tPosition.Y - _position.Y;
            // Atan2(-x, y) measures the angle from straight down to match the sprite. For example,
            // a target directly below gives 0.
            Angle = (float)Math.Atan2(-x, y);             // x is negated because the image is mirrored

        }
    }
}
