/*
 * Drives Game1 through the Harness as a player would: it presses pad buttons, steps frames, and
 * reads or sets the game's private fields by name. Round presses A on the start screen and then
 * fetches the GameManager that Game1 holds. Ships, Rockets and Bunkers return that manager's live
 * lists, so edits to their items act on the running round. LoseAllBunkers and Kill step frames
 * themselves, so the game has reacted before a test checks anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CalneVex;
using Xunit;

// One test a job of ../shared/JOBS.md, through Game1 and GameManager as Program.Main joins them
public class JobTests
{
    // every test starts without hscores.txt, but the one about keeping it
    static Harness Start()
    {
        // Every test begins with an empty score table, whatever earlier tests wrote. File.Delete
        // does nothing when the file is absent.
        File.Delete("hscores.txt");
        return new Harness(() => new Game1());
    }

    static GameManager Round(Harness h)
    {
        // A press is one held frame and one released frame. So once Press returns, Game1 has
        // already built the round's GameManager.
        h.Press(Harness.A);
        return Harness.Get<GameManager>(h.Game, "gameManager");
    }

    /// <summary>
    /// Both Game1 and GameManager keep a field named currentGameState, so one helper serves both,
    /// comparing by the value's text.
    /// </summary>
    static string State(object owner) { return Harness.Get<object>(owner, "currentGameState").ToString(); }
    static List<Ship> Ships(GameManager m) { return Harness.Get<List<Ship>>(m, "shipList"); }
    static List<Rocket> Rockets(GameManager m) { return Harness.Get<List<Rocket>>(m, "rocketList"); }
    static List<Bunker> Bunkers(GameManager m) { return Harness.Get<List<Bunker>>(m, "bunkerList"); }

    // every bunker destroyed with the round's score at this, which ends the round on the next frame
    static void LoseAllBunkers(Harness h, GameManager m, float score)
    {
        // The score is set before the step, so the value carried into the table is exactly this
        // one. Zero health on all three bunkers is what makes the next Step end the round.
        Harness.Set(m, "score", score);
        foreach (Bunker bunker in Bunkers(m))
            bunker.health = 0;
        h.Step();
    }

    // ten plated rockets, one a frame, each fired inside the ship's box while it is on screen
    static void Kill(Harness h, GameManager m, Ship ship)
    {
        // Pinning the ship at (400, 200) keeps it on screen. Each rocket starts 10 right and 50
        // down from the ship's current position, re-read every loop, so the ship's drift between
        // frames never takes the start point out of its box.
        ship.position = new Vector2(400, 200);
        for (int i = 0; i < 10; i++)
        {
            m.launchRocket(ship.position + new Vector2(10, 50), true);
            h.Step();
        }
    }

    // the pixels of one part of what the round draws over black
    static Color[] Drawn(Harness h, GameManager m, Rectangle part)
    {
        // The 1280 by 720 target matches the back buffer, so the round draws at the same
        // coordinates it uses on screen.
        using var target = new RenderTarget2D(h.Game.GraphicsDevice, 1280, 720);
        h.Game.GraphicsDevice.SetRenderTarget(target);
        h.Game.GraphicsDevice.Clear(Color.Black);
        m.Draw(new GameTime());
        // Drawing goes back to the back buffer before the target's pixels are read.
        h.Game.GraphicsDevice.SetRenderTarget(null);
        var pixels = new Color[part.Width * part.Height];
        // Only the given rectangle is copied, so in a one-row part, index i is the i-th pixel from
        // its left end.
        target.GetData(0, part, pixels, 0, pixels.Length);
        return pixels;
    }

    [Fact]
    public void Start_shows_the_start_screen_in_a_1280x720_window()
    {
        using var h = Start();
        Assert.Equal(1280, h.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
        Assert.Equal(720, h.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
        Assert.Equal("Start", State(h.Game));
        // No GameManager joins Components until a round starts.
        Assert.Empty(h.Game.Components);
    }

    [Fact]
    public void Back_quits()
    {
        using var h = Start();
        Round(h);
        // Back is held for a single step and never released; that one frame is enough for the
        // platform's exiting flag to be set.
        h.Hold(Harness.Back);
        h.Step();
        Assert.True(h.Exiting);
    }

    [Fact]
    public void B_on_the_start_screen_shows_the_score_table_without_playing()
    {
        using var h = Start();
        // On the start screen, B goes straight to GameOver. It shows the ten-entry table and adds
        // no GameManager.
        h.Press(Harness.B);
        Assert.Equal("GameOver", State(h.Game));
        Assert.Empty(h.Game.Components);
        Assert.Equal(10, Harness.Get<float[]>(h.Game, "highScores").Length);
    }

    [Fact]
    public void A_starts_a_round_with_three_bunkers_and_two_ships_easing_down()
    {
        using var h = Start();
        GameManager m = Round(h);
        Assert.Contains(m, h.Game.Components);
        // The bunkers stand at x 240, 640 and 1040, each at full health of 1000.
        Assert.Equal(new[] { 240f, 640f, 1040f }, Bunkers(m).Select(b => b.drawPos.X));
        Assert.All(Bunkers(m), b => Assert.Equal(1000, b.health));
        Assert.Equal(0, m.getScore());
        Assert.Equal(2, Ships(m).Count);
        float y = Ships(m)[0].position.Y;
        h.Step();
        Assert.Equal(y + 1, Ships(m)[0].position.Y);
    }

    [Fact]
    public void Ships_sweep_turn_at_the_edges_and_arrive_every_20_seconds_up_to_100()
    {
        using var h = Start();
        GameManager m = Round(h);
        Ship ship = Ships(m)[0];
        float x = ship.position.X;
        h.Step();
        // Each frame moves the ship sideways by its direction, which is +1 or -1.
        Assert.Equal(x + ship.direction, ship.position.X);
        // At x 1280 the ship is at the right edge and turns to -1. At x -40 it is past the left
        // edge and turns back to +1.
        ship.position = new Vector2(1280, ship.position.Y);
        h.Step();
        Assert.Equal(-1, ship.direction);
        ship.position = new Vector2(-40, ship.position.Y);
        h.Step();
        Assert.Equal(1, ship.direction);

        // With the timer at zero, 20000 ms adds no ship. One more ms, 20001 in all, adds one. With
        // numShips at 100, even 40000 ms adds none.
        Harness.Set(m, "timeSinceLastShip", 0f);
        m.addShips(20000);
        Assert.Equal(2, Ships(m).Count);
        m.addShips(1);
        Assert.Equal(3, Ships(m).Count);
        Harness.Set(m, "numShips", 100f);
        m.addShips(40000);
        Assert.Equal(3, Ships(m).Count);
    }

    [Fact]
    public void Bombs_slugs_and_missiles_hurt_the_bunkers_and_explode()
    {
        using var h = Start();
        GameManager m = Round(h);
        Ship ship = Ships(m)[0];
        int explosions = ship.getExpList().Count;
        ship.getBombList().Add(new Bomb(new Vector2(240, 600), 10, 16, 1));
        ship.getSlugList().Add(new Slug(new Vector2(640, 600), 10, 10, 1));
        ship.getMissileList().Add(new Missile(new Vector2(1040, 590), new Vector2(1040, 620), 12, 24, 1));
        h.Step();
        // From 1000, a bomb takes 50, a slug 25 and a missile 100. Each hit adds one explosion to
        // the ship's list.
        Assert.Equal(new[] { 950f, 975f, 900f }, Bunkers(m).Select(b => b.health));
        Assert.Equal(explosions + 3, ship.getExpList().Count);
        // the bar, 100 px at full health, is 90 px long over its border
        Vector2 bar = Bunkers(m)[2].position + new Vector2(0, 105);
        // The row sits 105 px below the third bunker's position. At 900 of 1000 health, pixel 85
        // lies inside the green fill and pixel 95 lies past it.
        Color[] row = Drawn(h, m, new Rectangle((int)bar.X, (int)bar.Y, 100, 1));
        Assert.Equal(new Color(0, 200, 0), row[85]);
        Assert.Equal(Color.White, row[95]);

        // A bunker at 50 loses its last 50 to a bomb and stops existing. The round goes on because
        // two bunkers still stand.
        Bunkers(m)[0].health = 50;
        ship.getBombList().Add(new Bomb(new Vector2(240, 600), 10, 16, 1));
        h.Step();
        Assert.False(Bunkers(m)[0].exists());
        Assert.False(m.allBunkersAreDestroyed());
    }

    [Fact]
    public void The_pad_turns_all_cannons_up_to_90_degrees_either_side()
    {
        using var h = Start();
        GameManager m = Round(h);
        h.Hold(Harness.Right);
        h.Step(10);
        // Ten held frames give 0.5 radians, which is 0.05 a frame. Forty frames would give 2.0, so
        // the angle stops at PiOver2, about 1.571.
        Assert.Equal(0.5f, Harness.Get<float>(m, "rotateAngle"), 3);
        h.Step(30);
        Assert.Equal(MathHelper.PiOver2, Harness.Get<float>(m, "rotateAngle"));
        h.Release(Harness.Right);
        h.Hold(Harness.Left);
        // Seventy frames of Left would take the angle 3.5 below PiOver2, so it stops at -PiOver2.
        h.Step(70);
        Assert.Equal(-MathHelper.PiOver2, Harness.Get<float>(m, "rotateAngle"));
    }

    [Fact]
    public void X_A_B_fire_from_their_bunkers_and_Y_a_plated_rocket_within_the_limits()
    {
        using var h = Start();
        GameManager m = Round(h);
        List<Rocket> rockets = Rockets(m);
        int fired = rockets.Count;
        foreach (int button in new[] { Harness.X, Harness.A, Harness.B, Harness.Y })
            h.Press(button);
        // X, A and B fire plain rockets from the bunkers at 240, 640 and 1040. Y fires a plated
        // rocket from the middle bunker.
        Assert.Equal(new[] { 240f, 640f, 1040f, 640f }, rockets.Skip(fired).Select(r => r.position.X));
        Assert.Equal(new[] { false, false, false, true }, rockets.Skip(fired).Select(r => r.plated));

        h.Hold(Harness.Right);
        h.Step(10);
        h.Release(Harness.Right);
        h.Press(Harness.A);
        // With the cannons turned right, the middle bunker's rocket takes the current angle and
        // has already moved right of 640 when it is checked.
        Assert.Equal(Harness.Get<float>(m, "rotateAngle"), rockets.Last().angle);
        Assert.True(rockets.Last().position.X > 640);

        // Once its bunker is destroyed, X fires nothing.
        Bunkers(m)[0].health = 0;
        fired = rockets.Count;
        h.Press(Harness.X);
        Assert.Equal(fired, rockets.Count);

        // Sixteen rounds of A and Y, 64 frames in all, leave 16 plain and 4 plated rockets in
        // flight. The test takes these counts as the two limits.
        for (int i = 0; i < 16; i++)
        {
            h.Press(Harness.A);
            h.Press(Harness.Y);
        }
        Assert.Equal(16, rockets.Count(r => !r.plated));
        Assert.Equal(4, rockets.Count(r => r.plated));

        // A rocket moved past the left edge is removed on the next frame, which frees one plain
        // slot for A.
        rockets[0].position = new Vector2(-1, 300);
        h.Step();
        Assert.Equal(15, rockets.Count(r => !r.plated));
        h.Press(Harness.A);
        Assert.Equal(16, rockets.Count(r => !r.plated));
    }

    [Fact]
    public void Rockets_shoot_down_bombs_slugs_and_missiles_for_points()
    {
        using var h = Start();
        GameManager m = Round(h);
        Ship ship = Ships(m)[0];
        var shots = new SpaceWeapon[]
        {
            new Bomb(new Vector2(1040, 580), 10, 16, 0),
            new Slug(new Vector2(1040, 580), 10, 10, 0),
            new Missile(new Vector2(1040, 580), new Vector2(1040, 620), 12, 24, 0)
        };
        // Points add up: a bomb is worth 25, a slug 50 and a missile 100, giving running totals of
        // 25, 75 and 175.
        float[] scores = { 25, 75, 175 };
        for (int i = 0; i < shots.Length; i++)
        {
            if (shots[i] is Bomb bomb) ship.getBombList().Add(bomb);
            if (shots[i] is Slug slug) ship.getSlugList().Add(slug);
            if (shots[i] is Missile missile) ship.getMissileList().Add(missile);
            // After each hit the rocket count is back to its earlier value, the shot is gone from
            // the ship's lists, and two explosions have been added.
            int explosions = ship.getExpList().Count, flying = Rockets(m).Count;
            h.Press(Harness.B);
            Assert.Equal(scores[i], m.getScore());
            Assert.Equal(flying, Rockets(m).Count);
            Assert.DoesNotContain(shots[i], ship.getBombList().Concat<SpaceWeapon>(ship.getSlugList()).Concat(ship.getMissileList()));
            Assert.Equal(explosions + 2, ship.getExpList().Count);
        }
    }

    [Fact]
    public void Plated_rockets_destroy_a_ship_for_1000_and_a_faster_ship_takes_its_place()
    {
        using var h = Start();
        GameManager m = Round(h);
        Ship ship = Ships(m)[0];
        // The bomb belongs to the ship about to die. The test then checks that it passes to the
        // replacement and keeps falling 1 px a frame.
        var bomb = new Bomb(new Vector2(ship.position.X, 400), 10, 16, 1);
        ship.getBombList().Add(bomb);
        Kill(h, m, ship);
        Assert.Equal(1000, m.getScore());
        Assert.DoesNotContain(ship, Ships(m));
        Ship next = Ships(m).Last();
        Assert.Equal(2, Ships(m).Count);
        // The replacement shares the dead ship's explosion list, which by now holds at least 100
        // entries.
        Assert.Same(ship.getExpList(), next.getExpList());
        Assert.True(next.getExpList().Count >= 100);
        // One kill takes 150 off the 20000 ms ship interval, and the new ship is faster than speed
        // 1.
        Assert.Equal(19850, Harness.Get<float>(m, "shipInterval"));
        Assert.True(next.speed > 1);
        float y = bomb.position.Y;
        h.Step();
        Assert.Contains(bomb, next.getBombList());
        Assert.Equal(y + 1, bomb.position.Y);
    }

    [Fact]
    public void Right_stick_click_lets_held_buttons_fire_every_frame()
    {
        using var h = Start();
        GameManager m = Round(h);
        int fired = Rockets(m).Count;
        // One click of the right stick makes held X fire every frame, so 20 frames give 20
        // rockets.
        h.Press(Harness.RightStick);
        h.Hold(Harness.X);
        h.Step(20);
        Assert.Equal(fired + 20, Rockets(m).Count);
    }

    [Fact]
    public void Start_pauses_and_resumes_the_round()
    {
        using var h = Start();
        GameManager m = Round(h);
        int fired = Rockets(m).Count;
        // While the round is Paused, A fires nothing and ships stay put. A second Start resumes
        // the round, and the ships move again.
        h.Press(Harness.Start);
        Assert.Equal("Paused", State(m));
        Vector2 position = Ships(m)[0].position;
        h.Press(Harness.A);
        Assert.Equal(position, Ships(m)[0].position);
        Assert.Equal(fired, Rockets(m).Count);
        h.Press(Harness.Start);
        Assert.Equal("Running", State(m));
        Assert.NotEqual(position, Ships(m)[0].position);
    }

    [Fact]
    public void Losing_all_bunkers_ends_the_round_with_its_score_in_the_table()
    {
        using var h = Start();
        GameManager m = Round(h);
        // With every bunker at zero, the game returns to GameOver and drops the GameManager from
        // Components. The score of 500 tops the empty table.
        LoseAllBunkers(h, m, 500f);
        Assert.Equal("GameOver", State(h.Game));
        Assert.DoesNotContain(m, h.Game.Components);
        Assert.Equal(500, Harness.Get<float>(h.Game, "lastScore"));
        Assert.Equal(500, Harness.Get<float[]>(h.Game, "highScores")[0]);
    }

    [Fact]
    public void The_round_ends_when_no_ship_is_left_to_come()
    {
        using var h = Start();
        GameManager m = Round(h);
        // With numShips at 100, no replacement comes, so two kills at 1000 each leave no ship and
        // a total of 2000.
        Harness.Set(m, "numShips", 100f);
        Ship first = Ships(m)[0], last = Ships(m)[1];
        var bomb = new Bomb(new Vector2(0, 0), 10, 16, 0);
        first.getBombList().Add(bomb);
        Kill(h, m, first);
        Assert.Equal(new[] { last }, Ships(m));
        // The dead ship's bomb moves over to the ship that is left.
        Assert.Contains(bomb, last.getBombList());
        Assert.Equal("InGame", State(h.Game));
        Kill(h, m, last);
        // ShipsLeft turns false right after the last kill, but the switch to GameOver takes one
        // more frame.
        Assert.False(m.ShipsLeft());
        h.Step();
        Assert.Equal("GameOver", State(h.Game));
        Assert.Equal(2000, Harness.Get<float>(h.Game, "lastScore"));
    }

    [Fact]
    public void A_on_the_score_table_then_A_plays_a_fresh_round()
    {
        using var h = Start();
        GameManager old = Round(h);
        LoseAllBunkers(h, old, 300f);
        // On the score table, A returns to Start rather than playing. The next A builds a new
        // GameManager with a score of 0 and full bunkers.
        h.Press(Harness.A);
        Assert.Equal("Start", State(h.Game));
        GameManager m = Round(h);
        Assert.NotSame(old, m);
        Assert.Equal("InGame", State(h.Game));
        Assert.Equal(0, m.getScore());
        Assert.All(Bunkers(m), b => Assert.Equal(1000, b.health));
    }

    [Fact]
    public void High_scores_are_kept_in_hscores_txt_between_games()
    {
        using (Harness h = Start())
        {
            // With no file, the table is ten zeros, and the game writes the file as it starts.
            Assert.Equal(new float[10], Harness.Get<float[]>(h.Game, "highScores"));
            Assert.True(File.Exists("hscores.txt"));
        }
        // The file gets only two lines. The game sorts them highest first and fills the other
        // eight places with zeros.
        File.WriteAllLines("hscores.txt", new[] { "300", "700" });
        using (var h = new Harness(() => new Game1()))
        {
            Assert.Equal(new float[] { 700, 300, 0, 0, 0, 0, 0, 0, 0, 0 }, Harness.Get<float[]>(h.Game, "highScores"));
            GameManager m = Round(h);
            LoseAllBunkers(h, m, 500f);
        }
        // The file now holds ten lines, one score each, highest first, with 500 placed between 700
        // and 300.
        Assert.Equal(new[] { "700", "500", "300", "0", "0", "0", "0", "0", "0", "0" }, File.ReadAllLines("hscores.txt"));
        using (var h = new Harness(() => new Game1()))
            Assert.Equal(new float[] { 700, 500, 300, 0, 0, 0, 0, 0, 0, 0 }, Harness.Get<float[]>(h.Game, "highScores"));
    }
}
