/*
 * Serves as the base for the game's weapons, ships and bunkers, adding damage, points and health
 * to SpaceObject. It also adds an axis-aligned box collision test and a default Update that moves
 * the object straight down by its speed. Subclasses set the three fields in their own
 * constructors; Missile and Rocket override Update, while Bomb and Slug keep this one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Rocket_Defense
{
    class SpaceWeapon : SpaceObject
    {
        protected float _damage;        // damage to the target
        protected float _points;        // how many points the user gets when it hits
        /// <summary>
        /// Only Bunker and Ship set this; Ship lowers a bunker's value by the hitting weapon's
        /// Damage.
        /// </summary>
        protected float _health;        // for bunkers

        public SpaceWeapon(float depth, float speed):
            base(0, 0, speed, depth)
        {
        }

        public SpaceWeapon(Vector2 position, float width, float height):
            base(position, width, height)
        {
        }

        public SpaceWeapon(Vector2 position, float width, float height, float speed):
            base(position, width, height, speed)
        {
        }

        public SpaceWeapon(Vector2 position, float width, float height, float speed, float depth) : 
            base(position, width, height, speed, depth)
        {
        }

        public float Damage
        {
            get { return _damage; }
            set { _damage = value; }
        }

        public float Points
        {
            get { return _points; }
            set { _points = value; }
        }

        public float Health
        {
            get { return _health; }
            set { _health = value; }
        }

        //*****************
        // Collision check BOX COLLIDER IGNORING ALPHA VALUES
        //*****************
        public bool Collides(SpaceWeapon sw)
        {
            // Strict comparisons mean boxes whose edges only touch do not collide; e.g. X 0 with
            // width 10 against X 10 gives 10 > 10, which is false.
            if (this.Position.X + this.Width > sw.Position.X &&
                this.Position.X < sw.Position.X + sw.Width &&
                this.Position.Y + this.Height > sw.Position.Y &&
                this.Position.Y < sw.Position.Y + sw.Height)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each of these objects will have to override this method
        /// </summary>
        public virtual void Update()
        {
            // Y grows downward on screen, so a positive speed moves the object toward the ground.
            _position.Y += _speed;              // straight downward
        }       

    }
}
