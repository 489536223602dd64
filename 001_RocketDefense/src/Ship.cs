using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Rocket_Defense
{
    class Ship : SpaceWeapon
    {
        /// <summary>
        /// Y value at which falling weapons count as hitting the ground and explode.
        /// </summary>
        private const int _GROUND = 620;
        private int _direction;          // direction to move in
        private const float _MAXHEALTH = 1000;
        static float _yOffset = 100;    // the spawn height of the ship

        private const int _MAXBOMBS = 25;
        private const int _MAXSLUGS = 10;
        private const int _MAXMISSILES = 5;
        private const int _COUNTERINTERVAL = 5;

        /// <summary>
        /// Each delay is a budget worn down by a random 0 to 4 per launch attempt; when it goes
        /// below 0 one weapon fires and the budget refills.
        /// </summary>
        private const float _BDELAY = 50;
        private const float _SDELAY = 100;
        private const float _MDELAY = 125;

        /// <summary>
        /// Weapons are only considered every 6 frames, because the launch fires when the counter
        /// passes below 0 after counting down from 5.
        /// </summary>
        private int _counter = _COUNTERINTERVAL;            // counter to delay launching weapons
        private float _bombDelay = _BDELAY;
        private float _slugDelay = _SDELAY;
        private float _missileDelay = _MDELAY;

        private float _bombWidth;
        private float _bombHeight;

        private float _slugWidth;

        private float _missileWidth;
        private float _missileHeight;

        private Random rand = new Random();

        private float _shipYOffset;            // y-value offset from the final y - height position

        private List<Bomb> _bombList = new List<Bomb>();
        private List<Slug> _slugList = new List<Slug>();
        private List<Missile> _missileList = new List<Missile>();

        private List<Explosion> _expList = new List<Explosion>();
        private List<Bunker> _bunkerList = new List<Bunker>();

        // with a position, direction, depth, speed, and dimensions
        public Ship(Vector2 pos, int direction, float depth, float speed, List<Vector2> dimensions) :
            base(new Vector2(pos.X, pos.Y - _yOffset), dimensions[0].X, dimensions[0].Y, speed, depth)
        {
            _direction = direction;
            _points = _MAXHEALTH;                          // 1000 points in ship health
            _health = _MAXHEALTH;

            // Starting at 100 and stopping only below 0, the ship moves down 101 pixels in total.
            _shipYOffset = _yOffset;                     // NOTE***** used to build the ship into the window

            _bombWidth = dimensions[1].X;
            _bombHeight = dimensions[1].Y;

            _slugWidth = dimensions[2].X;

            _missileWidth = dimensions[3].X;
            _missileHeight = dimensions[3].Y;
        }

        // with lists of weapons. Used by children for updating stats
        public Ship(Vector2 pos, int direction, float depth, float speed, List<Bomb> bombList, List<Slug> slugList, List<Missile> missileList, List<Explosion> expList, List<Vector2> dimensions):
            this(pos, direction, depth, speed, dimensions)
        {
            // These lists are shared, not copied, so the caller sees every add and remove made
            // here.
            _bombList = bombList;
            _slugList = slugList;
            _missileList = missileList;
            _expList = expList;

        }

        // lists for the ship to update weapon lists in game manager
        public List<Bomb> GetBombList() { return _bombList; }
        public List<Slug> GetSlugList() { return _slugList; }
        public List<Missile> GetMissileList() { return _missileList; }
        public List<Explosion> GetExpList() { return _expList; }


        // accessor/mutator methods

        public int Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public void Update(GameTime gameTime, List<Bunker> bunkerList)
        {
            // Bunkers must be set before weapons move, because collision and targeting read this
            // list.
            _bunkerList = bunkerList;
            UpdateShipLocation();
            UpdateWeaponPositions();
            UpdateExplosions(gameTime);
            LaunchWeapons();
        }

        // move the ship and boost the ship into view from starting altitude
        public void UpdateShipLocation()
        {
            // if ship has moved off to the left side
            if (_position.X <= 0 - _width * 0.33f)
                _direction = 1;        // switch direction of movement

            // if ship has move off to right side
            if (_position.X >= 1280 - _width * 0.66f)
                _direction = -1;


            if(_shipYOffset >= 0) // while there's still offset from last update
            {
                _position.Y += 1;         // position should go down by 1 for each frame until at actual value. Then stop
                _shipYOffset--;          // subtract one from the offset.
            }

            // Direction is expected to be 1 or -1, so the horizontal step is exactly the speed.
            _position.X += _direction * _speed;         // increment position by direction unless above to go the other way
        }

        // Again let the explosion update its own members
        public void UpdateExplosions(GameTime gameTime)
        {
            for (int i = 0; i < _expList.Count; i++)
            {
                _expList[i].Update(gameTime);
                if (_expList[i].atLastFrame())      // if the set of pixels is at its last set, remove
                    _expList.RemoveAt(i--);
            }
        }

        // every couple of updates launch the weapons
        public void LaunchWeapons()
        {
            // random delays for each kind of weapon
            if (_counter < 0)           
            {
                LaunchBombs(rand.Next(5));
                LaunchSlugs(rand.Next(5));
                LaunchMissiles(rand.Next(5));
                _counter = _COUNTERINTERVAL;
            }
            _counter--;
        }

        // once the delay has run out, fire a missile at a base chosen by the position of the ship
        public void LaunchMissiles(int delay)
        {
            _missileDelay -= delay;
            if ((_missileList.Count < _MAXMISSILES) && (_missileDelay < 0))     // if there are fewer than 5 missiles and we waited for the delay
            {
                // Missiles launch from just left of the ship's horizontal centre at its bottom
                // edge, aimed at the bunker picked when they are fired.
                _missileList.Add(new Missile(new Vector2(Position.X + _width * 0.47f, Position.Y + _height), TargetBase(), _missileWidth, _missileHeight, Speed));
                _missileDelay = _MDELAY;
            }
        }

        public void LaunchSlugs(int delay)
        {
            _slugDelay -= delay;
            if ((_slugList.Count < _MAXSLUGS) && (_slugDelay < 0))
            {
                // The slug's width is used for both its width and height, so its hitbox is square.
                _slugList.Add(new Slug(new Vector2(Position.X + _width * 0.47f, Position.Y + _height), _slugWidth, _slugWidth, Speed));
                _slugDelay = _SDELAY;
            }
        }

        public void LaunchBombs(int delay)
        {
            _bombDelay -= delay;
            if ((_bombList.Count < _MAXBOMBS) && (_bombDelay < 0))
            {
                _bombList.Add(new Bomb(new Vector2(Position.X + _width * 0.47f, Position.Y + 0.66f * _height), _bombWidth, _bombHeight, Speed));
                _bombDelay = _BDELAY;
            }
        }

        /// <summary>
        /// Needs at least three bunkers ordered left to right. It picks the one under the ship's
        /// third of the screen, then falls back to the others; if none remain it still returns one.
        /// </summary>
        public Vector2 TargetBase()
        {
            if (Position.X < 300)
            {
                if (_bunkerList[0].Exists()) return _bunkerList[0].DrawPos;
                else if (_bunkerList[1].Exists()) return _bunkerList[1].DrawPos;
                else return _bunkerList[2].DrawPos;
            }
            else if (Position.X < 625)
            {
                if (_bunkerList[1].Exists()) return _bunkerList[1].DrawPos;
                else if (_bunkerList[2].Exists()) return _bunkerList[2].DrawPos;
                else return _bunkerList[0].DrawPos;
            }
            else 
            {
                if (_bunkerList[2].Exists()) return _bunkerList[2].DrawPos;
                else if (_bunkerList[1].Exists()) return _bunkerList[1].DrawPos;
                else return _bunkerList[0].DrawPos;
            }
        }

        // checks if the weapon collides with any of the bunkers passed
        public bool CollidesWithBunker(SpaceWeapon sw)
        {
            // Only the first live bunker hit takes damage, and destroyed bunkers let weapons pass
            // through to the ground.
            for (int i = 0; i < _bunkerList.Count(); i++)
                if (sw.Collides(_bunkerList[i]) && _bunkerList[i].Exists())
                {
                    _bunkerList[i].Health -= sw.Damage;
                    return true;
                }

            return false;
        }

        // add the children lists to the ships own list so that they are all updated together
        public void AddLists(List<Bomb> bombList, List<Slug> slugList, List<Missile> missileList, List<Explosion> expList)
        {
            // Adds the items themselves, so the same weapon objects are then held in both lists.
            _bombList.AddRange(bombList);
            _slugList.AddRange(slugList);
            _missileList.AddRange(missileList);
            _expList.AddRange(expList);
        }


        //*******************************************
        // Update everything weapon related
        //*******************************************
        public void UpdateWeaponPositions() 
        {
            for (int i = 0; i < _bombList.Count; i++)               // count through every bomb object
            {
                _bombList[i].Update();                              // first update the position of the bombs
                if (CollidesWithBunker(_bombList[i]))               // if it hits one of the bunkers
                {
                    _expList.Add(new Explosion(new Vector2(_bombList[i].Position.X - _bombWidth, _bombList[i].Position.Y)));        // create an explosion at that position
                    _bombList.RemoveAt(i--);                        // remove the bomb
                }
                else if (_bombList[i].Position.Y >= _GROUND)        // or if it hits the ground
                {                                                   // create an explosion and remove the bomb
                    _expList.Add(new Explosion(new Vector2(_bombList[i].Position.X - _bombWidth, _bombList[i].Position.Y)));
                    _bombList.RemoveAt(i--);
                }
            }

            // Same method as bombs for slugs
            for (int i = 0; i < _slugList.Count; i++)
            {
                _slugList[i].Update();
                if (CollidesWithBunker(_slugList[i]))
                {
                    _expList.Add(new Explosion(new Vector2(_slugList[i].Position.X - _slugWidth / 2, _slugList[i].Position.Y)));
                    _slugList.RemoveAt(i--);
                }
                else if (_slugList[i].Position.Y >= _GROUND)
                {
                    _expList.Add(new Explosion(new Vector2(_slugList[i].Position.X - _slugWidth / 2, _slugList[i].Position.Y)));
                    _slugList.RemoveAt(i--);
                }
            }
            // Same method as bombs for missiles
            for (int i = 0; i < _missileList.Count; i++)
            {
                _missileList[i].Update();
                if (CollidesWithBunker(_missileList[i]))
                {
                    // Explosions are shifted left by a different amount for each weapon type to
                    // line the 64-pixel effect up with the sprite.
                    _expList.Add(new Explosion(new Vector2(_missileList[i].Position.X - _missileWidth*2, _missileList[i].Position.Y)));
                    _missileList.RemoveAt(i--);
                }
                else if (_missileList[i].Position.Y >= _GROUND)
                {
                    _expList.Add(new Explosion(new Vector2(_missileList[i].Position.X - _missileWidth*2, _missileList[i].Position.Y)));
                    _missileList.RemoveAt(i--);
                }
            }
        }
    }
}
