using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CalneVex
{
    //Basic class for an Explosion
    class Explosion : SpaceObject
    {
        /// <summary>
        /// Frames are 64x64 squares laid out left to right in one row of the texture.
        /// </summary>
        const int _expSize = 64; //dimensions of the frame
        const int _interval = 100; //amount of time each frame remains on screen

        int _currentFrame = 0; //current frame
        int _timeSinceLastFrame = 0; //time since last frame

        /// <summary>
        /// The source rectangle inside the explosion texture for the current frame.
        /// </summary>
        Rectangle _expRect;

        //basic construction for an explosion
        public Explosion(Vector2 position) : base(position) 
        {
            //initialize source rectangle
            _expRect = new Rectangle(_currentFrame * _expSize, 0, _expSize, _expSize);
        }

        //getter setter function for frame
        public int frame
        {
            get
            {
                return _currentFrame;
            }
            set
            {
                _currentFrame = value;
            }
        }

        //getter setter function for explosion rectangle
        public Rectangle explosionRect
        {
            get
            {
                return _expRect;
            }
            set
            {
                _expRect = value;
            }
        }

        //update function that updates individual frames of the explosion after a given time(_interval)
        public void update(GameTime gameTime)
        {
            // At most one frame advances per call. The frame number is never capped here, so it
            // keeps growing past the last frame of the strip.
            _timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds; //advances a frame when the amount of time that has elapsed is greater than
            //the frame interval
            if(_timeSinceLastFrame > _interval)
            {
                // The excess over 100 ms is kept so the frame timing does not drift.
                _timeSinceLastFrame -= _interval;
                _currentFrame++; //iterate frame
                _expRect.X = _currentFrame * _expSize; //set the next source rectangle
            }
        }
    }
}
