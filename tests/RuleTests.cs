/*
 * Checks the lower level rules that the game tests depend on: sprite boxes and rectangles, keeping
 * sprites inside the window, how the UFO picks targets, the bounds on charge, and ignoring mouse
 * buttons that are held down. Each test builds a TestGame for its content and then calls the
 * members directly instead of playing through frames.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RTS.Tests
{
    /// <summary>The rules the jobs rest on, where a fault would break one.</summary>
    public class RuleTests
    {
        [Fact]
        public void SpriteBoxWithNegativeSizesSpansBackFromItsPosition()
        {
            TestGame game = new TestGame();
            Sprite sprite = new Sprite("chargeBar", game.Content);
            sprite.Position = new Vector2(100, 50);
            sprite.Width = -40;
            sprite.Height = -20;

            BoundingBox box = sprite.boundingBox();
            // With negative sizes the box runs back from the position: 100 - 40 = 60 and 50 - 20 =
            // 30.
            Assert.Equal(new Vector3(60, 30, 0), box.Min);
            Assert.Equal(new Vector3(100, 50, 0), box.Max);
            Sprite other = new Sprite("chargeBar", game.Content);
            other.Position = new Vector2(95, 45);
            Assert.True(sprite.hasCollidedWith(other));
            // At x 101 the other sprite starts past the box's right edge at 100, so the two do not
            // touch.
            other.Position = new Vector2(101, 45);
            Assert.False(sprite.hasCollidedWith(other));
        }

        [Fact]
        public void SpriteRectangleIsTurnedAndMadeRelativeToTheRotationPoint()
        {
            TestGame game = new TestGame();
            Sprite sprite = new Sprite("chargeBar", game.Content);
            sprite.Position = new Vector2(10, 20);
            sprite.Width = 40;
            sprite.Height = 20;

            // At angle zero the rectangle only moves by the rotation point, giving (10 - 5, 20 -
            // 5), and its size stays 40 by 20.
            Assert.Equal(new Rectangle(5, 15, 40, 20), sprite.getBoundingRectangle(0, new Vector2(5, 5)));
            // A quarter turn swaps the width and height to 20 by 40.
            Assert.Equal(new Rectangle(-40, -10, 20, 40), sprite.getBoundingRectangle(MathHelper.PiOver2, new Vector2(0, 20)));
        }

        [Fact]
        public void SpriteOverWindowSidesIsMovedBackInside()
        {
            TestGame game = new TestGame();
            Rectangle field = new Rectangle(0, 0, 800, 600);
            Sprite sprite = new Sprite("chargeBar", game.Content);
            sprite.Position = new Vector2(10, 10);
            Assert.Equal(new List<Sprite.Side> { Sprite.Side.None }, sprite.overlappingWindowSide(field));
            Assert.False(sprite.isOverlappingWindow(field));

            sprite.Position = new Vector2(-5, 590);
            List<Sprite.Side> sides = sprite.overlappingWindowSide(field);
            // The sprite crosses the left edge at x -5 and the bottom edge because of its height
            // at y 590, so both sides are reported, in the order Left then Down.
            Assert.Equal(new List<Sprite.Side> { Sprite.Side.Left, Sprite.Side.Down }, sides);
            sprite.moveInBounds(sides, field);
            // Each side that is crossed is corrected on its own axis: x becomes 0 and y becomes
            // 600 - 20.
            Assert.Equal(new Vector2(0, 580), sprite.Position);

            sprite.Position = new Vector2(790, -3);
            sprite.moveInBounds(sprite.overlappingWindowSide(field), field);
            // The top is clamped to 0 and the right side to 800 - 64.
            Assert.Equal(new Vector2(736, 0), sprite.Position);
        }

        [Fact]
        public void UfoPicksOnlyOpenSheepAndEndsAnAbductionByTakingTheSheep()
        {
            TestGame game = new TestGame();
            Enemy enemy = game.enemyAI.enemyObj;
            Sheep[] all = game.sheeps.ToArray();
            foreach (Sheep sheep in all.Skip(1))
                sheep.isHiding = true;
            // With every other sheep hiding and the first one abducted, no sheep is open, so
            // pickTarget leaves target null.
            all[0].state = Sheep.States.ABDUCTED;
            enemy.pickTarget();
            Assert.Null(enemy.target);

            all[0].state = Sheep.States.NORMAL;
            // Once the first sheep is back to normal it is the only open sheep, and the list holds
            // it twice.
            Assert.Equal(new[] { all[0], all[0] }, game.enemyAI.openSheep());
            enemy.pickTarget();
            Assert.Equal(all[0], enemy.target);

            // The game runs until the targeted sheep is taken out of the game list, for at most
            // 1000 frames.
            for (int i = 0; i < 1000 && game.sheeps.Contains(all[0]); i++)
                game.Frames(1);
            Assert.DoesNotContain(all[0], game.sheeps);
            // The taken sheep ends up within 10 pixels of the UFO's centre height.
            Assert.True(all[0].Sprite.CenterPosition.Y - enemy.ufoSprite.CenterPosition.Y < 10);
            Assert.False(enemy.isBeamingUp);
            Assert.Equal(5, game.sheeps.Count);
            // After the abduction the UFO has already picked one of the five sheep that remain.
            Assert.Contains(enemy.target, game.sheeps);
        }

        [Fact]
        public void ChargeStaysWithinZeroAndAHundred()
        {
            TestGame game = new TestGame();
            game.Frames(20);
            Sheep still = game.sheeps[4], running = game.sheeps[5];
            still.charge = 0.02f;
            running.charge = 99.8f;
            running.destination = new Vector2(650, 580);
            game.Frames(1);

            // A still sheep losing charge from 0.02 stops at 0 and does not go negative.
            Assert.Equal(0, still.charge);
            // A running sheep gaining charge from 99.8 stops at 100.
            Assert.Equal(100, running.charge);
        }

        [Fact]
        public void AHeldButtonDoesNothing()
        {
            TestGame game = new TestGame();
            Sheep sheep = game.sheeps[1];
            Point at = sheep.Sprite.CenterPosition.ToPoint();
            // The left and right buttons are both down in this state.
            MouseState held = new MouseState(at.X, at.Y, 0, ButtonState.Pressed, ButtonState.Released,
                ButtonState.Pressed, ButtonState.Released, ButtonState.Released);
            sheep.isSelected = true;
            Vector2 destination = sheep.destination;

            // The previous and current states are the same, so no button goes from up to down and
            // neither selection nor destination changes.
            game.HandleMouse(held, held);
            Assert.True(sheep.isSelected);
            Assert.Equal(destination, sheep.destination);
        }
    }
}
