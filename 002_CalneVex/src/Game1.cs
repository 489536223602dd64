using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;

namespace CalneVex
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        // Button stuff
        private enum GameState { Start, InGame, GameOver };
        /// <summary>
        /// Previous states let a press be counted only on the frame the button goes from Released
        /// to Pressed.
        /// </summary>
        private KeyboardState previousKey = Keyboard.GetState();
        private GamePadState prevPadState = GamePad.GetState(PlayerIndex.One);
        private GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);

        // High Scores
        private const int NUMHIGHSCORES = 10;
        private const float HIGHSCORESPACING = 35;
        /// <summary>
        /// Kept in descending order, so index NUMHIGHSCORES - 1 always holds the lowest score.
        /// </summary>
        private float[] highScores = new float[NUMHIGHSCORES];
        private Vector2 highScoresPosition = new Vector2(410, 180);
        private Vector2 yourScorePosition = new Vector2(410, 125);
        private Vector2 hsFieldPosition = new Vector2(400, 115);
        private Vector2 hsBottomPosition = new Vector2(0, 620);

        // Graphics, textures and fonts
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Texture2D backgroundTexture;
        Texture2D groundTexture;
        Texture2D startTexture;
        Texture2D highscoreTexture;
        Texture2D hsFieldTexture;
        Texture2D hsBottomTexture;
        SpriteFont font;
        SpriteFont hsFont;

        // Game stuff
        private GameManager gameManager;
        private GameState currentGameState = GameState.Start;
        private float lastScore;

        // KeyboardState for detecting inpit
        KeyboardState currKey;

        // Constructor
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            // Set the size of the Window
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        // Intialization
        protected override void Initialize()
        {
            gameManager = new GameManager(this);
            base.Initialize();
        }

        // Loads texture, fonts, adds high scores from .txt file in order
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            backgroundTexture = Content.Load<Texture2D>("images\\background");
            groundTexture = Content.Load<Texture2D>("images\\ground");
            startTexture = Content.Load<Texture2D>("images\\start");
            highscoreTexture = Content.Load<Texture2D>("images\\highscore");
            hsFieldTexture = Content.Load<Texture2D>("images\\hsfield");
            hsBottomTexture = Content.Load<Texture2D>("images\\hsBottom");
            font = Content.Load<SpriteFont>("myFont");
            hsFont = Content.Load<SpriteFont>("hsFont");

            // OpenOrCreate makes the first run work with an empty file; the missing lines are
            // filled with 0 below. float.Parse uses the current culture, which matches how
            // ToString writes the file.
            FileStream fs = new FileStream("hscores.txt", FileMode.OpenOrCreate);

            // read in high scores from file
            TextReader tr = new StreamReader(fs);
            string line;
            for (int i = 0; i < highScores.Length; i++)
            {
                if ((line = tr.ReadLine()) != null)  // file stored in order so just read next score in
                    highScores[i] = float.Parse(line);
                else  // fill scores not in file with 0
                    highScores[i] = 0;
            }

            // probably don't need to sort them again but oh well
            Array.Sort(highScores);
            Array.Reverse(highScores);

            tr.Close();
        }

        protected override void UnloadContent()
        {
        }

        // Update method
        protected override void Update(GameTime gameTime)
        {
            // Back quits from any state.
            GamePadState exitPadState = GamePad.GetState(PlayerIndex.One);
            if (exitPadState.Buttons.Back == ButtonState.Pressed) Exit();

            currKey = Keyboard.GetState();
            gamepadState = GamePad.GetState(PlayerIndex.One);

            // Control flow for game state
            switch (currentGameState)
            {
                case GameState.Start:
                    if (gamepadState.Buttons.A == ButtonState.Pressed && prevPadState.Buttons.A == ButtonState.Released)
                    {
                        currentGameState = GameState.InGame;
                        // Adding gameManager as a component is what makes it update and draw with
                        // the game. Removing it on game over stops it.
                        Components.Add(gameManager);
                    }
                    else if (gamepadState.Buttons.B == ButtonState.Pressed && prevPadState.Buttons.B == ButtonState.Released)
                    {
                        // B goes straight to the score screen without playing, so lastScore still
                        // shows the previous game.
                        gameManager = new GameManager(this);  // reset game stuff for next game
                        currentGameState = GameState.GameOver;   // change to the high scores screen
                    }
                    break;
                case GameState.InGame:
                    // Both end conditions record the score the same way. lastScore must be set
                    // before the GameOver screen is drawn, since Draw reads it.
                    if (gameManager.allBunkersAreDestroyed())
                    {
                        currentGameState = GameState.GameOver;

                        // Add the current score to the high scores list
                        // Make sure to store it in lastScore first.
                        lastScore = gameManager.getScore();
                        addToHighScores(lastScore);

                        // remove the game manager for the high scores screen
                        Components.Remove(gameManager);
                    }
                    else if (!gameManager.ShipsLeft())
                    {
                        currentGameState = GameState.GameOver;

                        // Add the current score to the high scores list
                        // Make sure to store it in lastScore first.
                        lastScore = gameManager.getScore();
                        addToHighScores(lastScore);

                        // remove the game manager for the high scores screen
                        Components.Remove(gameManager);
                    }
                    break;
                case GameState.GameOver:
                    if (gamepadState.Buttons.A == ButtonState.Pressed && prevPadState.Buttons.A == ButtonState.Released)
                    {
                        // A fresh GameManager is built here, but it is only added to Components
                        // when A is pressed on the start screen.
                        gameManager = new GameManager(this);  // reset game stuff for next game
                        currentGameState = GameState.Start;   // change to the title screen
                    }
                    break;
            }
            previousKey = currKey;
            // Must be stored after the switch so the next frame detects new presses rather than
            // held buttons.
            prevPadState = gamepadState;
            base.Update(gameTime);
        }

        // Draw method, which displays extra screens on top of game field
        protected override void Draw(GameTime gameTime)
        {
            // FrontToBack sorting means larger layer depths draw on top: background at 0, ground
            // at 0.75, overlays at 0.9, and text and screens at 1.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.Draw(groundTexture, new Vector2(0, 595), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.75f);

            string score;
            if (currentGameState.Equals(GameState.Start))
                // If the current game state is GameState.Start, draw the title screen image
                spriteBatch.Draw(startTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

            if (currentGameState.Equals(GameState.GameOver))
            {
                // This format adds thousands separators with no decimals, so 12345.6 shows as
                // "12,346".
                score = lastScore.ToString("#,###0");

                // Draw the game over image
                spriteBatch.Draw(highscoreTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

                // Draw last score
                spriteBatch.Draw(hsFieldTexture, hsFieldPosition, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.9f);
                spriteBatch.DrawString(hsFont, "Last score: " + score, yourScorePosition,
                    Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

                // Draw Bottom Rectangle
                spriteBatch.Draw(hsBottomTexture, hsBottomPosition, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.9f);

                // Draw High Scores
                for (int i = 0; i < highScores.Length; i++)
                {
                    score = highScores[i].ToString("#,###0");
                    spriteBatch.DrawString(hsFont, (i + 1).ToString() + ":",
                        new Vector2(highScoresPosition.X, highScoresPosition.Y + i * HIGHSCORESPACING),
                        Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                    spriteBatch.DrawString(hsFont, score,
                        new Vector2(highScoresPosition.X + 50, highScoresPosition.Y + i * HIGHSCORESPACING),
                        Color.Red, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }

        // Method that adds score to high scores list
        public void addToHighScores(float score)
        {
            // A new score replaces the lowest entry only if it beats it, and the sort then moves
            // it into place. A tie does not enter the table.
            if (score > highScores[NUMHIGHSCORES - 1])  // only have room for 10 scores
                highScores[NUMHIGHSCORES - 1] = score;

            // sort the high scores after adding new one
            Array.Sort(highScores);
            Array.Reverse(highScores);

            // write scores to file
            TextWriter tw = new StreamWriter("hscores.txt");
            for (int i = 0; i < highScores.Length; i++)
                tw.WriteLine(highScores[i].ToString());
            tw.Close();
        }
    }
}
