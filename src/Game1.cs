/*
 * Runs a screen-based game. Each Update reads the pad and keyboard, and Update_Screen hands
 * control to the current screen's handler, with a pending error box taking priority. Go and
 * Start_Trip are the only places that reset Timer, which the splash, the 300-frame trips and
 * Draw's warp strength all read. On the play screen, Draw samples the Play picture through Warp
 * into a small texture stretched over the window. On the guide screen, zoom and View set the
 * rectangle the picture fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Mind_Warp;

class Game1 : Game
{
    #region Variables

    SpriteBatch Sprite_Batch;
    Dictionary<string, Texture2D> Art = new();
    Texture2D Warped;
    Color[] Picture, Buffer = new Color[320 * 180];
    Color Bleed_Color;
    internal GamePadState Pad_State, Pad_Last;
    internal KeyboardState Key_State, Key_Last;
    internal state Screen;
    internal mode Mode;
    internal trip Trip;
    int Timer; // frames since the screen or the trip began
    internal error Error = new();
    internal ZoomSettings Zoom;
    internal Vector2 View;

    #endregion
    #region Methods

    public Game1()
    {
        new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 1280, PreferredBackBufferHeight = 720 };
    }

    protected override void LoadContent()
    {
        Sprite_Batch = new SpriteBatch(GraphicsDevice);
        // Every state and mode name needs a Content picture, because Draw looks textures up by the
        // Screen and Mode names.
        foreach (string Name in Enum.GetNames<state>().Concat(Enum.GetNames<mode>()))
            using (var File = TitleContainer.OpenStream("Content/" + Name + ".png"))
                Art[Name] = Texture2D.FromStream(GraphicsDevice, File);
        Picture = new Color[Art["Play"].Width * Art["Play"].Height];
        Art["Play"].GetData(Picture);
        Warped = new Texture2D(GraphicsDevice, 320, 180);
    }

    protected override void Update(GameTime gameTime)
    {
        (Pad_Last, Key_Last) = (Pad_State, Key_State);
        (Pad_State, Key_State) = (GamePad.GetState(Error.Player), Keyboard.GetState());
        Update_Screen();
        base.Update(gameTime);
    }

    bool Held(Buttons Button, Keys Key)
    {
        return Pad_State.IsButtonDown(Button) || Key_State.IsKeyDown(Key);
    }

    bool Down(Buttons Button, Keys Key)
    {
        return Held(Button, Key) && !Pad_Last.IsButtonDown(Button) && !Key_Last.IsKeyDown(Key);
    }

    static T Step<T>(T Value, int By) where T : struct, Enum
    {
        int Count = Enum.GetValues<T>().Length;
        // Adding Count before the modulo wraps negatives: stepping -1 from 0 in a three-value enum
        // gives (0 - 1 + 3) % 3 = 2. Values must run from 0 without gaps, and By must be above
        // -Count.
        return (T)(object)(((int)(object)Value + By + Count) % Count);
    }

    void Go(state Next)
    {
        Screen = Next;
        Timer = 0;
    }

    void Start_Trip(trip Next)
    {
        Trip = Next;
        Timer = 0;
        Bleed_Color = MyMath.Color_All();
    }

    internal void Update_Screen()
    {
        // An open error box halts every screen until it is answered. Here Timer counts only on
        // Splash, which leaves after 120 frames or on Enter.
        if (Error.Show) Update_Error();
        else if (Screen == state.Load) Go(state.Splash);
        else if (Screen == state.Splash && (++Timer >= 120 || Down(Buttons.A, Keys.Enter))) Go(state.Disclaimer);
        else if (Screen == state.Disclaimer && Down(Buttons.A, Keys.Enter)) Go(state.Title);
        else if (Screen == state.Help && Down(Buttons.B, Keys.Escape)) Go(state.Title);
        else if (Screen == state.Title) Update_Title();
        else if (Screen == state.Play) Update_Play();
        else if (Screen == state.SDG) Update_Guide();
    }

    void Update_Title()
    {
        if (Down(Buttons.DPadRight, Keys.Right)) Mode = Step(Mode, 1);
        if (Down(Buttons.DPadLeft, Keys.Left)) Mode = Step(Mode, -1);
        if (Down(Buttons.A, Keys.Enter))
        {
            Go(state.Play);
            Start_Trip(trip.Crawl_Left);
        }
        else if (Down(Buttons.X, Keys.X)) Go(state.Help);
        else if (Down(Buttons.Y, Keys.Y))
        {
            Go(state.SDG);
            Zoom = new ZoomSettings { Scale = 1, Width = 1280 };
            View = Vector2.Zero;
        }
        else if (Down(Buttons.Back, Keys.Back)) Exit();
    }

    void Update_Play()
    {
        // This is true only on the frame the pad drops out, so the box is raised once. Quit, the
        // second button, is answer 1, which Update_Error treats as leaving.
        if (Pad_Last.IsConnected && !Pad_State.IsConnected)
        {
            Error.Title = "Controller disconnected";
            Error.Text = "Reconnect the controller to go on.";
            Error.Buttons = new() { "Continue", "Quit" };
            Error.Alert = MessageBoxIcon.Warning;
            Error.Show = true;
            return;
        }
        if (Down(Buttons.B, Keys.Escape)) Go(state.Title);
        if (Down(Buttons.Y, Keys.Y)) Mode = Step(Mode, 1);
        if (Mode == mode.Custom && Down(Buttons.DPadRight, Keys.Right)) Start_Trip(Step(Trip, 1));
        if (Mode == mode.Custom && Down(Buttons.DPadLeft, Keys.Left)) Start_Trip(Step(Trip, -1));
        // A trip lasts 300 frames, one rise and fall of Strength in Draw. Custom replays the trip,
        // Story stops on the title after Pinwheel_Right, and other modes step on and wrap to the
        // first trip.
        if (++Timer < 300) return;
        if (Mode == mode.Custom) Start_Trip(Trip);
        else if (Mode == mode.Story && Trip == trip.Pinwheel_Right) Go(state.Title);
        else Start_Trip(Step(Trip, 1));
    }

    void Update_Error()
    {
        // The box opens once and is then polled each frame. Any answer but 1, including one that
        // is not a number, resumes play.
        if (!Error.Requested && !Guide.IsVisible)
        {
            Error.Result = Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text, Error.Buttons, 0, Error.Alert, null, null);
            Error.Requested = true;
        }
        else if (Error.Result.IsCompleted)
        {
            if (Guide.EndShowMessageBox(Error.Result) == 1) Go(state.Title);
            Error.Show = Error.Requested = false;
            Error.Result = null;
        }
    }

    void Update_Guide()
    {
        bool A_Down = Held(Buttons.A, Keys.Enter), B_Down = Held(Buttons.B, Keys.Escape);
        // Edge detection here uses the guide's own pressed flags. B is checked for leaving before
        // it clears Is_Zoomed, so while zoomed the first B only zooms out.
        if (A_Down && !Zoom.A_Pressed) Zoom.Is_Zoomed = true;
        if (B_Down && !Zoom.B_Pressed && !Zoom.Is_Zoomed) Go(state.Title);
        if (B_Down && !Zoom.B_Pressed) Zoom.Is_Zoomed = false;
        Zoom.A_Pressed = A_Down;
        Zoom.B_Pressed = B_Down;
        Zoom.Zoom_Timer = MathHelper.Clamp(Zoom.Zoom_Timer + (Zoom.Is_Zoomed ? 1 : -1), 0, Zoom.Zoom_Timer_Max);
        Zoom.Scale = 1 + Zoom.Zoom_Timer / Zoom.Zoom_Timer_Max;
        Zoom.Width = 1280 * Zoom.Scale;
        View += new Vector2(Held(Buttons.DPadRight, Keys.Right).CompareTo(Held(Buttons.DPadLeft, Keys.Left)), Held(Buttons.DPadDown, Keys.Down).CompareTo(Held(Buttons.DPadUp, Keys.Up))) * Zoom.Speed_Dpad;
        View += Pad_State.ThumbSticks.Left * new Vector2(1, -1) * Zoom.Speed_LS;
        // At scale 2 the limit is (640, 360), the distance the 2560×1440 picture can slide before
        // an edge enters the window.
        Vector2 Limit = new Vector2(640, 360) * (Zoom.Scale - 1);
        View = Vector2.Clamp(View, -Limit, Limit);
    }

    /// <summary>
    /// The point of the picture to draw at a point of the window, both from -1 to 1 about the centre.
    /// An odd trip turns the effect of the one before it the other way.
    /// </summary>
    internal static Vector2 Warp(trip Trip, float Strength, float Seconds, Vector2 Point)
    {
        // Odd trips get Sign -1, so an odd trip differs from its even partner only by negated
        // strength and time.
        float Sign = 1 - 2 * ((int)Trip % 2), S = Strength * Sign, T = Seconds * Sign;
        float X = Point.X, Y = Point.Y, Distance = Point.Length(), Centre = Math.Max(0, 1 - Distance);
        // Bleed stays unpaired and falls through to the default, leaving points in place; its
        // effect is the tint in Draw.
        switch (Trip == trip.Bleed ? Trip : Trip - (int)Trip % 2)
        {
            case trip.Crawl_Left: return new Vector2(X + S / 2, Y);
            case trip.Wave_Left: return new Vector2(X + S * 0.1f * MathF.Sin(8 * Y + 4 * T), Y);
            case trip.Wave_Up: return new Vector2(X, Y + S * 0.1f * MathF.Sin(8 * X + 4 * T));
            case trip.Spread_Wide: return new Vector2(X * (1 - S / 2), Y);
            case trip.Spread_Tall: return new Vector2(X, Y * (1 - S / 2));
            case trip.Float: return new Vector2(X, Y + S * 0.2f * MathF.Sin(2 * X + T));
            case trip.Angled_Bloat: return Point * (1 - S * 0.4f * Math.Abs(MathF.Cos(2 * MyMath.GetAngle(Point))));
            // Centre is 0 from distance 1 outward, so only the inner circle moves. At distance 0.5
            // with S = 1, the point scales by 1 - 0.25 / 2 = 0.875.
            case trip.Classic_Bloat: return Point * (1 - S * Centre * Centre / 2);
            case trip.Ripple_Out: return Point * (1 + S * 0.1f * MathF.Sin(12 * Distance - 6 * T));
            case trip.Pinwheel_Left: return MyMath.GetVector(MyMath.GetAngle(Point) + S * 2 * Centre) * Distance;
        }
        return Point;
    }

    protected override void Draw(GameTime gameTime)
    {
        Rectangle Window = GraphicsDevice.Viewport.Bounds;
        Texture2D Shown = Art[Screen.ToString()], Label = Art[Mode.ToString()];
        // Strength rises from 0 to 1 at frame 150 and falls back to 0 at frame 300, so each trip
        // starts and ends unwarped.
        float Strength = MathF.Sin(MathF.PI * Timer / 300);
        if (Screen == state.Play)
        {
            for (int Index = 0; Index < Buffer.Length; Index++)
            {
                // Columns and rows map onto -1 to just under 1, and 60 frames count as a second.
                // Shown is still the Play art, matching Picture's size. A Source.X of -1.2 gives
                // 3.8 × Width / 2 = 1.9 Width, which wraps to 0.9 Width, near the right edge.
                Vector2 Source = Warp(Trip, Strength, Timer / 60f, new Vector2(Index % 320 / 160f - 1, Index / 320 / 90f - 1));
                // The picture wraps round; adding two turns keeps the cast rounding down.
                Buffer[Index] = Picture[(int)((Source.Y + 5) * Shown.Height / 2) % Shown.Height * Shown.Width + (int)((Source.X + 5) * Shown.Width / 2) % Shown.Width];
            }
            Warped.SetData(Buffer);
            Shown = Warped;
        }
        else if (Screen == state.SDG) Window = new Rectangle((new Vector2(640, 360) * (1 - Zoom.Scale) - View).ToPoint(), new Vector2(Zoom.Width, 720 * Zoom.Scale).ToPoint());
        Sprite_Batch.Begin();
        Sprite_Batch.Draw(Shown, Window, Screen == state.Play && Trip == trip.Bleed ? Color.Lerp(Color.White, Bleed_Color, Strength) : Color.White);
        if (Screen == state.Title) Sprite_Batch.Draw(Label, new Vector2(640 - Label.Width / 2, 600), Color.White);
        Sprite_Batch.End();
        base.Draw(gameTime);
    }

    #endregion
}
