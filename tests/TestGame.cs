using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using RTS;
using Xunit;

// MonoGame runs one Game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RTS.Tests
{
    /// <summary>
    /// The real game, started under Xvfb, stepped in fixed 16 ms frames. Games are kept, never
    /// disposed nor finalized: a disposed game shuts MonoGame's sound down for the rest of the
    /// process, and a finalized one frees its window off the thread that made it.
    /// </summary>
    public class TestGame : Game1
    {
        static readonly System.Collections.Generic.List<TestGame> started = new System.Collections.Generic.List<TestGame>();
        TimeSpan total;

        public TestGame()
        {
            started.Add(this);
            RunOneFrame();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                total += TimeSpan.FromMilliseconds(16);
                GameTime gameTime = new GameTime(total, TimeSpan.FromMilliseconds(16));
                Update(gameTime);
                Draw(gameTime);
            }
        }

        /// <summary>Hands Game1 a press of the left or right button at a point.</summary>
        public void Press(Vector2 at, bool right = false)
        {
            ButtonState left = right ? ButtonState.Released : ButtonState.Pressed;
            MouseState up = new MouseState((int)at.X, (int)at.Y, 0, ButtonState.Released, ButtonState.Released,
                ButtonState.Released, ButtonState.Released, ButtonState.Released);
            HandleMouse(new MouseState((int)at.X, (int)at.Y, 0, left, ButtonState.Released,
                right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released), up);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }
    }
}
