/*
 * Holds the shared state of an object in space: a position, a width and height, a speed and a
 * depth, all exposed through read-write properties with no checks. The constructors chain from
 * longer overloads to shorter ones, each setting one more field. Any field an overload does not
 * take keeps its default of zero.
 */
using Microsoft.Xna.Framework;

namespace Rocket_Defense
{
    class SpaceObject
    {
        //instance variables
        protected Vector2 _position;
        protected float   _speed;
        protected float   _depth,
                          _height,
                          _width;

        //Constructors
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SpaceObject(Vector2 position, float width, float height, float speed, float depth)
            : this(width, height, speed, depth)
        {
            // Runs after the chained (width, height, speed, depth) constructor has already set the
            // other four fields.
            _position = position;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SpaceObject(Vector2 position, float width, float height, float speed)
            : this(width, height, speed)
        {
            _position = position;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SpaceObject(Vector2 position, float width, float height)
            : this(width, height)
        {
            _position = position;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SpaceObject(float width, float height, float speed, float depth)
            : this(width, height, speed)
        {
            // Depth is set only by this overload and the position overload that chains to it;
            // every other constructor leaves it at zero.
            _depth = depth;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SpaceObject(float width, float height, float speed)
            : this(width, height)
        {
            _speed = speed;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SpaceObject(float width, float height)
        {
            _height = height;
            _width = width;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public SpaceObject(Vector2 position)
        {
            // Does not chain to the size constructors, so width, height, speed and depth all stay
            // zero.
            _position = position;
        }
        #endregion

        //Properties
        #region Properties
        public Vector2 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Stored as given, with no range enforced by this class.
        /// </summary>
        public float Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }

        public float Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }
        #endregion
    }
}
