/*
 * Tests whole game behaviours by driving a TestGame a frame or a mouse press at a time and
 * asserting on the public state of sheep, trees, the UFO, the power meter and the clock. Private
 * fields are read by name through TestGame.Field. Each test builds its own game, so no state
 * passes between tests. Frames advances the game, so assertions placed after it check what those
 * frames changed.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RTS.Tests
{
    /// <summary>One test a job, through Game1 as the player drives it.</summary>
    public class GameTests
    {
        [Fact]
        public void StartsWithEveryPartAndTheUfoGoesForASheep()
        {
            TestGame game = new TestGame();
            Enemy enemy = game.enemyAI.enemyObj;
            Vector2 start = enemy.ufoSprite.CenterPosition;
            // The bound 3 * 60 * 1000 - 1 = 179999 checks that the clock has started below a full
            // three minutes and has not yet reached zero.
            game.Frames(30);

            Assert.Equal(6, game.sheeps.Count);
            Assert.Equal(3, game.trees.Count);
            Assert.NotNull(game.powerMeter.batteryBar);
            Assert.InRange(TestGame.Field<int>(game.clock, "timeLeft"), 1, 3 * 60 * 1000 - 1);
            Assert.NotNull(enemy.target);
            Vector2 hover = enemy.target.Sprite.CenterPosition - new Vector2(0, enemy.floatHeight);
            // After 30 frames the UFO must be closer to the point floatHeight above its target
            // than it was at the start.
            Assert.True((hover - enemy.ufoSprite.CenterPosition).Length() < (hover - start).Length());
        }

        [Fact]
        public void LeftPressTogglesSelectionAndANewlySelectedSheepBleats()
        {
            TestGame game = new TestGame();
            Sheep sheep = game.sheeps[1];
            // The bleat instance is fetched before the press so that its state can be checked
            // right after the selection.
            SoundEffectInstance bleat = TestGame.Field<SoundEffectInstance>(TestGame.Field<SoundFX>(sheep, "soundfx"), "bleat01");

            game.Press(sheep.Sprite.CenterPosition);
            Assert.True(sheep.isSelected);
            Assert.Equal(SoundState.Playing, bleat.State);
            // Selecting one sheep must leave every other sheep unselected.
            Assert.Single(game.sheeps, s => s.isSelected);

            // A second left press on the same sheep clears its selection.
            game.Press(sheep.Sprite.CenterPosition);
            Assert.False(sheep.isSelected);
        }

        [Fact]
        public void RightPressRunsTheSelectedSheepThereAndRunningCharges()
        {
            TestGame game = new TestGame();
            Sheep sheep = game.sheeps[4];
            Vector2 point = new Vector2(400, 560);
            sheep.isSelected = true;
            game.Press(point, right: true);

            Assert.Equal(point, sheep.destination);
            // The right press moves only selected sheep, so no other sheep gets this point.
            Assert.DoesNotContain(game.sheeps, s => s != sheep && s.destination == point);
            game.Frames(70);
            // Seventy frames are enough for the sheep to reach the point exactly and stop there.
            Assert.Equal(point, sheep.Sprite.CenterPosition);
            // Running gains charge, and 70 frames of it must give between 20 and 30.
            Assert.InRange(sheep.charge, 20, 30);

            // Sent back left, though still right of where it started, it faces left.
            game.Press(new Vector2(300, 540), right: true);
            game.Frames(2);
            Assert.True(TestGame.Field<bool>(sheep, "facingLeft"));
        }

        [Fact]
        public void ASheepUnderATreeHidesDischargesSlowlyAndTheUfoLeavesIt()
        {
            TestGame game = new TestGame();
            Sheep sheep = game.sheeps[5];
            BoundingBox under = game.trees[2].bb;
            sheep.isSelected = true;
            // The midpoint of the tree's box is taken from its Min and Max corners so that the
            // sheep stops under the tree.
            game.Press((new Vector2(under.Min.X, under.Min.Y) + new Vector2(under.Max.X, under.Max.Y)) / 2, right: true);
            game.Frames(60);

            Assert.True(sheep.isHiding);
            Assert.Equal(Color.Gray, TestGame.Field<Color>(sheep, "color"));
            sheep.charge = 50;
            game.Frames(10);
            // Ten hiding frames take 10 * dischargeDelta * treeBuffFactor off 50, and the check
            // holds to three decimal places.
            Assert.Equal(50 - 10 * sheep.dischargeDelta * sheep.treeBuffFactor, sheep.charge, 3);
            Assert.DoesNotContain(sheep, game.enemyAI.openSheep());
            // The hiding sheep is forced on as the target, and one frame later the UFO must have
            // moved to another sheep.
            game.enemyAI.enemyObj.target = sheep;
            game.Frames(1);
            Assert.NotEqual(sheep, game.enemyAI.enemyObj.target);
        }

        [Fact]
        public void SheepSentAtTheUfoStrikeItUntilItExplodesAndReleasesItsSheep()
        {
            TestGame game = new TestGame();
            Enemy enemy = game.enemyAI.enemyObj;
            // Frames run one at a time, at most 1000, until the UFO starts beaming, so its target
            // is the sheep being taken.
            for (int i = 0; i < 1000 && !enemy.isBeamingUp; i++)
                game.Frames(1);
            Sheep beamed = enemy.target;
            // Only sheep within 350 pixels of the UFO are used as attackers, and the beamed sheep
            // is left out.
            Sheep[] near = game.sheeps.Where(s => s != beamed
                && (s.Sprite.CenterPosition - enemy.ufoSprite.CenterPosition).Length() < 350).ToArray();
            Assert.NotEmpty(near);
            foreach (Sheep sheep in near)
            {
                sheep.isSelected = true;
                sheep.charge = 40;
            }

            game.Press(enemy.ufoSprite.CenterPosition, right: true);
            // A right press on the UFO makes it the target of every selected sheep instead of
            // sending them to a point.
            Assert.All(near, s => Assert.Equal(enemy, s.target));
            game.Frames(1);
            // Each strike takes the sheep's whole charge off 1200 hitpoints, so with two attackers
            // the UFO is left with 1200 - 80 = 1120.
            Assert.Equal(1200 - 40 * near.Length, enemy.hitpoints);
            Assert.All(near, s => Assert.Equal(0, s.charge));
            Assert.False(enemy.isDead);

            // Giving one sheep exactly the remaining hitpoints as charge makes the next strike
            // bring them to zero.
            near[0].charge = enemy.hitpoints;
            game.Press(enemy.ufoSprite.CenterPosition, right: true);
            game.Frames(2);
            Assert.Equal(0, enemy.hitpoints);
            Assert.True(enemy.isDead);
            Assert.Equal(Sheep.States.NORMAL, beamed.state);
            Assert.False(beamed.is_abducted);
            Assert.Null(enemy.target);
            // Two frames after death the explosion counter is counting, and 30 more frames run it
            // out to -1.
            Assert.InRange(enemy.explosionFCounter, 1, 14);
            game.Frames(30);
            Assert.Equal(-1, enemy.explosionFCounter);

            // A dead saucer is no target: the press sends the sheep to the point.
            game.Press(enemy.ufoSprite.CenterPosition, right: true);
            Assert.Null(near[0].target);
        }

        [Fact]
        public void MeterShowsTheChargeOfSelectedSheepNotAbducted()
        {
            TestGame game = new TestGame();
            Sheep[] s = game.sheeps.ToArray();
            s[0].isSelected = s[1].isSelected = s[2].isSelected = true;
            s[0].charge = 30;
            s[1].charge = 20;
            s[2].charge = 50;
            s[2].state = Sheep.States.ABDUCTED;
            s[3].charge = 60;
            game.Frames(2);

            // s[2] is abducted and s[3] is not selected, so only 30 + 20 = 50 is counted.
            Assert.Equal(s[0].charge + s[1].charge, game.powerMeter.totalCharge);
            // With half the maximum charge shown, the bar is drawn shorter than its full height.
            Assert.True(game.powerMeter.batteryBg.Height < game.powerMeter.totalHeight);
        }

        [Fact]
        public void ClockCountsDownAndStopsAtZero()
        {
            TestGame game = new TestGame();
            int before = TestGame.Field<int>(game.clock, "timeLeft");
            game.Frames(60);
            // Sixty frames at 16 ms each take 960 ms off the time left.
            Assert.Equal(before - 60 * 16, TestGame.Field<int>(game.clock, "timeLeft"));

            for (int i = 0; i < 200; i++)
                game.clock.Update(new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(999)));
            Assert.Equal(0, TestGame.Field<int>(game.clock, "timeLeft"));
        }
    }
}
