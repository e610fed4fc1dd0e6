/*
 * Pairs a texture loaded through a ContentManager with an on-screen position and size and a source
 * region inside that texture, and draws them through a SpriteBatch. Geometry helpers derive center
 * points, a bounding box that tolerates negative width or height, and an axis-aligned rectangle
 * enclosing the rotated sprite. Edge checks build a list of play-field sides the sprite crosses,
 * and moveInBounds takes that list to pull the position back inside.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace RTS
{
    /// <summary>
    /// Represents a sprite that can be drawn on the screen.
    /// </summary>
    public class Sprite
    {
        #region Fields

        Texture2D tex;
        Vector2 pos;
        /// <summary>
        /// width and height are the on-screen size and may be negative; the tPos and tWidth/tHeight
        /// fields select the source region of the texture.
        /// </summary>
        int width, height, tPosX, tPosY, tWidth, tHeight;
        bool visible;
        public SpriteEffects Effects = SpriteEffects.None;

        #endregion

        #region Properties

        public Vector2 Position
        {
            get { return pos; }
            set { pos = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public int TexPositionX
        {
            get { return tPosX; }
            set { tPosX = value; }
        }

        public int TexPositionY
        {
            get { return tPosY; }
            set { tPosY = value; }
        }

        public int TexHeight
        {
            get { return tHeight; }
            set { tHeight = value; }
        }

        public int TexWidth
        {
            get { return tWidth; }
            set { tWidth = value; }
        }
        //Vector2 positions of major points
        public Vector2 CenterPosition
        {
            // Integer division drops half pixels, so a Width of 5 puts the center 2 pixels right
            // of Position.X.
            get { return new Vector2(Position.X + Width / 2, Position.Y + Height / 2); }
        }

        public Vector2 TopCenterPosition
        {
            get { return new Vector2(Position.X + Width / 2 , Position.Y); }
        }

        public Vector2 BottomCenterPosition
        {
            get { return new Vector2(Position.X + Width/2, Position.Y + Height); }
        }

        public bool hasCollidedWith(Sprite sprite)
        {
            // Both boxes lie flat at z = 0, so only their x and y extents decide the result.
            return boundingBox().Intersects(sprite.boundingBox());
        }

        public BoundingBox boundingBox()
        {
            //A special way to calculate the bounding boxes of our sprites
            //needs to be used due to some of the dimensions containing negatives
            Vector2 topLeft = topLeftCorner();
            
            // Absolute sizes keep Max at or above Min. With Position (50,20) and width -30, the
            // box spans x 20 to 50.
            return new BoundingBox(new Vector3(topLeft.X,topLeft.Y,0), new Vector3(topLeft.X + Math.Abs(width), 
                topLeft.Y + Math.Abs(height), 0));
            
        }

        public Rectangle getBoundingRectangle(double rotation, Vector2 rotationPoint)
        {
            // This matrix rotates by rotation (clockwise on screen, as SpriteBatch does), then
            // subtracts rotationPoint, so the result is relative to rotationPoint.
            Matrix transform = new Matrix((float)Math.Cos(rotation), (float)Math.Sin(rotation), 0, 0, -(float)Math.Sin(rotation), (float)Math.Cos(rotation),
                0, 0, 0, 0, 1, 0, -rotationPoint.X, -rotationPoint.Y, 0, 1);
            // SpriteRectangle truncates Position to whole pixels before the corners are taken.
            Vector2 topLeft = new Vector2(SpriteRectangle.Left, SpriteRectangle.Top);
            Vector2 topRight = new Vector2(SpriteRectangle.Right, SpriteRectangle.Top);
            Vector2 bottomLeft = new Vector2(SpriteRectangle.Left, SpriteRectangle.Bottom);
            Vector2 bottomRight = new Vector2(SpriteRectangle.Right, SpriteRectangle.Bottom);

            Vector2.Transform(ref topLeft, ref transform, out topLeft);
            Vector2.Transform(ref topRight, ref transform, out topRight);
            Vector2.Transform(ref bottomLeft, ref transform, out bottomLeft);
            Vector2.Transform(ref bottomRight, ref transform, out bottomRight);

            
            // Min and max over all four transformed corners give the axis-aligned box that
            // encloses the rotated rectangle.
            Vector2 min = Vector2.Min(Vector2.Min(topLeft, topRight), Vector2.Min(bottomLeft, bottomRight));
            Vector2 max = Vector2.Max(Vector2.Max(topLeft, topRight), Vector2.Max(bottomLeft, bottomRight));

            // With a 10x4 sprite at (0,0), rotation π/2 and rotationPoint zero, the corners map to
            // (0,0), (0,10), (-4,0) and (-4,10), giving Rectangle(-4, 0, 4, 10).
            return new Rectangle((int)min.X, (int)min.Y, (int)(max.X - min.X), (int)(max.Y - min.Y));
        }

        public List<Side> overlappingWindowSide(Rectangle playField)
        {
            
            List<Side> overlap = new List<Side>();
            // The left and top limits are 0 and the right and bottom limits are the play field's
            // Width and Height; the play field's own X and Y are not used.
            if (Position.X < 0)
                overlap.Add(Side.Left);
            if (Position.X + Width > playField.Width)
                overlap.Add(Side.Right);
            if (Position.Y < 0)
                overlap.Add(Side.Up);
            if (Position.Y + Height > playField.Height)
                overlap.Add(Side.Down);
            // None is added only when the list is otherwise empty, so the first entry is None
            // exactly when no edge is crossed.
            if (overlap.Count == 0)
                overlap.Add(Side.None);
            return overlap;

        }
        //If something is overlapping the window it returns true
        public bool isOverlappingWindow(Rectangle playField)
        {
            List<Side> sides = overlappingWindowSide(playField);
            if (sides[0] == Side.None)
                return false;
            else
                return true;
        }

        public void moveInBounds(List<Side> sides, Rectangle playField)
        {
            // Sides arrive in the order Left, Right, Up, Down. If a sprite is wider than the
            // field, both Left and Right are listed and the Right case, applied last, decides X.
            foreach (Side side in sides)
            {
                switch (side)
                {
                    case Side.Left:
                        Position = new Vector2(0, Position.Y);
                        break;
                    case Side.Right:
                        // With a field 800 wide and Width 64, a sprite at X 780 is moved to X 736.
                        Position = new Vector2(playField.Width - Width, Position.Y);
                        break;
                    case Side.Up:
                        Position = new Vector2(Position.X, 0);
                        break;
                    case Side.Down:
                        Position = new Vector2(Position.X, playField.Height - Height);
                        break;
                    default:
                        break;
                }
            }
        }

        public bool isVisible
        {
            get { return visible; }
            set { visible = value; }
        }

        public Rectangle SpriteRectangle
        {
            // Negative Width or Height pass through unchanged here, unlike in boundingBox.
            get { return new Rectangle((int)Position.X, (int)Position.Y, Width, Height); }
        }

        public Rectangle TexRectangle
        {
            // This is the source rectangle, so a sprite can draw just one region of a sprite
            // sheet.
            get { return new Rectangle(TexPositionX, TexPositionY, TexWidth, TexHeight); }
        }

        public Texture2D Texture
        {
            get { return tex; }
            set { tex = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new sprite.
        /// </summary>
        public Sprite(string assetName, ContentManager contentManager)
        {
            // Set default values for all properties.
            tex = contentManager.Load<Texture2D>(assetName);
            Position = Vector2.Zero;
            // The on-screen size and the source region both start as the full texture, so the
            // sprite first draws the whole image at its natural size.
            Width = tex.Width;
            Height = tex.Height;
            TexPositionX = 0;
            TexPositionY = 0;
            TexWidth = tex.Width;
            TexHeight = tex.Height;
            isVisible = true;
        }
        #endregion

        #region Public methods

        public void Draw(SpriteBatch spriteBatch, Color color) {
            // The texture is scaled from TexRectangle into SpriteRectangle and tinted with color.
            spriteBatch.Draw(tex, SpriteRectangle, TexRectangle, color);
        }

        public void changeTexture(Texture2D tex2, SpriteBatch spriteBatch, Color color)
        {
            // tex2 is drawn only for this call; the stored texture is left as it was.
            spriteBatch.Draw(tex2, SpriteRectangle, TexRectangle, color);
        }

        public void flipTexture(SpriteEffects effect, Texture2D tex, SpriteBatch spriteBatch, Color color) {
            // The effect argument is used here rather than the Effects field, with no rotation, a
            // zero origin and depth 0.
            spriteBatch.Draw(tex, SpriteRectangle, TexRectangle, color, 0, Vector2.Zero, effect, 0);
        }

        //Draw the border around the sprites for debugging or customization options
        public void DrawBorder(SpriteBatch spriteBatch, Color color)
        {
            Vector2 topLeft = topLeftCorner();

            // Each edge is the sprite's own texture stretched into a one-pixel strip and tinted,
            // so the border's look depends on that texture.
            spriteBatch.Draw(tex, new Rectangle((int)topLeft.X, (int)topLeft.Y, Math.Abs(width), 1), color);
            spriteBatch.Draw(tex, new Rectangle((int)topLeft.X, (int)topLeft.Y, 1, Math.Abs(height)), color);
            // The bottom and right strips start at topLeft plus the absolute size, one pixel past
            // the box that boundingBox reports.
            spriteBatch.Draw(tex, new Rectangle((int)topLeft.X, (int)topLeft.Y + Math.Abs(height), Math.Abs(width), 1), color);
            spriteBatch.Draw(tex, new Rectangle((int)topLeft.X + Math.Abs(width), (int)topLeft.Y, 1, Math.Abs(height)), color);
        }
        #endregion
        private Vector2 topLeftCorner()
        {
            Vector2 actualPosition = pos;

            // A negative size means the sprite extends left or up from pos, so the true corner is
            // pos plus that size.
            if (width < 0)
                actualPosition.X = actualPosition.X + width;
            if (height < 0)
                actualPosition.Y = actualPosition.Y + height;

            return actualPosition;
        }
        public enum Side
        {
            Left,
            Right,
            Up,
            Down,
            /// <summary>
            /// None marks a list with no crossed edges; moveInBounds ignores it through its default
            /// case.
            /// </summary>
            None
        }
   }
}
