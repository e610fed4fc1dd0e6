/*
 * A half-scale tree and its shadow, cut from two 384-pixel sheets, with a thin rectangle near the
 * shadow's base kept as a flat collision area. LoadContent builds everything from the constructor
 * location; Draw paints only the trunk and DrawShadow only the shadow, so both calls are needed
 * for the full tree.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    public class Tree : Drawable
    {
        public Sprite shadow;
        Vector2 loc;
        Vector2 shadowOffset;

        public BoundingBox bb;
        public Rectangle boundingBox;
        float scale;

        public Tree(Game game, Vector2 loc) : base(game)
        {
            this.loc = loc;
        }

        public void LoadContent()
        {
            sprite = new Sprite("tree_sprites", this.Game.Content);
            shadow = new Sprite("shadow_sprites", this.Game.Content);
            scale = 0.5f;

            //trunk
            sprite.TexWidth = 384;
            sprite.TexHeight = 384;
            // Scale 0.5 draws the 384-pixel cell at 192 pixels.
            sprite.Width = (int)(384 * scale);
            sprite.Height = (int)(384 * scale);
            sprite.TexPositionX = 0;
            sprite.TexPositionY = 0;
            sprite.Position = loc;


            // Shadow sits 5% of the trunk height lower, 9.6 pixels at 192.
            shadowOffset = new Vector2(0, sprite.Height * 0.05f);
            //Shadow
            shadow.TexWidth = 384;
            shadow.TexHeight = 384;
            shadow.Width = (int)(384 * scale);
            shadow.Height = (int)(384 * scale);
            shadow.TexPositionX = 0;
            shadow.TexPositionY = 128;
            shadow.Position = sprite.Position + shadowOffset;
            // For a 192-pixel shadow the box starts 24 pixels in and 144 down, and is 144 wide and
            // 12 high since 192 / 15 truncates.
            boundingBox = new Rectangle((int)shadow.Position.X + shadow.Width / 8, (int)shadow.Position.Y + shadow.Height * 3 / 4, shadow.Width * 3 / 4, shadow.Height / 15);
            // Same area as boundingBox, as a flat BoundingBox at z = 0.
            bb = new BoundingBox(new Vector3(boundingBox.X, boundingBox.Y, 0), new Vector3(boundingBox.X + boundingBox.Width, boundingBox.Y + boundingBox.Height, 0));
        }

        public override void Initialize()
        {

            base.Initialize();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch, Color.White);
        }
        public void DrawShadow(SpriteBatch spriteBatch)
        {
            shadow.Draw(spriteBatch, Color.White);
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
