/*
 * Declares two data holders with no methods: zoom and movement settings with a few preset limits,
 * and the fields for a message box request.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System;

namespace Mind_Warp{
    class ZoomSettings{//SCREEN DIRECTION GUIDE
        public bool A_Pressed;
        public bool B_Pressed;
        public bool Is_Zoomed;
        public int Move_Speed;
        public int Image;
        public int Move_Duration;
        public int Move_Amount;

        /// <summary>
        /// Only these four fields start non-zero; the rest default to false, zero or null until
        /// assigned.
        /// </summary>
        public int Duration_Max = 50;
        public int Speed_Dpad = 5;
        public int Speed_LS = 10;
        public float Zoom_Timer_Max = 20;
        public float Zoom_Timer;
        public float Scale;
        public float Width;
    }
    class error{
        public PlayerIndex Player;
        public bool Requested;
        public bool Show;
        /// <summary>
        /// Stays null until an asynchronous call's handle is stored here.
        /// </summary>
        public IAsyncResult Result;
        public string Title;
        public string Text;
        public List<string> Buttons;
        public MessageBoxIcon Alert;
    }
}
