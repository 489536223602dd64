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
    class Rocket : SpaceWeapon
    {
        private const float _LAUNCHDIST = 40;       // distance from center to place rocket when firing
        private const float _PLATEDSPEED = 4;     // speed of this plated rocket after firing
        private const float _ROCKETSPEED = 2;       // speed of the rocket when fired

        protected float _angle;             // angle from range 0pi to 2pi
        private Vector2 _direction;         // motion vector used on each frame and created by the angle variable
        private bool _plated;               // hit bombers?

        // constructor for initial rockets
        public Rocket(Vector2 position, float angle, float width, float height):
            base(position, width, height)   // radius is no longer is used
        {
            _angle = angle;
            // Angle 0 points straight up, because screen Y grows downward; for example, pi/2 gives
            // (1, 0), pointing right.
            _direction = new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));      // my version of x = cosT, y = sinT
            // Starts the rocket 40 pixels out along its heading so it does not appear at the
            // launch centre.
            _position += _LAUNCHDIST * _direction;
            _damage = 100;
            _speed = _ROCKETSPEED;
            _plated = false;
        }

        // constructor for plated bombers
        public Rocket(Vector2 pos, float angle, float width, float height, bool plated):
            this(pos, angle, width, height)
        {
            // This constructor runs after the chained one, so its speed of 4 replaces the launch
            // speed of 2.
            _plated = plated;
            _speed = _PLATEDSPEED;

        }

        // accessor/mutator methods not mentioned above

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }

        public bool Plated
        {
            get { return _plated; }
            set { _plated = value; }
        }


        // add on the motion vector
        public override void Update()
        {
            _position += _direction * _speed;
        }

        // if rocket has moved outside of the window then return
        public bool IsOffScreen()
        {
            if ( (Position.X < 0 || Position.Y < 0) || 
                 (Position.X > 1280 || Position.Y > 720) )
                return true;
            return false;
        }



    }
}
