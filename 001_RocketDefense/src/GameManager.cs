/*
 * Runs one game session as a drawable game component. It spawns enemy ships on a timer, fires
 * rockets from three bunker cannons according to gamepad input, resolves hits, keeps the score and
 * draws the whole scene. Each running frame, Update advances the spawn timer, moves rockets,
 * updates every ship against the bunker list and runs two collision passes per ship. The rocket
 * counters, ship list and spawn tuning values are shared state that those passes change as they
 * go. Draw renders from the same lists, and the pause flag only stops the running-frame logic.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
namespace Rocket_Defense
{
    /// <summary>
    /// Initialize resets the counters before base.Initialize triggers LoadContent, which builds the
    /// bunkers and the first two ships. Update and Draw rely on both having run.
    /// </summary>
    public class GameManager : DrawableGameComponent
    {
        /// <summary>
        /// Only Running advances gameplay. While Paused, Update still polls the pad so that Start
        /// can resume, and Draw adds an overlay.
        /// </summary>
        private enum GameState { Running, Paused }
        private GameState currentGameState;
        /// <summary>
        /// Caps numShips, the count of ships ever created, not the ships now alive. Draw also uses
        /// it as the 100-pixel vertical offset of each health bar.
        /// </summary>
        private const float MAXSHIPS = 100;
        /// <summary>
        /// Caps the rockets in flight at once; RemoveRocket frees a slot by decrementing the
        /// matching counter.
        /// </summary>
        private const int MAXPLATEDROCKETS = 5, MAXROCKETS = 15;
         //declare one variables for each component you’re going to create.
        private SpriteBatch spriteBatch;
       //textures
        private Texture2D shipTexture, bombTexture, slugTexture, missileTexture, explosionTexture, cannonTexture, rocketTexture, bunkerTexture, healthTexture, healthBorderTexture,
            pRocketTexture, scoreTexture, pauseTexture;
        //fonts
        private SpriteFont font;
        //audio
        private AudioEngine audioEngine;
        /// <summary>
        /// The wave and sound banks are only assigned. Playing cues goes through soundBank, which
        /// needs the engine updated each frame.
        /// </summary>
        private WaveBank waveBank;
        private SoundBank soundBank;
        //controller states
        private GamePadState prevPadState, gamepadState;
        //depths
        private float weaponDepth;
        /// <summary>
        /// The sprite batch sorts FrontToBack, so a larger depth draws later and on top. Text and
        /// explosions at 1 cover everything, and ships start at .99 but sink slightly with each
        /// spawn.
        /// </summary>
        private float cannonDepth;
        private float shipDepth;
        private float scoreDepth;
        private float stringDepth;
        private float bunkerDepth;
        private float healthBorderDepth;
        private float healthBarDepth;
        private float expDepth;
        //numbers
        private float score;
        /// <summary>
        /// Milliseconds gathered toward the next timed spawn. AddShips subtracts one interval per
        /// spawn, so the remainder carries over.
        /// </summary>
        private float timeSinceLastShip;
        /// <summary>
        /// Cannon angle in radians, shared by all three cannons and every new rocket. Update clamps
        /// it to plus or minus pi/2.
        /// </summary>
        private float rotateAngle;
        /// <summary>
        /// Starts at 2 for the two ships added in LoadContent; timed spawns and replacements both
        /// add to it.
        /// </summary>
        private float numShips;
        private float numShipsDestroyed;
        /// <summary>
        /// Milliseconds between timed spawns, starting at 20000. Each destroyed ship lowers it by
        /// 150.
        /// </summary>
        private float shipInterval;
        private float shipSpeed;
        private int numRockets;
        private int numPlatedRockets;
        /// <summary>
        /// Flips sign on every GetShipDirection call, so consecutive ships alternate direction.
        /// </summary>
        private int shipDirection;
        //vectors
        Vector2 base1 = new Vector2(240, 620);
        /// <summary>
        /// The three cannon positions. Their order matches bunkerList indices 0 to 2 and the X, A
        /// and B buttons.
        /// </summary>
        Vector2 base2 = new Vector2(640, 620);
        Vector2 base3 = new Vector2(1040, 620);
        //random
        private Random rand = new Random();
        //booleans
        private bool shipsLeft;
        /// <summary>
        /// When set, the fire conditions reduce to the button being held, so rockets launch every
        /// frame with no limit or bunker check.
        /// </summary>
        private bool cheat;
        //lists
        private List<Ship> shipList = new List<Ship>();
        private List<Rocket> rocketList = new List<Rocket>();
        private List<Bunker> bunkerList= new List<Bunker>();
        /// <summary>
        /// Filled in LoadContent in the fixed order ship, bomb, slug, missile, and passed to every
        /// Ship constructor.
        /// </summary>
        private List<Vector2> dimensions= new List<Vector2>();


        
        public GameManager(Game game):base(game)
        {

        }
        //Reset all Values
        public override void Initialize()
        {

            //create gameState
            currentGameState = GameState.Running;

            //initialize controller states
            prevPadState = GamePad.GetState(PlayerIndex.One);

            //Integers
            score = 0;
            // Storing the pad state here gives the first Update a baseline for its press-edge
            // checks.
            timeSinceLastShip = 0;
            rotateAngle = 0;
            numShips = 2;
            shipDirection = 1;
            shipSpeed = 1;
            numShipsDestroyed = 0;
            cheat= false;
            numRockets = 0;
            numPlatedRockets = 0;
            // With 20000 ms, the first timed spawn comes after about 20 seconds of running time.
            shipInterval = 20000;

            //Booleans
            shipsLeft = true;

            //Depths
            weaponDepth = .925f;
            cannonDepth = .9f;
            shipDepth = .99f;
            scoreDepth = .9f;
            stringDepth = 1f;
            bunkerDepth = .8f;
            healthBorderDepth = .98f;
            healthBarDepth = .99f;
            expDepth = 1f;

            // For a DrawableGameComponent, this call leads to LoadContent, so the values above are
            // set before the first ships are built.
            base.Initialize();
        }
        //intialize all game content
        protected override void LoadContent()
        {
            //initialize
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            //textures
            shipTexture = Game.Content.Load<Texture2D>(@"images\\smallShip");
            // The doubled backslashes sit in verbatim strings, so each path keeps two separator
            // characters.
            bombTexture = Game.Content.Load<Texture2D>(@"images\\bomb");
            slugTexture = Game.Content.Load<Texture2D>(@"images\\slug");
            missileTexture = Game.Content.Load<Texture2D>(@"images\\missile");
            explosionTexture = Game.Content.Load<Texture2D>(@"explosion");
            cannonTexture = Game.Content.Load<Texture2D>(@"images\\cannon");
            rocketTexture = Game.Content.Load<Texture2D>(@"images\\rocket");
            pRocketTexture = Game.Content.Load<Texture2D>(@"images\\platedRocket");
            bunkerTexture = Game.Content.Load<Texture2D>(@"images\\bunker");
            healthBorderTexture = Game.Content.Load<Texture2D>(@"images\\hpborder");
            healthTexture = Game.Content.Load<Texture2D>(@"images\\hp");
            scoreTexture = Game.Content.Load<Texture2D>(@"images\\score");
            pauseTexture = Game.Content.Load<Texture2D>(@"images\\pause");

            //audio
            audioEngine = new AudioEngine(@"Content\audio\gameSounds.xgs");
            // The XACT engine must exist before the wave and sound banks that are built on it.
            waveBank = new WaveBank(audioEngine, @"Content\audio\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content\audio\Sound Bank.xsb");
            //fonts
            font = Game.Content.Load<SpriteFont>("myFont");

            //Need to load content for an object before you can call its functions
            dimensions.Add(new Vector2(shipTexture.Width, shipTexture.Height));
            // The ship constructor reads this list, so it must be filled before any ship is
            // created below.
            dimensions.Add(new Vector2(bombTexture.Width, bombTexture.Height));
            dimensions.Add(new Vector2(slugTexture.Width, slugTexture.Height));
            dimensions.Add(new Vector2(missileTexture.Width, missileTexture.Height));

            // Bunkers are added in base order so that bunkerList[0..2] line up with base1..base3
            // and the fire buttons.
            bunkerList.Add(new Bunker(base1, bunkerTexture.Width, bunkerTexture.Height));
            bunkerList.Add(new Bunker(base2, bunkerTexture.Width, bunkerTexture.Height));
            bunkerList.Add(new Bunker(base3, bunkerTexture.Width, bunkerTexture.Height));

            //start the game with 2 ships
            shipList.Add(new Ship(GetShipPos(), GetShipDirection(), GetShipDepth(), shipSpeed, dimensions));
            // Each GetShip call advances shared state: the depth drops and the direction flips, so
            // these two ships differ in both.
            shipList.Add(new Ship(GetShipPos(), GetShipDirection(), GetShipDepth(), shipSpeed, dimensions));
            //allocate menagener to call content loading functions of game componets
            base.LoadContent();
        }

        /// <summary>
        /// Polls the pad, runs the gameplay step when Running, then handles the Start toggle. The
        /// state is saved last so the next frame can detect new presses.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //GetStates
            gamepadState = GamePad.GetState(PlayerIndex.One);
            // Advances the XACT engine each frame; cues played through soundBank depend on it.
            audioEngine.Update();
           
            //game logic
            switch (currentGameState)
            {
                //Checks controllers to fire bullets
                case GameState.Running:
                    {
                        //Add ships after an interval
                        AddShips(gameTime.ElapsedGameTime.Milliseconds);

                        // RemoveRocket(i--) makes the next pass revisit index i, which now holds
                        // the rocket that shifted down.
                        for (int i = 0; i < rocketList.Count(); i++)
                        {
                            rocketList[i].Update();
                            if (rocketList[i].IsOffScreen())
                                RemoveRocket(i--);
                        }

                        // The collision passes can remove ship i. If so, the next ship moves into
                        // slot i, and the Contains check with i-- makes sure it is still updated
                        // this frame.
                        for (int i = 0; i < shipList.Count(); i++)
                        {
                            Ship ship = shipList[i];
                            // Each ship receives the bunker list, so ships can act on the bunkers
                            // during their own update.
                            shipList[i].Update(gameTime, bunkerList);
                            //check collisions for all ships
                            DetectCollisions(i);
                            // Runs after DetectCollisions on the same index, so a ship already
                            // damaged by a plated rocket can still be removed in this call.
                            DetectShipCollision(i);
                            if (!shipList.Contains(ship))       // destroyed: the next ship moved into slot i
                                i--;
                        }

                        //Rotate Cannon
                        if (gamepadState.DPad.Left == ButtonState.Pressed)
                            rotateAngle -= .05f;
                        // Each held DPad direction turns the cannon 0.05 rad per frame. The
                        // thumbstick adds up to another 0.05 rad at full deflection, since its X
                        // runs from -1 to 1.
                        if (gamepadState.DPad.Right == ButtonState.Pressed)
                            rotateAngle += .05f;
                        rotateAngle += gamepadState.ThumbSticks.Left.X * .05f;
                        //fire normal rockets (conditions must be met)
                        if (gamepadState.Buttons.X == ButtonState.Pressed && (prevPadState.Buttons.X == ButtonState.Released && numRockets < MAXROCKETS && bunkerList[0].Exists() || cheat == true))
                            LaunchRocket(base1, false);
                        // Because && binds tighter than ||, a normal launch needs a fresh press, a
                        // free rocket slot and a standing bunker. With cheat on, holding the
                        // button alone is enough.
                        if (gamepadState.Buttons.A == ButtonState.Pressed && (prevPadState.Buttons.A == ButtonState.Released && numRockets < MAXROCKETS && bunkerList[1].Exists() || cheat == true))
                            LaunchRocket(base2, false);
                        if (gamepadState.Buttons.B == ButtonState.Pressed && (prevPadState.Buttons.B == ButtonState.Released && numRockets < MAXROCKETS && bunkerList[2].Exists() || cheat == true))
                            LaunchRocket(base3, false);
                        //plated rockets using middle cannon if middle bunker
                        if (gamepadState.Buttons.Y == ButtonState.Pressed && (prevPadState.Buttons.Y == ButtonState.Released && numPlatedRockets < MAXPLATEDROCKETS && bunkerList[1].Exists() || cheat == true))
                            LaunchRocket(base2, true);

                        //cheat
                        if (gamepadState.Buttons.RightStick == ButtonState.Pressed && prevPadState.Buttons.RightStick == ButtonState.Released)
                            cheat = !cheat;
                        //bound cannon angle
                        if (rotateAngle > (float)(Math.PI / 2)) rotateAngle = (float)(Math.PI / 2);
                        // Clamps the angle to plus or minus pi/2, about 1.571 rad, so cannons stay
                        // between horizontal left and horizontal right.
                        if (rotateAngle < (float)(-Math.PI / 2)) rotateAngle = (float)(-Math.PI / 2);

                        break;
                    }   
            }
            //pause/unpause check
            if (gamepadState.Buttons.Start == ButtonState.Pressed && prevPadState.Buttons.Start == ButtonState.Released)
            {
                // The toggle sits outside the switch, so Start works in both states and the same
                // press cannot flip the state back within this frame.
                if (currentGameState.Equals(GameState.Running))
                    currentGameState = GameState.Paused;
                else currentGameState = GameState.Running;
            }

            // Saved after all checks, so every "Pressed now, Released before" test in the next
            // frame sees only new presses.
            prevPadState = gamepadState;
            base.Update(gameTime);
        }


        /// <summary>
        /// Draws everything in one FrontToBack batch, so draw order comes from the depth fields
        /// rather than from call order. The scene is drawn while paused too, under the overlay.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //Draw Objects
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

            // Score panel in the lower left, with the score text drawn at depth 1 so it sits on
            // top.
            spriteBatch.Draw(scoreTexture, new Vector2(0, 670), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, scoreDepth);
            spriteBatch.DrawString(font, score.ToString(), new Vector2(5f, 695f), Color.Red, 0f, Vector2.Zero, 1f,
                   SpriteEffects.None, stringDepth);

            //draw bunkers if exists
            for (int i = 0; i < bunkerList.Count(); i++)
            {
                if (bunkerList[i].Exists())
                {
                    // The origin at half width and a quarter of the height anchors the bunker
                    // sprite around DrawPos. The cannon below pivots on its bottom centre at that
                    // same point, turned by rotateAngle.
                    spriteBatch.Draw(bunkerTexture, bunkerList[i].DrawPos, null, Color.White, 0, new Vector2(bunkerTexture.Width / 2, bunkerTexture.Height / 4), 1, SpriteEffects.None, bunkerDepth);
                    spriteBatch.Draw(cannonTexture, bunkerList[i].DrawPos, null, Color.White, rotateAngle, new Vector2(cannonTexture.Width / 2, cannonTexture.Height), 1, SpriteEffects.None, cannonDepth);
                    //draw health
                    spriteBatch.Draw(healthBorderTexture, new Vector2(bunkerList[i].Position.X, bunkerList[i].Position.Y + MAXSHIPS), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, healthBorderDepth);
                    // The source rectangle crops the bar to the health fraction. For example, a
                    // 100-pixel-wide texture at 0.4 health shows 40 pixels, while the border stays
                    // full width.
                    spriteBatch.Draw(healthTexture, new Vector2(bunkerList[i].Position.X, bunkerList[i].Position.Y + MAXSHIPS), new Rectangle(0, 0, (int)(healthTexture.Width * bunkerList[i].GetHealthPercent()), healthTexture.Height), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, healthBarDepth);
                }
            }

            //ships and ships weapons
            for (int i = 0; i < shipList.Count(); i++)
            {
                // Each ship uses its own Depth from GetShipDepth, so ships created later draw
                // beneath earlier ones.
                spriteBatch.Draw(shipTexture, shipList[i].Position, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, shipList[i].Depth);
                //All bombs
                for (int j = 0; j < shipList[i].GetBombList().Count; j++)
                    spriteBatch.Draw(bombTexture, shipList[i].GetBombList()[j].Position, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, weaponDepth);
                //All slugs
                for (int j = 0; j < shipList[i].GetSlugList().Count; j++)
                    spriteBatch.Draw(slugTexture, shipList[i].GetSlugList()[j].Position, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, weaponDepth);
                //All missiles
                for (int j = 0; j < shipList[i].GetMissileList().Count; j++)
                    spriteBatch.Draw(missileTexture, shipList[i].GetMissileList()[j].Position, null, Color.White, shipList[i].GetMissileList()[j].Angle, new Vector2(missileTexture.Width / 2, missileTexture.Height / 2), 1, SpriteEffects.None, weaponDepth);
                //All explosions
                for (int j = 0; j < shipList[i].GetExpList().Count; j++)
                    spriteBatch.Draw(explosionTexture, shipList[i].GetExpList()[j].Position, shipList[i].GetExpList()[j].ExplosionRect, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, expDepth);
            }
            //All rockets
            for (int i = 0; i < rocketList.Count; i++)
            {
                // Plated rockets swap only the texture. The origin still comes from rocketTexture,
                // bottom centre, so both kinds pivot at their base.
                if (!rocketList[i].Plated)
                    spriteBatch.Draw(rocketTexture, rocketList[i].Position, null, Color.White, rocketList[i].Angle, new Vector2(rocketTexture.Width / 2, rocketTexture.Height), 1, SpriteEffects.None, cannonDepth);
                else
                    spriteBatch.Draw(pRocketTexture, rocketList[i].Position, null, Color.White, rocketList[i].Angle,
                        new Vector2(rocketTexture.Width / 2, rocketTexture.Height), 1, SpriteEffects.None, cannonDepth);
            }
            //Pause screen
            if(currentGameState.Equals(GameState.Paused))
                spriteBatch.Draw(pauseTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

            // Nothing is drawn until End; sprites are then sorted by depth and drawn.
            spriteBatch.End();
            base.Draw(gameTime);
        }

        //detects for collisions for ships and bullets
        public void DetectCollisions(int i)
        {
            // Checks every rocket against ship i's bombs, slugs and missiles. A hit removes both
            // objects, adds two explosions to the ship's list and adds the weapon's points. A
            // rocket can destroy at most one weapon per call.
            for (int j = 0; j < rocketList.Count; j++)
            {
                // Set false once rocket j is removed so it is not tested against more weapons.
                bool collisionCheck = true;
                //check for bombs
                for (int k = 0; k < shipList[i].GetBombList().Count() && collisionCheck; k++)
                {
                    // After a hit, collisionCheck stops all inner loops, because j has been
                    // decremented and no longer refers to the removed rocket.
                    if (rocketList[j].Collides(shipList[i].GetBombList()[k]))
                    {
                        //add explosions and delete both objects once collision is detected
                        shipList[i].GetExpList().Add(new Explosion(new Vector2(shipList[i].GetBombList()[k].Position.X - bombTexture.Width, shipList[i].GetBombList()[k].Position.Y)));
                        // Both explosions go into ship i's explosion list, which Draw renders
                        // alongside that ship's weapons.
                        shipList[i].GetExpList().Add(new Explosion(new Vector2(rocketList[j].Position.X - rocketTexture.Width, rocketList[j].Position.Y - rocketTexture.Height)));
                        score += shipList[i].GetBombList()[k].Points;
                        shipList[i].GetBombList().RemoveAt(k);
                        // The decrement makes the outer loop's j++ land on the rocket that shifted
                        // into the removed slot.
                        RemoveRocket(j--);
                        collisionCheck = false;
                    }
                }
                //same process as bombs
                for (int k = 0; k < shipList[i].GetSlugList().Count() && collisionCheck; k++)
                {
                    if (rocketList[j].Collides(shipList[i].GetSlugList()[k]))
                    {
                        // Explosion offsets differ by weapon type: half a slug width here, a full
                        // bomb width above and two missile widths below.
                        shipList[i].GetExpList().Add(new Explosion(new Vector2(shipList[i].GetSlugList()[k].Position.X - slugTexture.Width / 2, shipList[i].GetSlugList()[k].Position.Y)));
                        shipList[i].GetExpList().Add(new Explosion(new Vector2(rocketList[j].Position.X - rocketTexture.Width, rocketList[j].Position.Y - rocketTexture.Height)));
                        score += shipList[i].GetSlugList()[k].Points;
                        shipList[i].GetSlugList().RemoveAt(k);
                        RemoveRocket(j--);
                        collisionCheck = false;
                    }
                }
                //same process as bombs
                for (int k = 0; k < shipList[i].GetMissileList().Count() && collisionCheck; k++)
                {
                    if (rocketList[j].Collides(shipList[i].GetMissileList()[k]))
                    {
                        // Points are added before RemoveAt, while index k still refers to the
                        // weapon that was hit.
                        shipList[i].GetExpList().Add(new Explosion(new Vector2(shipList[i].GetMissileList()[k].Position.X - missileTexture.Width * 2, shipList[i].GetMissileList()[k].Position.Y)));
                        shipList[i].GetExpList().Add(new Explosion(new Vector2(rocketList[j].Position.X - rocketTexture.Width, rocketList[j].Position.Y - rocketTexture.Height)));
                        score += shipList[i].GetMissileList()[k].Points;

                        shipList[i].GetMissileList().RemoveAt(k);
                        RemoveRocket(j--);
                        collisionCheck = false;
                    }
                }
            }
        }

        //detects whether a plated rocket is colliding with the ship
        public void DetectShipCollision(int i)
        {
            // Only plated rockets damage ships, each hit subtracting its Damage from Health. When
            // Health reaches zero or less, the ship is scored, exploded and removed, and the
            // spawning pace speeds up.
            for (int j = 0; j < rocketList.Count(); j++)
            {
                if (rocketList[j].Collides(shipList[i]) && rocketList[j].Plated)
                {
                    //reduce ship health and delete items
                    shipList[i].Health -= rocketList[j].Damage;
                    // This explosion sits two rocket heights above the rocket position, higher
                    // than the ones in DetectCollisions.
                    shipList[i].GetExpList().Add(new Explosion(new Vector2(rocketList[j].Position.X - rocketTexture.Width, rocketList[j].Position.Y - rocketTexture.Height * 2)));
                    RemoveRocket(j--);

                    //if ship health is zero or less, explode ship and adjust gameplay (explode ship function adds explosions as a ship explodes)
                    if (shipList[i].Health <= 0)
                    {
                        // numShipsDestroyed and MAXSHIPS are floats, so the speed factor below
                        // does not truncate. After the 9th kill, for example, shipSpeed is
                        // multiplied by 9/100/18 + 1 = 1.005.
                        numShipsDestroyed++;
                        //start adding ships faster when ships are destroyed
                        shipInterval -= 150;
                        //make ships move faster
                        shipSpeed *= (numShipsDestroyed / MAXSHIPS) / 18 + 1;
                        //remove and reset variables
                        score += shipList[i].Points;
                        // Adds the grid of explosions to the dying ship's own list, which is then
                        // handed on below so the explosions keep drawing after removal.
                        ExplodeShip(shipList[i].Position, i);

                        soundBank.PlayCue("shipExplode");
                        //creates a new ship after each destroyed ship till MAXSHIPS ships created, then hands the weapons over to another ship
                        if (numShips < MAXSHIPS)
                        {
                            numShips++;
                            // The replacement receives the dying ship's weapon and explosion
                            // lists, so bombs, slugs, missiles and explosions already in flight
                            // stay in play. It is appended at the end, so index i still names the
                            // dying ship until RemoveAt.
                            shipList.Add(new Ship(GetShipPos(), GetShipDirection(), GetShipDepth(), shipSpeed, shipList[i].GetBombList(), shipList[i].GetSlugList(), shipList[i].GetMissileList(), shipList[i].GetExpList(), dimensions));
                        }
                        else if(shipList.Count >= 2)
                        {
                            // Once the creation cap is reached, the lists are merged into another
                            // living ship instead: ship 0, or ship 1 when ship 0 is the one dying.
                            if(i != 0) shipList[0].AddLists(shipList[i].GetBombList(), shipList[i].GetSlugList(), shipList[i].GetMissileList(), shipList[i].GetExpList());
                                else shipList[1].AddLists(shipList[i].GetBombList(), shipList[i].GetSlugList(), shipList[i].GetMissileList(), shipList[i].GetExpList());
                        }
                        else
                        {
                            // Reached only when the cap is reached and this is the last ship in
                            // the list. ShipsLeft then reports false.
                            shipsLeft = false;
                        }
                        //delete destroyed ship
                        shipList.RemoveAt(i);
                        // Returns at once because index i now refers to a different ship or is
                        // past the end of the list.
                        return;
                    }
                }
            }
        }

        //functions
        public bool ShipsLeft()
        {
            // True until the last ship is destroyed after all MAXSHIPS ships have been created.
            return shipsLeft;
        }
        public float GetScore()
        {
            // Sum of the Points from every weapon and ship destroyed.
            return score;
        }
        public float GetShipDepth()
        {
            // Lowers the shared depth by .0001 on each call and returns the new value. The first
            // ship gets .9899, and after 100 calls the depth is .98, still behind the health bars
            // at .99 and in front of the border at .98 until then.
            return shipDepth -= .0001f;
        }
        public Vector2 GetShipPos()
        {
            // Next(1130) gives 0 to 1129, so X runs from -125 to 1004 and Y from 0 to 49, near the
            // top of the screen.
            return new Vector2(rand.Next(1130) - 125, rand.Next(50));
        }
        public int GetShipDirection()
        {
            // Flips the stored sign and returns it. Starting from 1, calls yield -1, 1, -1 and so
            // on.
            return shipDirection = shipDirection * -1;
        }
        public bool AllBunkersAreDestroyed()
        {
            // Starts true and is cleared by any bunker that still exists, so an empty list also
            // reports true.
            bool retVal = true;
            for (int i = 0; i < bunkerList.Count(); i++)
            {
                if (bunkerList[i].Exists())
                    retVal = false;
            }
            return retVal;
        }
        public void ExplodeShip(Vector2 pos, int ship)
        {
            // Builds a grid of about 10 by 10 explosions over the ship area. For a 100x50 texture,
            // i steps 0 to 90 by 10 and j steps -50 to -5 by 5, giving 100 explosions.
            for (int i = 0; i < shipTexture.Width; i += shipTexture.Width / 10)
            {
                for (int j = -50; j < shipTexture.Height - 50; j += shipTexture.Height / 10)
                {
                    // rand1 is 0 to 49. X moves by rand1/2, integer division giving 0 to 24, and Y
                    // by rand1, scattering the grid.
                    int rand1 = rand.Next(50);
                    shipList[ship].GetExpList().Add(new Explosion(new Vector2(pos.X + i + rand1 / 2, pos.Y + j + rand1)));
                }
            }
        }
        public void RemoveRocket(int index)
        {
            // Decrements the counter for this rocket's kind, which frees a slot under MAXROCKETS
            // or MAXPLATEDROCKETS. Callers adjust their loop index after the RemoveAt.
            if (rocketList[index].Plated)
                numPlatedRockets--;
            else
                numRockets--;
            rocketList.RemoveAt(index);
            // The cue plays on every removal, whether the rocket hit something or left the screen.
            soundBank.PlayCue("shortExplode");
        }
        //certain amount of time has passed, adds more ships
        public void AddShips(float time)
        {
            // Receives the millisecond part of the frame's elapsed time. Once the total passes
            // shipInterval and the cap allows it, one ship is spawned.
            timeSinceLastShip += time;
            // Adds at most one ship per call, even if the total exceeds several intervals.
            if (timeSinceLastShip > shipInterval && numShips < MAXSHIPS)
            {
                shipList.Add(new Ship(GetShipPos(), GetShipDirection(), GetShipDepth(), shipSpeed, dimensions));
                numShips++;
                // Subtracting, rather than resetting to zero, keeps the overshoot. At 20016 ms
                // against 20000, 16 ms carry into the next interval.
                timeSinceLastShip -= shipInterval;
            }
        }
        //Fires different rockets
        public void LaunchRocket(Vector2 basePosition, bool plated)
        {
            if (!plated)
            {
                // The rocket starts at the chosen base and takes the current rotateAngle, so all
                // three cannons fire in the same direction.
                rocketList.Add(new Rocket(basePosition, rotateAngle, rocketTexture.Width, rocketTexture.Height));
                numRockets++;
            }
            else
            {
                rocketList.Add(new Rocket(basePosition, rotateAngle, rocketTexture.Width, rocketTexture.Height, true));
                // This counter is checked against MAXPLATEDROCKETS in Update and decremented again
                // in RemoveRocket.
                numPlatedRockets++;
            }
            soundBank.PlayCue("smallExplode");
        }
    }
}
