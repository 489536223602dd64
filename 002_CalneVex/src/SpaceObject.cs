/*
 * Holds the shared state of a game object in XNA's 2D space: a position, a speed, a depth, and a
 * width and height, all exposed through plain get/set properties. The constructors chain through
 * the width-and-height overload, so each one sets only its own extra field. Any field a
 * constructor does not receive keeps its default of zero.
 */
using Microsoft.Xna.Framework;

namespace CalneVex
{
    class SpaceObject
    {
        protected Vector2 _position;
        protected float _speed;
        protected float _depth;

        protected float _height, _width;


        public SpaceObject()
        {
            
        }
        /// <summary>
        /// Goes through the depth, speed and size overloads in turn before this body sets position,
        /// so all five fields end up set.
        /// </summary>
        public SpaceObject(Vector2 position,float width,float height,float speed,float depth):this(width,height,speed,depth)
        {
            _position = position;
        }
        public SpaceObject(Vector2 position, float width, float height, float speed) : this(width, height, speed)
        {
            _position = position;
        }
        public SpaceObject(Vector2 position, float width, float height) : this(width, height)
        {
            _position = position;
        }
        public SpaceObject(float width,float height,float speed,float depth):this(width,height,speed)
        {
            _depth = depth;
        }
        public SpaceObject(float width, float height, float speed):this(width,height)
        {
            _speed = speed;
        }
        public SpaceObject(float width, float height)
        {
            _height = height;
            _width = width;
        }
        /// <summary>
        /// Does not chain, so size, speed and depth stay zero.
        /// </summary>
        public SpaceObject(Vector2 position)
        {
            _position = position;
        }

        public Vector2 position
        {
            get { return _position; }
            set { _position = value; }
        }

        public float depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public float height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float width
        {
            get { return _width; }
            set { _width = value; }
        }
    }
}
