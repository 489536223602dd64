/*
 * An enemy ship that first sinks into place, then sweeps across a 1280-pixel field, dropping
 * bombs, slugs and targeted missiles at the bunkers. Each update moves the ship and steps every
 * live projectile. Projectiles that hit a bunker or the ground become explosions, and explosions
 * are aged and dropped. Every seventh update, the ship tries to launch one weapon of each kind.
 * The bunker list given to update serves both collision checks and targetBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace CalneVex
{
    class Ship : SpaceWeapon
    {
        private const int GROUND = 620;
        private const float _MAXHEALTH = 1000;
        private const int _MAXBOMBS = 25;
        private const int _MAXSLUGS = 10;
        private const int _MAXMISSILES = 5;
        /// <summary>
        /// _counter is reset to this, and launches are tried only once it drops below zero, so with
        /// 5 they are tried on every seventh update.
        /// </summary>
        private const int _ICOUNTER = 5;
        /// <summary>
        /// A launcher fires only when its delay is below zero, and each attempt subtracts the
        /// caller's delay. With 50 and a delay of 10, the delay runs 50, 40, 30, 20, 10, 0, then
        /// -10, so the weapon fires on every seventh attempt.
        /// </summary>
        private const float _BDELAY = 50;
        private const float _SDELAY = 50;
        private const float _MDELAY = 50;
        /// <summary>
        /// This is static so the base constructor call can use it. The ship starts 100 pixels above
        /// pos and sinks one pixel per update while _shipYOffset counts 100 down to 0, ending at
        /// pos.Y + 1 after 101 updates.
        /// </summary>
        private static float _yOffset = 100;

        // Ship speeds and counters
        private int _direction;
        private int _counter;
        private float _bombDelay;
        private float _slugDelay;
        private float _missileDelay;

        // Ship dimensions and such and such
        private float _bombWidth;
        private float _bombHeight;
        private float _slugWidth;

        private float _missileWidth;
        private float _missileHeight;
        private float _shipYOffset;

        // Big list it is
        private List<Bomb> _bombList = new List<Bomb>();
        private List<Slug> _slugList = new List<Slug>();
        private List<Missile> _missileList = new List<Missile>();
        private List<Explosion> _expList = new List<Explosion>();
        private List<Bunker> _bunkerList = new List<Bunker>();

        /// <summary>
        /// dimensions is read by index: 0 for the ship, 1 for bombs, 2 for slugs (X only), and 3
        /// for missiles, so it needs at least four entries.
        /// </summary>
        public Ship(Vector2 pos, int direction, float depth, float speed, List<Vector2> dimensions)
            : base(new Vector2(pos.X, pos.Y - _yOffset), dimensions[0].X, dimensions[0].Y, speed, depth)
        {
            _direction = direction;
            _points = _MAXHEALTH;
            _health = _MAXHEALTH;
            _bombDelay = _BDELAY;
            _slugDelay = _SDELAY;
            _missileDelay = _MDELAY;
            _counter = _ICOUNTER;
            _shipYOffset = _yOffset;
            _bombWidth = dimensions[1].X;
            _bombHeight = dimensions[1].Y;
            _slugWidth = dimensions[2].X;
            _missileWidth = dimensions[3].X;
            _missileHeight = dimensions[3].Y;
        }

        /// <summary>
        /// Swaps in the given lists after the first constructor runs, so the ship adds to and
        /// removes from the caller's own lists.
        /// </summary>
        public Ship(Vector2 pos, int direction, float depth, float speed, List<Bomb> bombList, List<Slug> slugList, List<Missile> missileList, 
            List<Explosion> expList, List<Vector2> dimensions)
            : this(pos, direction, depth, speed, dimensions)
        {
            _bombList = bombList;
            _slugList = slugList;
            _missileList = missileList;
            _expList = expList;
        }

        public List<Bomb> getBombList() { return _bombList; }

        public List<Slug> getSlugList() { return _slugList; }

        public List<Missile> getMissileList() { return _missileList; }

        public List<Explosion> getExpList() { return _expList; }

        public int direction { get { return _direction; } set { _direction = value; } }

        public void update(int delay, GameTime gameTime, List<Bunker> bunkerList)
        {
            // Kept for collidesWithBunker and targetBase; targetBase reads entries 0 to 2, so at
            // least three bunkers are needed.
            _bunkerList = bunkerList;

            // If you're out of bounds, it turns around.
            if (_position.X <= 0 - (_width * 0.33f)) _direction = 1;
            // The bounds are fractions of the ship's width, so it overhangs the edges; at width
            // 150 it turns right at X <= -49.5 and left at X >= 1181.
            if (_position.X >= 1280 - (_width * 0.66f)) _direction = -1;
            if (_shipYOffset >= 0)
            {
                _position.Y += 1;
                _shipYOffset--;
            }
            _position.X += _direction * _speed;

            // We update individually the lists of misiles, bombs, slugs
            for (int i = 0; i < _bombList.Count; i++)
            {
                // RemoveAt(i--) makes the loop revisit index i, which now holds the next item. A
                // bunker hit is checked before the ground, and both cases leave an explosion
                // shifted left by one bomb width.
                _bombList[i].update();
                // We are destroyed.
                if (collidesWithBunker(_bombList[i]))
                {
                    _expList.Add(new Explosion(new Vector2(_bombList[i].position.X - _bombWidth, _bombList[i].position.Y)));
                    _bombList.RemoveAt(i--);
                }
                else if (_bombList[i].position.Y >= GROUND)
                {
                    _expList.Add(new Explosion(new Vector2(_bombList[i].position.X - _bombWidth, _bombList[i].position.Y)));
                    _bombList.RemoveAt(i--);
                }
            }
            for (int i = 0; i < _slugList.Count; i++)
            {
                _slugList[i].update();
                // We are destroyed.
                if (collidesWithBunker(_slugList[i]))
                {
                    // Slug explosions are shifted left by half a slug width.
                    _expList.Add(new Explosion(new Vector2(_slugList[i].position.X - (_slugWidth / 2), _slugList[i].position.Y)));
                    _slugList.RemoveAt(i--);
                }
                else if (_slugList[i].position.Y >= GROUND)
                {
                    _expList.Add(new Explosion(new Vector2(_slugList[i].position.X - (_slugWidth / 2), _slugList[i].position.Y)));
                    _slugList.RemoveAt(i--);
                }
            }
            for (int i = 0; i < _missileList.Count; i++)
            {
                _missileList[i].update();
                // We are destroyed.
                if (collidesWithBunker(_missileList[i]))
                {
                    // Missile explosions are shifted left by twice the missile width.
                    _expList.Add(new Explosion(new Vector2(_missileList[i].position.X - (_missileWidth * 2), _missileList[i].position.Y)));
                    _missileList.RemoveAt(i--);

                }
                else if (_missileList[i].position.Y >= GROUND)
                {
                    _expList.Add(new Explosion(new Vector2(_missileList[i].position.X - (_missileWidth * 2), _missileList[i].position.Y)));
                    _missileList.RemoveAt(i--);
                }
            }
            for (int i = 0; i < _expList.Count; i++)
            {
                _expList[i].update(gameTime);
                // An explosion is dropped once its frame reaches 16.
                if (_expList[i].frame >= 16) _expList.RemoveAt(i--);
            }
            // Launches are tried only here. A full list does not stop the delay from falling, so
            // the ship fires as soon as a slot frees.
            if (_counter < 0)
            {
                launchBombs(delay);
                launchSlugs(delay);
                launchMissiles(delay);
                _counter = _ICOUNTER;
            }
            _counter--;
        }

        public void launchMissiles(int delay)
        {
            // Fires when fewer than five missiles are live and the delay is below zero. The
            // missile leaves the ship's bottom edge near its centre, aimed at targetBase's pick.
            if (!(_missileList.Count >= _MAXMISSILES || (_missileDelay >= 0)))
            {
                _missileList.Add(new Missile(new Vector2(position.X + _width * .47f, position.Y + _height),
                    targetBase(),
                    _missileWidth,
                    _missileHeight,
                    _speed));
                _missileDelay = _MDELAY;
            }
            _missileDelay -= delay;
        }

        public void launchSlugs(int delay)
        {
            if (!(_slugList.Count >= _MAXSLUGS || (_slugDelay >= 0)))
            {
                // Slugs use the slug width for both sides.
                _slugList.Add(new Slug(new Vector2(position.X + _width * .47f, position.Y + _height),
                                _slugWidth,
                                _slugWidth,
                                _speed));
                _slugDelay = _SDELAY;
            }
            _slugDelay -= delay;
        }

        public void launchBombs(int delay)
        {
            if (!(_bombList.Count >= _MAXBOMBS || _bombDelay >= 0))
            {
                // Bombs leave two thirds of the way down the ship, and up to 25 may be live.
                _bombList.Add(new Bomb(new Vector2(position.X + _width * .47f, position.Y + (_height * .66f)),
                                        _bombWidth,
                                        _bombHeight,
                                        speed));
                _bombDelay = _BDELAY;
            }
            _bombDelay -= delay;
        }

        // Method targetBase that finds the coords of a random base if present
        public Vector2 targetBase()
        {
            // The choice depends on the ship's X. Below 300 the order is bunker 0, 1, 2; below 625
            // it is 1, 2, 0; otherwise it is 2, 1, 0. The last choice is returned even if
            // destroyed, so at X 400 with bunkers 1 and 2 gone, bunker 0 is the target.
            if (position.X < 300)
            {
                if (_bunkerList[0].exists()) return _bunkerList[0].drawPos;
                if (_bunkerList[1].exists()) return _bunkerList[1].drawPos;
                else return _bunkerList[2].drawPos;
            }
            if (position.X < 625)
            {
                if (_bunkerList[1].exists()) return _bunkerList[1].drawPos;
                if (_bunkerList[2].exists()) return _bunkerList[2].drawPos;
                else return _bunkerList[0].drawPos;
            }
            if (_bunkerList[2].exists()) return _bunkerList[2].drawPos;
            if (_bunkerList[1].exists()) return _bunkerList[1].drawPos;
            else return _bunkerList[0].drawPos;
        }

        public bool collidesWithBunker(SpaceWeapon sw)
        {
            for (int i = 0; i < _bunkerList.Count(); i++)
            {
                // Destroyed bunkers let projectiles pass through. The first live bunker hit takes
                // the damage and the search stops, so one projectile harms at most one bunker, and
                // health can go below zero.
                if (sw.collides(_bunkerList[i]) && _bunkerList[i].exists())
                {
                    _bunkerList[i].health -= sw.damage;
                    return true;
                }
            }
            return false;
        }

        public void addLists(List<Bomb> bombList, List<Slug> slugList, List<Missile> missileList, List<Explosion> expList)
        {
            // Appends rather than replaces, so after the sharing constructor the items also land
            // in the caller's lists.
            _bombList.AddRange(bombList);
            _slugList.AddRange(slugList);
            _missileList.AddRange(missileList);
            _expList.AddRange(expList);
        }
    }
}
