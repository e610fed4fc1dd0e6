/*
 * A single UFO repeatedly picks a random free sheep from its EnemyAI and flies to a point
 * floatHeight above it. On arrival it snaps into place, marks the sheep ABDUCTED and beams until
 * the sheep's center is within 10 pixels of its own, then removes the sheep from the shared list
 * and picks again. Update drives movement and abduction; Draw paints only the translucent
 * spotlight. DrawShip paints the hull from a left or right sheet cell chosen by heading and beam
 * state, tinted by hitpoints, plus the explosion once dead. isClicked tests that same cell per
 * pixel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    public class Enemy : Drawable
    {
        public Sprite ufoSprite;
        public Sprite eSprite;

        Vector2 loc;
        Vector2 direction;
        /// <summary>
        /// Last nonzero heading, kept when direction becomes zero so the ship keeps facing the same
        /// way; its signs select the sheet cell in DrawShip and isClicked.
        /// </summary>
        Vector2 oldDirection;
        /// <summary>
        /// Pixels per millisecond; at 0.09 and a 16 ms frame the ship moves 1.44 pixels.
        /// </summary>
        float currentSpeed;
        float maxSpeed;
        float minSpeed;
        float acceleration;

        /// <summary>
        /// Vertical gap between the hull center and the target sheep's center while hovering;
        /// LoadContent also uses it for the spotlight height.
        /// </summary>
        public float floatHeight;

        EnemyAI ai;

        /// <summary>
        /// isBeamingUp is true from arrival over the sheep until the sheep is taken or the ship
        /// dies.
        /// </summary>
        public bool isBeamingUp, showBeam;
        public Vector2 destination;

        public BoundingSphere boundingSphere;

        public Sheep target;

        /// <summary>
        /// Pixel copies of both sheets, read once in LoadContent, which isClicked indexes to check
        /// alpha.
        /// </summary>
        Color[] ufoTextureDataRight;
        Color[] ufoTextureDataLeft;
        Texture2D ufoTextureRight;
        Texture2D ufoTextureLeft;

        Color color;
        public bool isDead;
        /// <summary>
        /// -1 means no explosion is playing; otherwise it is the current explosion frame.
        /// </summary>
        public int explosionFCounter;

        /// <summary>
        /// Starts at 1200; DrawShip maps it to a tint and Update marks the ship dead at zero or
        /// below.
        /// </summary>
        public float hitpoints;
        SpriteFont uiFont;
        /// <summary>
        /// Values left over from the last isClicked call.
        /// </summary>
        public int x, y, index;
        /// <summary>
        /// Flips on each DrawShip call during the explosion so the frame counter advances only
        /// every other call.
        /// </summary>
        public bool wait;

        public Enemy(Game game, Vector2 loc, EnemyAI ai) : base(game)
        {
            this.loc = loc;
            this.ai = ai;
        }

        /// <summary>
        /// Loads both hull sheets, the spotlight, explosion sheet and font; sprite.Height is 160 +
        /// 65 = 225 only if Initialize has already set floatHeight.
        /// </summary>
        public void LoadContent()
        {
            ufoSprite = new Sprite("ufo_right_sprites", this.Game.Content);

            // Sheets are laid out in 256x256 cells; DrawShip chooses which cell is shown.
            ufoSprite.TexWidth = 256;
            ufoSprite.TexHeight = 256;
            ufoSprite.Width = 256;
            ufoSprite.Height = 256;
            wait = false;
            ufoTextureRight = this.Game.Content.Load<Texture2D>("ufo_right_sprites");
            ufoTextureDataRight = new Color[ufoTextureRight.Width * ufoTextureRight.Height];
            ufoTextureRight.GetData(ufoTextureDataRight);

            ufoTextureLeft = this.Game.Content.Load<Texture2D>("ufo_left_sprites");
            ufoTextureDataLeft = new Color[ufoTextureLeft.Width * ufoTextureLeft.Height];
            ufoTextureLeft.GetData(ufoTextureDataLeft);

            sprite = new Sprite("spotlight", this.Game.Content);
            sprite.Height = (int)floatHeight + 65;
            eSprite = new Sprite("explosion+sprite+sheet", this.Game.Content);
            eSprite.TexWidth = 256;
            eSprite.Width = 256;
            eSprite.Height = 256;
            uiFont = this.Game.Content.Load<SpriteFont>("Fonts/Kootenay");
            ufoSprite.Position = loc;
            // Radius is half the smaller side, 128 for a 256x256 hull, centered at z = 0 on the
            // start position; nothing in this class moves it afterwards.
            boundingSphere = new BoundingSphere(new Vector3(ufoSprite.CenterPosition, 0), Math.Min(ufoSprite.Width / 2, ufoSprite.Height / 2));



        }

        /// <summary>
        /// Resets motion and combat state; explosionFCounter starts at -1, meaning no explosion.
        /// </summary>
        public override void Initialize()
        {
            direction = Vector2.Zero;
            oldDirection = Vector2.Zero;
            destination = Vector2.Zero;
            maxSpeed = 5f;
            currentSpeed = 0.09f;
            acceleration = 0f;

            hitpoints = 1200;
            floatHeight = 160;
            explosionFCounter = -1;
            target = null;
            base.Initialize();
        }

        /// <summary>
        /// Top-left of the hull sprite; movement code works with CenterPosition instead.
        /// </summary>
        public Vector2 Position
        {
            get
            {
                return ufoSprite.Position;
            }
            set
            {
                ufoSprite.Position = value;
            }
        }

        /// <summary>
        /// Maps the mouse point into sheet coordinates by subtracting the hull's screen position
        /// and adding its current cell offset. It then accepts the point only inside the cell
        /// DrawShip uses for this heading and beam state, and only where that pixel's alpha is
        /// above zero. Example: mouse (300, 200), hull at (100, 100) and cell offset (256, 0) give
        /// x = 456, y = 100, which can pass only the cases spanning x 256 to 511.
        /// </summary>
        public bool isClicked(Vector2 ms)
        {
            x = (int)(ms.X - ufoSprite.Position.X + ufoSprite.TexPositionX);
            y = (int)(ms.Y - ufoSprite.Position.Y + ufoSprite.TexPositionY);
            index = x + y * ufoTextureRight.Width;

            // Cases mirror DrawShip: without the beam the right sheet uses column 0 and the left
            // sheet column 256, with the beam the columns swap, and rows follow the sign of
            // oldDirection.Y; a zero heading matches the first case that fits.
            if (!isBeamingUp && oldDirection.X >= 0 && oldDirection.Y >= 0 && x >= 0 && x < ufoSprite.Width && y >= 0 && y < ufoSprite.Height && ufoTextureDataRight[index].A > 0)
                return true;
            if (!isBeamingUp && oldDirection.X <= 0 && oldDirection.Y >= 0 && x >= 256 && x < 256 + ufoSprite.Width && y >= 0 && y < ufoSprite.Height && ufoTextureDataLeft[index].A > 0)
                return true;
            if (!isBeamingUp && oldDirection.X <= 0 && oldDirection.Y <= 0 && x >= 256 && x < 256 + ufoSprite.Width && y >= 256 && y < 256 + ufoSprite.Height && ufoTextureDataLeft[index].A > 0)
                return true;
            if (!isBeamingUp && oldDirection.X >= 0 && oldDirection.Y <= 0 && x >= 0 && x < ufoSprite.Width && y >= 256 && y < 256 + ufoSprite.Height && ufoTextureDataRight[index].A > 0)
                return true;

            if (isBeamingUp && oldDirection.X >= 0 && oldDirection.Y >= 0 && x >= 256 && x < 256 + ufoSprite.Width && y >= 0 && y < ufoSprite.Height && ufoTextureDataRight[index].A > 0)
                return true;
            if (isBeamingUp && oldDirection.X <= 0 && oldDirection.Y >= 0 && x >= 0 && x < ufoSprite.Width && y >= 0 && y < ufoSprite.Height && ufoTextureDataLeft[index].A > 0)
                return true;
            if (isBeamingUp && oldDirection.X <= 0 && oldDirection.Y <= 0 && x >= 0 && x < ufoSprite.Width && y >= 256 && y < 256 + ufoSprite.Height && ufoTextureDataLeft[index].A > 0)
                return true;
            if (isBeamingUp && oldDirection.X >= 0 && oldDirection.Y <= 0 && x >= 256 && x < 256 + ufoSprite.Width && y >= 256 && y < 256 + ufoSprite.Height && ufoTextureDataRight[index].A > 0)
                return true;
            return false;
        }

        public override void Update(GameTime gameTime)
        {
            // A dead ship hands its sheep back as NORMAL and not abducted, so openSheep can offer
            // it again unless it is hiding.
            if (isDead)
            {
                if (target != null)
                {
                    target.state = Sheep.States.NORMAL;
                    target.is_abducted = false;
                }
                isBeamingUp = false;
                target = null;

            }
            else
            {
                // Retarget when there is none, it hid, or another ship abducted it while this one
                // was still flying; during a beam the ABDUCTED state is this ship's own.
                if (target == null || target.isHiding || (!isBeamingUp && target.state == Sheep.States.ABDUCTED))
                    pickTarget();

                //set target's state to ABDUCTED
                if (target != null && !isBeamingUp)
                {
                    // With the default floatHeight of 160 the ship aims 160 pixels above the
                    // sheep's center.
                    destination = new Vector2(target.Sprite.CenterPosition.X, target.Sprite.CenterPosition.Y - floatHeight);
                    // Only a nonzero vector is normalized; at the exact destination direction
                    // becomes zero and oldDirection keeps the previous heading.
                    if (destination - ufoSprite.CenterPosition != Vector2.Zero)
                        direction = oldDirection = Vector2.Normalize(destination - ufoSprite.CenterPosition);
                    else
                        direction = Vector2.Zero;
                    float lastDistance = Vector2.DistanceSquared(ufoSprite.CenterPosition, destination);
                    // Step length scales with ElapsedGameTime.Milliseconds, the millisecond
                    // component of the TimeSpan rather than its total.
                    ufoSprite.Position += direction * currentSpeed * gameTime.ElapsedGameTime.Milliseconds;

                    // If the step brought the ship no closer it has reached or passed the point,
                    // so its center is snapped onto it and the abduction starts; a zero direction
                    // lands here too because both distances are equal.
                    if (lastDistance <= Vector2.DistanceSquared(ufoSprite.CenterPosition, destination))
                    {
                        ufoSprite.Position = destination - new Vector2(ufoSprite.Width / 2, ufoSprite.Height / 2);
                        target.state = Sheep.States.ABDUCTED;
                        isBeamingUp = true;
                    }
                }

                if (target != null && isBeamingUp)
                {
                    // A sheep center less than 10 pixels below the hull center counts as taken; it
                    // leaves the list shared with EnemyAI's caller and a new target is picked in
                    // the same frame.
                    if (target.Sprite.CenterPosition.Y - ufoSprite.CenterPosition.Y < 10)
                    {
                        isBeamingUp = false;
                        ai.sheeps.Remove(target);

                        pickTarget();



                    }
                }


                // explosionFCounter is set to 0 only on the frame the ship turns dead, so the
                // animation starts once.
                if (hitpoints <= 0)
                {
                    if (!isDead)
                        explosionFCounter = 0;
                    isDead = true;
                }

                // Spotlight is horizontally centered on the hull, its top at the hull center.
                sprite.Position = ufoSprite.CenterPosition - new Vector2(sprite.Width / 2, 0);
            }
            
            base.Update(gameTime);
        }

        /// <summary>
        /// Paints only the spotlight at alpha 127; the hull and explosion come from DrawShip, so
        /// both calls are needed.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch, new Color(Color.White, 127));

        }

        /// <summary>
        /// Picks the sheet and 256x256 cell for the current beam state and heading, recomputes the
        /// tint and plays the explosion.
        /// </summary>
        public void DrawShip(SpriteBatch spriteBatch)
        {
            if (!isBeamingUp && oldDirection.X >= 0 && oldDirection.Y >= 0)
            {
                // changeTexture receives color before the tint below is recomputed, so a tint
                // change shows up on the following call.
                ufoSprite.changeTexture(ufoTextureRight, spriteBatch, color);
                ufoSprite.TexPositionX = 0;
                ufoSprite.TexPositionY = 0;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }
            else if (!isBeamingUp && oldDirection.X <= 0 && oldDirection.Y >= 0)
            {
                ufoSprite.changeTexture(ufoTextureLeft, spriteBatch, color);
                ufoSprite.TexPositionX = 256;
                ufoSprite.TexPositionY = 0;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }
            else if (!isBeamingUp && oldDirection.X <= 0 && oldDirection.Y <= 0)
            {
                ufoSprite.changeTexture(ufoTextureLeft, spriteBatch, color);
                ufoSprite.TexPositionX = 256;
                ufoSprite.TexPositionY = 256;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }
            else if (!isBeamingUp && oldDirection.X >= 0 && oldDirection.Y <= 0)
            {
                ufoSprite.changeTexture(ufoTextureRight, spriteBatch, color);
                ufoSprite.TexPositionX = 0;
                ufoSprite.TexPositionY = 256;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }
            else if (oldDirection.X >= 0 && oldDirection.Y >= 0 && isBeamingUp)
            {
                ufoSprite.changeTexture(ufoTextureRight, spriteBatch, color);
                ufoSprite.TexPositionX = 256;
                ufoSprite.TexPositionY = 0;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }

            else if (oldDirection.X <= 0 && oldDirection.Y >= 0 && isBeamingUp)
            {
                ufoSprite.changeTexture(ufoTextureLeft, spriteBatch, color);
                ufoSprite.TexPositionX = 0;
                ufoSprite.TexPositionY = 0;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }
            else if (oldDirection.X <= 0 && oldDirection.Y <= 0 && isBeamingUp)
            {
                ufoSprite.changeTexture(ufoTextureLeft, spriteBatch, color);
                ufoSprite.TexPositionX = 0;
                ufoSprite.TexPositionY = 256;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }
            else if (oldDirection.X >= 0 && oldDirection.Y <= 0 && isBeamingUp)
            {
                ufoSprite.changeTexture(ufoTextureRight, spriteBatch, color);
                ufoSprite.TexPositionX = 256;
                ufoSprite.TexPositionY = 256;
                ufoSprite.TexWidth = 256;
                ufoSprite.TexHeight = 256;
            }

            // Bands of 200 hitpoints: 750 is above 600 but not above 800, giving Yellow, and 200
            // or less is Red.
            if (hitpoints > 1000)
            {
                color = Color.White;
            }
            else if (hitpoints > 800)
            {
                color = Color.GreenYellow;
            }
            else if (hitpoints > 600)
            {
                color = Color.Yellow;
            }
            else if (hitpoints > 400)
            {
                color = Color.Orange;
            }
            else if (hitpoints > 200)
            {
                color = Color.OrangeRed;
            }
            else
            {
                color = Color.Red;
            }

            if (isDead && explosionFCounter >= 0)
            {
                // Explosion frames are 256-pixel steps along the sheet's x axis, drawn centered on
                // the hull.
                eSprite.TexPositionX = explosionFCounter * 256;
                eSprite.Position = ufoSprite.CenterPosition - new Vector2(eSprite.Width / 2, eSprite.Height / 2);
                eSprite.Draw(spriteBatch, Color.White);
                if (!wait)
                    explosionFCounter++;
                // After frame 14 the counter goes to -1, which stops the explosion from drawing.
                if (explosionFCounter >= 15)
                    explosionFCounter = -1;
                wait = !wait;
            }
        }

        /// <summary>
        /// Takes a random entry from EnemyAI.openSheep, or clears target when none is open; Update
        /// then stays still and retries each frame.
        /// </summary>
        public void pickTarget()
        {
            Random rand = new Random();

            if (ai.openSheep().Count != 0)
                target = ai.openSheep()[rand.Next(ai.openSheep().Count)];
            else
                target = null;
        }
    }
}
