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
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        enum GameState { Start, InGame, GameOver }

        const int NUMHIGHSCORES = 10;
        const float HIGHSCORESPACING = 35;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Texture2D backgroundTexture;
        Texture2D groundTexture;
        Texture2D startTexture;
        Texture2D highscoreTexture;
        Texture2D hsFieldTexture;

        Texture2D hsBottomTexture;

        SpriteFont hsFont;

        GameManager gameManager;

        float[] highScores = new float[NUMHIGHSCORES];
        float lastScore;

        Vector2 highScoresPosition = new Vector2(410, 180);
        Vector2 yourScorePosition = new Vector2(410, 125);
        Vector2 hsFieldPosition = new Vector2(400, 115);

        Vector2 hsBottomPosition = new Vector2(0, 620);

        GameState currentGameState;

        GamePadState prevPadState;          // last frame gamepadstate
        GamePadState gamepadState;          // current gamepad state


        //**********************
        // Constructor
        //**********************
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";


        }

        //**********************
        // Initialize
        //**********************
        protected override void Initialize()
        {
            currentGameState = GameState.Start;

            // Seeding the previous state with the current one means an A already held at startup
            // is not taken as a new press.
            prevPadState = GamePad.GetState(PlayerIndex.One);   // start in recently pressed state

            gameManager = new GameManager(this);

            base.Initialize();
        }

        //**********************************
        // Load Content
        //**********************************
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            backgroundTexture = Content.Load<Texture2D>("images\\background");
            groundTexture = Content.Load<Texture2D>("images\\ground");
            startTexture = Content.Load<Texture2D>("images\\start");
            highscoreTexture = Content.Load<Texture2D>("images\\highscore");
            hsFieldTexture = Content.Load<Texture2D>("images\\hsfield");
            hsBottomTexture = Content.Load<Texture2D>("images\\hsBottom");

            hsFont = Content.Load<SpriteFont>("hsFont");

            for (int i = 0; i < highScores.Length; i++)
                highScores[i] = 0;          // sets up 
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            // in here are the controls for what game state we are in

            GamePadState newPadState = GamePad.GetState(PlayerIndex.One);       // future status of the game pad

            // press back to exit game
            if (newPadState.Buttons.Back == ButtonState.Pressed)
                Exit();

            // The pad is read a second time; the Back check uses the first read, and the state
            // changes use this one.
            gamepadState = GamePad.GetState(PlayerIndex.One);


            switch (currentGameState)
            {
                case GameState.Start:
                    // if A on gamepad is pressed
                    if ((gamepadState.Buttons.A == ButtonState.Pressed) && (prevPadState.Buttons.A == ButtonState.Released))
                    {
                        currentGameState = GameState.InGame;
                        // Adding the component is what makes the manager update; removing it on
                        // game over freezes the round.
                        Components.Add(gameManager);                // start the game Component and all of it's updating

                    }
                    // if B on gamepad is pressed then back to beginning
                    else if ((gamepadState.Buttons.B == ButtonState.Pressed) && (prevPadState.Buttons.B == ButtonState.Released))
                    {
                        // B skips straight to the score table with a fresh manager, so nothing is
                        // added to the scores.
                        gameManager = new GameManager(this);      // start the game from the beginning
                        currentGameState = GameState.GameOver;
                    }
                    break;
                case GameState.InGame:
                    // Both end conditions are handled the same way; checking destroyed bunkers
                    // first only decides which branch runs.
                    if (gameManager.AllBunkersAreDestroyed())           // if current state of the score changes to Gameover
                    {
                        currentGameState = GameState.GameOver;
                        lastScore = gameManager.GetScore();
                        AddToHighScores(lastScore);                 // uses current score to sort and install high scores
                        Components.Remove(gameManager);             // game component is removed for updating

                    }
                    else if (!gameManager.ShipsLeft())
                    {
                        currentGameState = GameState.GameOver;
                        lastScore = gameManager.GetScore();
                        AddToHighScores(lastScore);                 // uses current score to sort and install high scores
                        Components.Remove(gameManager);             // game component is removed for updating
                    }
                    break;
                case GameState.GameOver:
                    // replay game after highscore board shows
                    if ((gamepadState.Buttons.A == ButtonState.Pressed) && (prevPadState.Buttons.A == ButtonState.Released))
                    {
                        // A fresh manager is needed because the old one keeps the ended round's
                        // state.
                        gameManager = new GameManager(this);
                        currentGameState = GameState.Start;         // go back to old game Component and start from the beginning
                    }
                    break;
            }

            prevPadState = gamepadState;     // change last frame character to current frame state

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // FrontToBack draws higher layer depths last, so overlays at 1.0 appear over the
            // ground at 0.75.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);


            spriteBatch.Draw(backgroundTexture, Vector2.Zero, Color.White);
            spriteBatch.Draw(groundTexture, new Vector2(0, 595), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.75f);


            // if it's the first start, draw start screen
            if (currentGameState == GameState.Start)
                spriteBatch.Draw(startTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);

            // else if end the score keeping stuff. Don't have live score keeping
            if (currentGameState == GameState.GameOver)
            {
                // The format puts in group separators and shows 0 for a zero score.
                String finalScore = lastScore.ToString("#,###0");
                spriteBatch.Draw(highscoreTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
                spriteBatch.Draw(hsFieldTexture, hsFieldPosition, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.9f);
                spriteBatch.DrawString(hsFont, "Last score: " + finalScore, yourScorePosition, Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
                spriteBatch.Draw(hsBottomTexture, hsBottomPosition, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.9f);

                for (int i = 0; i < highScores.Length; i++)
                {
                    String sScore = highScores[i].ToString("#,###0");
                    spriteBatch.DrawString(hsFont, (i + 1).ToString() + ":", new Vector2(highScoresPosition.X, highScoresPosition.Y + (i * HIGHSCORESPACING)), Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(hsFont, sScore, new Vector2(highScoresPosition.X + 50, highScoresPosition.Y + (i * HIGHSCORESPACING)), Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 1f);
                }
            }

            spriteBatch.End();
            base.Draw(gameTime);
        }


        // mutator method for keeping track of scores in a list with old scores as well as currents
        public void AddToHighScores(float score)
        {
            // Only the lowest slot is replaced. Sorting ascending and then reversing keeps the
            // table highest first, so slot 9 always holds the minimum. A score equal to the lowest
            // is not added.
            if (score > highScores[NUMHIGHSCORES - 1])      // if the current score beats out the lowest one, then put it last
                highScores[NUMHIGHSCORES - 1] = score;

            Array.Sort(highScores);                                 // sort scores from 0 - 9
            Array.Reverse(highScores);                              // flip the list for highest first, lowest last
        }

    }
}
