/*
 * Minimal GameComponent holding a start location and a sprite field; EnemyAI derives from it, and
 * Initialize and Update only defer to GameComponent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    public class Ufo : GameComponent
    {
        private Sprite sprite;
        Vector2 loc;

        public Ufo(Game game, Vector2 loc) : base(game)
        {
            this.loc = loc;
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
