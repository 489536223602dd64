using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Rocket_Defense
{
    class Explosion : SpaceObject
    {
        private const int   _EXPSIZE = 64;              // size of the one explosion frame
        private const int   _INTERVAL = 100;            // milliseconds until update
        private const int   _TOTALEXPFRAMES = 16;

        private int _currentFrame;
        private int _timeSinceLastFrame;

        private Rectangle   _expRect;

        public Explosion(Vector2 position):             // doesn't need any other parameters
            base(position)
        {
            _currentFrame = 0;
            _timeSinceLastFrame = 0;

            // The sheet is one row of 64x64 frames; frame n starts at x = n * 64.
            _expRect = new Rectangle(_currentFrame * _EXPSIZE, 0, _EXPSIZE, _EXPSIZE);      // sets to first (0,0) and sizes at 64 x 64
        }

        // accesor/mutator methods

        public int CurrentFrame
        {
            get { return _currentFrame; }
            set { _currentFrame = value; }
        }

        public Rectangle ExplosionRect
        {
            get { return _expRect; }
            set { _expRect = value; }
        }

        // checks that animation is at the last set of pixels
        public bool atLastFrame()
        {
            // Frames run from 0 to 15; frame 16 is past the sheet, so the explosion should be
            // removed then, not drawn.
            return (CurrentFrame >= _TOTALEXPFRAMES);
        }


        // updates the next set of pixels
        public void Update(GameTime gameTime)
        {
            _timeSinceLastFrame += gameTime.ElapsedGameTime.Milliseconds;       // current elapsed time since last Update (16 - 17 ms)

            // if we've gone past the time to update to the next set of pixels
            if (_timeSinceLastFrame > _INTERVAL)
            {
                // Subtracting instead of zeroing carries the leftover time forward. For example,
                // with 17 ms frames, 102 ms advances one frame and keeps 2 ms.
                _timeSinceLastFrame -= _INTERVAL;           // subtract the time from the current time so it doesn't aggregate
                _currentFrame++;                            // increment frame for next pixels
                // The frame only moves when more than 100 ms have built up, so a long frame still
                // moves at most one picture per Update.
                _expRect.X = _currentFrame * _EXPSIZE;
            }
        }
    }
}
