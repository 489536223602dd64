/*
 * Checks the rules that the game jobs rest on, directly on Ship, Bunker, Bomb, Explosion and Game1
 * objects, mostly without running frames. ShipOver builds a ship and passes it the bunker list in
 * one update. The bunker and missile tests then work through that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using CalneVex;
using Xunit;

// The rules that the jobs rest on
public class RuleTests
{
    // ship, bomb, slug and missile sizes, as GameManager hands them on
    static readonly List<Vector2> Dimensions = new List<Vector2>
        { new Vector2(100, 50), new Vector2(10, 16), new Vector2(10, 10), new Vector2(12, 24) };
    /// <summary>
    /// The frame time is 101 ms, not 100. An update of 100 ms leaves an explosion on frame 0, while
    /// each 101 ms update moves it on by one frame.
    /// </summary>
    static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(101));

    static List<Bunker> Bunkers()
    {
        return new List<Bunker> { new Bunker(new Vector2(240, 620), 100, 60),
            new Bunker(new Vector2(640, 620), 100, 60), new Bunker(new Vector2(1040, 620), 100, 60) };
    }

    static Ship ShipOver(List<Bunker> bunkers)
    {
        var ship = new Ship(new Vector2(0, 100), 1, 0.5f, 1, Dimensions);
        // This one update hands the bunkers to the ship; collidesWithBunker and targetBase then
        // read them.
        ship.update(0, Frame, bunkers);
        return ship;
    }

    [Fact]
    public void Boxes_that_only_touch_do_not_collide()
    {
        var box = new Bomb(new Vector2(100, 100), 10, 10, 0);
        // Edges that only meet, such as 100 to 110, do not collide. An overlap of one pixel, at
        // 109 or at 91, does.
        Assert.False(box.collides(new Bomb(new Vector2(110, 100), 10, 10, 0)));
        Assert.False(box.collides(new Bomb(new Vector2(90, 100), 10, 10, 0)));
        Assert.False(box.collides(new Bomb(new Vector2(100, 110), 10, 10, 0)));
        Assert.False(box.collides(new Bomb(new Vector2(100, 90), 10, 10, 0)));
        Assert.True(box.collides(new Bomb(new Vector2(109, 109), 10, 10, 0)));
        Assert.True(box.collides(new Bomb(new Vector2(91, 91), 10, 10, 0)));
    }

    [Fact]
    public void A_bunker_at_0_health_is_destroyed_and_lets_enemy_fire_pass()
    {
        List<Bunker> bunkers = Bunkers();
        Ship ship = ShipOver(bunkers);
        var bomb = new Bomb(new Vector2(240, 610), 10, 16, 0);
        bunkers[0].health = 250;
        // Health 250 gives 0.25, so the percentage is taken out of 1000.
        Assert.Equal(0.25f, bunkers[0].getHealthPercent());
        bunkers[0].health = 50;
        // The bomb's 50 brings this bunker to exactly 0. A second check finds it gone, lets the
        // bomb pass and leaves health at 0.
        Assert.True(ship.collidesWithBunker(bomb));
        Assert.Equal(0, bunkers[0].health);
        Assert.False(bunkers[0].exists());
        Assert.False(ship.collidesWithBunker(bomb));
        Assert.Equal(0, bunkers[0].health);
    }

    [Fact]
    public void Missiles_aim_at_the_bunker_under_the_ships_third_else_at_another_left()
    {
        List<Bunker> b = Bunkers();
        Ship ship = ShipOver(b);
        Vector2 Aim(float x)
        {
            ship.position = new Vector2(x, 100);
            return ship.targetBase();
        }
        // The target switches between x 299 and 300, and again between 624 and 625.
        Assert.Equal(b[0].drawPos, Aim(299));
        Assert.Equal(b[1].drawPos, Aim(300));
        Assert.Equal(b[1].drawPos, Aim(624));
        Assert.Equal(b[2].drawPos, Aim(625));
        // With bunkers destroyed, the aim falls back to one still standing, as each case below
        // traces.
        b[0].health = 0;
        Assert.Equal(b[1].drawPos, Aim(100));
        b[1].health = 0;
        Assert.Equal(b[2].drawPos, Aim(100));
        Assert.Equal(b[2].drawPos, Aim(400));
        b[0].health = 1000;
        b[2].health = 0;
        Assert.Equal(b[0].drawPos, Aim(400));
        Assert.Equal(b[0].drawPos, Aim(1000));
        b[1].health = 1000;
        Assert.Equal(b[1].drawPos, Aim(1000));

        // Passing 60 launches no missile; passing 0 launches one, aimed where targetBase points
        // for x 1000.
        ship.launchMissiles(60);
        Assert.Empty(ship.getMissileList());
        ship.launchMissiles(0);
        Assert.Equal(b[1].drawPos, ship.getMissileList()[0].targetPosition);
    }

    [Fact]
    public void An_explosion_plays_16_frames_of_64_pixels_then_goes()
    {
        List<Bunker> bunkers = Bunkers();
        Ship ship = ShipOver(bunkers);
        var explosion = new Explosion(Vector2.Zero);
        ship.getExpList().Add(explosion);
        explosion.update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(100)));
        Assert.Equal(0, explosion.frame);
        for (int i = 1; i <= 15; i++)
            ship.update(0, Frame, bunkers);
        // After 15 updates, the source rectangle is the sixteenth 64-pixel frame, at x 960. One
        // more update removes the explosion from the ship's list.
        Assert.Equal(new Rectangle(15 * 64, 0, 64, 64), explosion.explosionRect);
        Assert.Contains(explosion, ship.getExpList());
        ship.update(0, Frame, bunkers);
        Assert.Empty(ship.getExpList());
    }

    [Fact]
    public void The_score_table_takes_a_score_that_beats_its_lowest()
    {
        File.Delete("hscores.txt");
        using var h = new Harness(() => new Game1());
        var game = (Game1)h.Game;
        float[] table = Harness.Get<float[]>(game, "highScores");
        for (int i = 1; i <= 10; i++)
            game.addToHighScores(i * 100);
        // The table was read before the adds, so the game is sorting scores, highest first, into
        // that same array.
        Assert.Equal(new float[] { 1000, 900, 800, 700, 600, 500, 400, 300, 200, 100 }, table);
        game.addToHighScores(50);
        // A score of 50 does not beat the lowest, 100, and is dropped. Then 450 goes in seventh,
        // and 100 falls off the end.
        Assert.Equal(100, table[9]);
        game.addToHighScores(450);
        Assert.Equal(new float[] { 1000, 900, 800, 700, 600, 500, 450, 400, 300, 200 }, table);
    }
}
