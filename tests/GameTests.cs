using Microsoft.Xna.Framework;
using Xunit;

namespace RTS.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartsWithEveryPartAndTheUfoGoesForASheep()
        {
            using (TestGame game = new TestGame())
            {
                Enemy enemy = game.enemyAI.enemyObj;
                Vector2 start = enemy.ufoSprite.CenterPosition;
                game.Frames(30);

                Assert.Equal(6, game.sheeps.Count);
                Assert.Equal(3, game.trees.Count);
                Assert.NotNull(game.powerMeter.batteryBar);
                Assert.InRange(TestGame.Field<int>(game.clock, "timeLeft"), 1, 3 * 60 * 1000 - 1);
                Assert.NotNull(enemy.target);
                Vector2 hover = enemy.target.Sprite.CenterPosition - new Vector2(0, enemy.floatHeight);
                Assert.True((hover - enemy.ufoSprite.CenterPosition).Length() < (hover - start).Length());
            }
        }
    }
}
