using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mind_Warp
{
    static class MyMath
    {
        #region Variables

        static Random randomize = new Random();

        #endregion
        #region Methods

        /// <summary>
        /// Gets the angle represented by a vector.
        /// </summary>
        /// <param name="Vector">The vector to analyze.</param>
        /// <returns>The angle in radians between (0, 0) and the provided parameter.</returns>
        public static float GetAngle(Vector2 Vector)
        {
            // Atan2 takes (X, -Y), so 0 radians points up (negative Y on screen) and angles grow
            // clockwise. (0, -1) gives 0 and (1, 0) gives pi/2.
            return (float)Math.Atan2(Vector.X, -Vector.Y);
        }

        /// <summary>
        /// Returns a Vector2 of length 1 of the provided angle.
        /// </summary>
        /// <param name="Angle">Angle to find the coordinates of the Vector 2 for.</param>
        /// <returns>A Vector2 of length 1 of the provided angle.</returns>
        public static Vector2 GetVector(float Angle)
        {
            // This is the inverse of GetAngle with the same up-is-zero convention. Angle 0 gives
            // (0, -1) and pi/2 gives (1, 0).
            return new Vector2((float)Math.Sin(Angle), -(float)Math.Cos(Angle));
        }

        /// <summary>
        /// Creates a vector between Target and Source.
        /// </summary>
        /// <param name="Source">Source of the vector.</param>
        /// <param name="Target">Target that the vector is created for.</param>
        /// <returns>The normalized direction from Source to Target.</returns>
        public static Vector2 PointTo(Vector2 Source, Vector2 Target)
        {
            // Target is a copy, so the caller's vector is not changed. If Source equals Target,
            // the zero vector normalizes to NaN components.
            Target -= Source;
            Target.Normalize();
            return Target;
        }

        /// <summary>
        /// Gets a random integer between Min and Max.
        /// Range: Min <= x <= Max
        /// </summary>
        /// <returns>A random integer.</returns>
        public static int GetRandomInteger(int Min, int Max)
        {
            // Random.NextInt64 excludes its upper bound, so adding 1 makes Max reachable.
            return (int)randomize.NextInt64(Min, (long)Max + 1);
        }

        /// <summary>
        /// Gets a random double between 0 and 1.
        /// Range: 0 <= x < 1
        /// </summary>
        /// <returns>A random double.</returns>
        public static double GetRandomDouble()
        {
            return randomize.NextDouble();
        }

        /// <summary>
        /// Gets a random number between two numbers.
        /// </summary>
        /// <param name="a">Min number.</param>
        /// <param name="b">Max number.</param>
        /// <returns>A number between those two numbers.</returns>
        public static float Lerp(float a, float b)
        {
            // The result falls in [a, b), since NextDouble never returns 1.
            return MathHelper.Lerp(a, b, (float)randomize.NextDouble());
        }

        /// <summary>
        /// Wraps an angle so that it stays between 0 and 360.
        /// </summary>
        /// <param name="angle">The angle to wrap.</param>
        /// <returns>The wrapped angle.</returns>
        public static float WrapAngle360(float angle)
        {
            // Every angle wraps into [0, 360). For example, -30 becomes 330 and 730 becomes 10.
            angle %= 360;
            if (angle < 0) angle += 360;
            if (angle >= 360) angle -= 360;
            return angle;
        }

        /// <summary>
        /// Rotates an angle closer and closer towards an angle provided.
        /// </summary>
        /// <param name="currentAngle">The angle to rotate.</param>
        /// <param name="desiredAngle">The angle to turn to.</param>
        /// <param name="turnSpeed">How fast it turns in radians.</param>
        /// <returns>The rotated angle.</returns>
        public static float Turn(float currentAngle, float desiredAngle, float turnSpeed)
        {
            // Wrapping to [-pi, pi] takes the shorter way around, so going from 3 to -3 turns by
            // about +0.28 rather than -6.
            float difference = MathHelper.WrapAngle(desiredAngle - currentAngle);
            // This caps each call at turnSpeed, so repeated calls converge without overshooting
            // the target.
            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);
            return MathHelper.WrapAngle(currentAngle + difference);
        }

        public static Color Color_Pastel()
        {
            // Each channel is in 128..255, which keeps colours light.
            return new Color(randomize.Next(128, 256), randomize.Next(128, 256), randomize.Next(128, 256));
        }

        public static Color Color_All()
        {
            return new Color(randomize.Next(0, 256), randomize.Next(0, 256), randomize.Next(0, 256));
        }

        #endregion
    }
}
