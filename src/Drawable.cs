/*
 * Abstract base for game components that own a Sprite and must implement Draw; Initialize and
 * Update only pass through to GameComponent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    public abstract class Drawable : GameComponent
    {
        /// <summary>
        /// Left null by default and assigned by subclasses in their own LoadContent.
        /// </summary>
        public Sprite sprite;
        public abstract void Draw(SpriteBatch spriteBatch);

        public Drawable(Game game) : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
