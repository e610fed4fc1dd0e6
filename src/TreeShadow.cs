/*
 * Standalone shadow drawn unscaled from the cell at (0, 128) of the same shadow sheet Tree uses;
 * LoadContent places it relative to the constructor location and Draw paints it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    public class TreeShadow : GameComponent
    {
        public Sprite sprite;
        Vector2 loc;

        public TreeShadow(Game game, Vector2 loc) : base(game)
        {
            this.loc = loc;
        }
        public override void Initialize()
        {

            base.Initialize();
        }

        public void LoadContent()
        {
            sprite = new Sprite("shadow_sprites", this.Game.Content);

            sprite.TexWidth = 384;
            sprite.TexHeight = 384;
            sprite.Width = 384;
            sprite.Height = 384;
            sprite.TexPositionX = 0;
            sprite.TexPositionY = 128;
            // Computed after Width and Height are set, so BottomCenterPosition is read with the
            // 384-pixel size.
            sprite.Position = loc - sprite.BottomCenterPosition;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch, Color.White);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
