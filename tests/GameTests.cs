/*
 * Drives Game1 outside its game loop by setting Key_State and calling Update_Screen. The tests
 * check screen changes, how each mode picks the next trip, guide zoom and scrolling, the
 * disconnect box answered through the console, Warp's trip pairing and the MyMath helpers. Only
 * the first test runs a real frame, which loads the content.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Mind_Warp;

// One class: its tests run one at a time.
public class GameTests
{
    /// <summary>
    /// Returns the same game so calls can nest. The keys stay held for every frame, and passing
    /// none releases all.
    /// </summary>
    static Game1 Frames(Game1 Game, int Count, params Keys[] Keys)
    {
        // Key_Last stays empty, so the keys go down on each frame.
        Game.Key_State = new KeyboardState(Keys);
        for (int i = 0; i < Count; i++) Game.Update_Screen();
        return Game;
    }

    static Game1 Playing(mode Mode)
    {
        return Frames(new() { Screen = state.Title, Mode = Mode }, 1, Keys.Enter);
    }

    [Fact]
    public void Starts_And_Moves_Between_Screens()
    {
        using Game1 Game = new();
        Game.RunOneFrame();
        // After the real frame, 119 more bring Timer to 119, one short of 120; the next frame
        // reaches it.
        Assert.Equal(state.Splash, Frames(Game, 119).Screen);
        Assert.Equal(state.Disclaimer, Frames(Game, 1).Screen);
        Assert.Equal(state.Title, Frames(Game, 1, Keys.Enter).Screen);
        // From the first mode, one Right and two Lefts wrap to the last mode, which is expected to
        // be Marathon.
        Assert.Equal(mode.Marathon, Frames(Frames(Game, 1, Keys.Right), 2, Keys.Left).Mode);
        Assert.Equal(state.Help, Frames(Game, 1, Keys.X).Screen);
        Assert.Equal(state.Title, Frames(Game, 1, Keys.Escape).Screen);
    }

    [Fact]
    public void Trips_Warp_The_Picture()
    {
        Vector2 Point = new(0.3f, -0.4f);
        foreach (trip Trip in Enum.GetValues<trip>())
        {
            Assert.InRange(Vector2.Distance(Point, Game1.Warp(Trip, 0, 1, Point)), 0, 1e-4f);
            if ((int)Trip % 2 == 0 || Trip == trip.Bleed) continue;
            // An odd trip with positive strength and time must match its even partner with both
            // negated.
            Assert.Equal(Game1.Warp(Trip - 1, -0.5f, -1, Point), Game1.Warp(Trip, 0.5f, 1, Point));
        }
        Assert.Equal(new Vector2(0.8f, -0.4f), Game1.Warp(trip.Crawl_Left, 1, 0, Point));
    }

    [Fact]
    public void Modes_Decide_The_Next_Trip()
    {
        using Game1 Story = Frames(Playing(mode.Story), 300 * 19), Custom = Frames(Playing(mode.Custom), 1, Keys.Left);
        Assert.Equal(trip.Pinwheel_Right, Story.Trip);
        Assert.Equal(state.Title, Frames(Story, 300).Screen);
        Assert.Equal(trip.Pinwheel_Right, Custom.Trip);
        Assert.Equal(trip.Crawl_Right, Frames(Frames(Custom, 2, Keys.Right), 300).Trip);
        Assert.Equal((mode.Marathon, trip.Crawl_Right), (Frames(Custom, 1, Keys.Y).Mode, Custom.Trip));
        Assert.Equal(trip.Crawl_Left, Frames(Custom, 300 * 19).Trip);
    }

    [Fact]
    public void Guide_Zooms_And_Moves()
    {
        using Game1 Game = Frames(new() { Screen = state.Title }, 1, Keys.Y);
        Assert.Equal(2, Frames(Game, 20, Keys.Enter).Zoom.Scale);
        // Scale 2 sets the limit to (640, 360). Right reaches 635 after 127 frames and is then
        // held at 640.
        Assert.Equal(new Vector2(635, 0), Frames(Game, 127, Keys.Right).View);
        Assert.Equal(new Vector2(640, 0), Frames(Game, 9, Keys.Right).View);
        Assert.Equal(1, Frames(Frames(Game, 1, Keys.Escape), 19).Zoom.Scale);
        Assert.Equal(state.Title, Frames(Game, 1, Keys.Escape).Screen);
    }

    [Fact]
    public void Error_Box_Acts_On_The_Chosen_Button()
    {
        foreach (var (Answer, Screen) in new[] { ("1", state.Title), ("", state.Play) })
        {
            using Game1 Game = new() { Screen = state.Play, Pad_Last = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, []) };
            Console.SetIn(new StringReader(Answer));
            // Frame one sees the pad drop out and frame two opens the box. An empty answer is not
            // a number, so it resumes play.
            Frames(Game, 2).Error.Result.AsyncWaitHandle.WaitOne();
            Assert.Equal((Screen, false), (Frames(Game, 1).Screen, Game.Error.Show));
        }
    }

    [Fact]
    public void MyMath_Helpers()
    {
        // -725 + 720 = -5 wraps to 355, and 1090 - 1080 = 10.
        Assert.Equal((355f, 10f), (MyMath.WrapAngle360(-725), MyMath.WrapAngle360(1090)));
        int[] Bounds = { int.MaxValue - 1, int.MaxValue };
        Assert.Equal(Bounds, Enumerable.Range(0, 200).Select(i => MyMath.GetRandomInteger(Bounds[0], Bounds[1])).Distinct().Order());
        Assert.Equal(3.1f, MyMath.Turn(3, -3, 0.1f), 4);
        Assert.Equal(0.05f, MyMath.Turn(0, 0.05f, 0.1f), 4);
        Assert.Equal(1.2f, MyMath.GetAngle(MyMath.GetVector(1.2f)), 4);
    }
}
