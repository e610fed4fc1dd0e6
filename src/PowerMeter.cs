/*
 * Battery gauge: each Update sums the charge of selected, non-abducted sheep, and Draw shows it as
 * a bar partly covered by a background cropped from the top, under a fixed overlay. SheepList must
 * be called before Update, which walks sheeps, and LoadContent before Draw.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    public class PowerMeter : GameComponent
    {
        public Sprite batteryBar;
        public Sprite batteryBg;
        public Sprite batteryOverlay;
        Vector2 position;
        /// <summary>
        /// Gauge height in pixels, fully covered when charge is zero.
        /// </summary>
        public float totalHeight = 169;
        public List<Sheep> sheeps;
        public float totalCharge;

        public PowerMeter(Game game) : base(game)
        {
            // Fixed screen position shared by all three sprites.
            position = new Vector2(720, 400);
        }

        public void LoadContent()
        {
            batteryBg = new Sprite("battery_bg", this.Game.Content);
            batteryBar = new Sprite("battery_bar", this.Game.Content);
            batteryOverlay = new Sprite("battery_overlay", this.Game.Content);

            batteryBg.Position = position;
            batteryBar.Position = position;
            batteryOverlay.Position = position;
            batteryBg.Width = 60;
            batteryBar.Width = 60;
            batteryOverlay.Width = 60;
            // Shifts the overlay so its center matches the background's center.
            batteryOverlay.Position -= batteryOverlay.CenterPosition - batteryBg.CenterPosition;
        }

        public override void Initialize()
        {
            totalHeight = 169;
            base.Initialize();
        }

        public void SheepList(ref List<Sheep> sheepList)
        {
            sheeps = sheepList;
        }

        public override void Update(GameTime gameTime)
        {
            // Recomputed from scratch each frame, so deselecting a sheep drops its charge at once.
            totalCharge = 0;
            foreach (Sheep sheep in sheeps)
            {
                if (sheep.isSelected && sheep.state != Sheep.States.ABDUCTED)
                    totalCharge += sheep.charge;
            }

            base.Update(gameTime);
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            // Bar first, then the covering background, then the overlay; swapping the first two
            // would hide the covering.
            batteryBar.Draw(spriteBatch, Color.White);
            // The background covers the bar from the top; with 1250 charge and height 169 it is
            // 169 - 84.5 = 84 pixels, showing half the bar.
            batteryBg.Height = (int)(totalHeight - (totalHeight * totalCharge / 2500));
            batteryBg.Draw(spriteBatch, Color.White);
            batteryOverlay.Draw(spriteBatch, Color.White);
        }
    }
}
