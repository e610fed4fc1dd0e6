using System;
using Microsoft.Xna.Framework;
using RTS;
using Xunit;

// MonoGame runs one Game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RTS.Tests
{
    /// <summary>The real game, started under Xvfb, stepped in fixed 16 ms frames.</summary>
    public class TestGame : Game1
    {
        TimeSpan total;

        public TestGame()
        {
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

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }
    }
}
