using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS {
    public class Sheep : Drawable {
        //sprite to use for lightning bolt
        public Sprite lightningBoltSprite;
        public int lightningFrameCounter;
        public Sprite blueE, yellowE;
        public bool wait;
        public float attackAngle;

        // the location of the sheep (relative to the top left corner).
        public Vector2 loc;
        private Vector2 oldloc;
        private Vector2 direction;
        private float speed;
        public Vector2 destination;
        private int sheepState = 0;
        private int sheepRunState = 0;
        private bool sheepIsRunning = false;
        private float destination_angle;
        private float angle60;

        //shows if the sheep is flying into the ufo or not
        public bool is_abducted;

        public Sprite powerBarSprite;

        public bool isSelected;
        public bool wasSelected;
        public bool isHiding;
        public BoundingSphere boundingSphere;

        //How charged (What you use to power thrusters) each sheep is right now
        public float charge;
        // How fast it is charging
        public float chargeDelta;
        public float dischargeDelta = 0.05f;
        public float chargeFactor  = .01f;
        public float treeBuffFactor = 0.5f;

        public enum States { NORMAL, CHARGING, ABDUCTED };
        public States state;
        
        SpriteFont uiFont;
        private SoundFX soundfx;
        private int time;
        private Vector2 place, place2;
        private bool facingLeft, facingRight, facingUp, facingDown;
        private Color color;
        private float scale;

        /** Sheep Constructor. */
        public Sheep(Game game, Vector2 loc)
            : base(game) {
            scale = .5f;
            soundfx = new SoundFX(game);
            this.loc = loc;
            this.target = null;
            color = Color.White;
            lightningFrameCounter = -1;
            wait = true;
        }

        public void LoadContent() {
            sprite = new Sprite("Sheep_Left", Game.Content);
            powerBarSprite = new Sprite("chargeBar", Game.Content);
            lightningBoltSprite = new Sprite("attack+bolt+sprite+sheet", Game.Content);
            blueE = new Sprite("blue+arc", Game.Content);
            blueE.TexHeight = 196;
            blueE.TexWidth = 196;
            blueE.TexPositionX = 0;
            blueE.TexPositionY = 0;
            blueE.Height = (int)(196 * scale);
            blueE.Width = (int)(196 * scale);
            blueE.isVisible = false;
            yellowE = new Sprite("yellow+lightning", Game.Content);
            yellowE.TexHeight = 196;
            yellowE.TexWidth = 196;
            yellowE.TexPositionX = 0;
            yellowE.TexPositionY = 0;
            yellowE.Height = (int)(196 * scale);
            yellowE.Width = (int)(196 * scale);
            yellowE.isVisible = false;
            facingLeft = true;
            facingRight = false;
            facingUp = false;
            facingDown = false;
            is_abducted = false;
            //need to set these so that the drawablecomponent can draw from the right place in the spritesheet
            sprite.TexWidth = 128;
            sprite.TexHeight = 128;
            sprite.Width = (int)(128 * scale);
            sprite.Height = (int)(128 * scale);
            sheepState = 0;
            
            sprite.Position = loc;
            boundingSphere = new BoundingSphere(new Vector3(sprite.CenterPosition, 0), Math.Min(sprite.Width / 2, sprite.Height / 2));
            lightningBoltSprite.TexHeight = 256;
            lightningBoltSprite.TexWidth = 256;
            uiFont = Game.Content.Load<SpriteFont>("Fonts/Kootenay");
            place.X = 0;
            place.Y = 30;
            place2.X = 0;
            place2.Y = 60;
        }

        /** Initialize the sheep. */
        public override void Initialize() {
            isSelected = false;
            wasSelected = false;
            isHiding = false;
            direction = Vector2.Zero;
            destination = loc;
            destination_angle = 0;
            speed = .25f;
            charge = 0;
            chargeDelta = 0;
            state = States.NORMAL;
            soundfx.Initialize();
            base.Initialize();
        }
        public Vector2 Position {
            get {
                return sprite.Position;
            }
            set {
                sprite.Position = value;
            }
        }
        public bool SheepIsRunning
        {
            get
            {
                return sheepIsRunning;
            }
            set
            {
                sheepIsRunning = value;
            }
        }

        public Enemy target;

        /** Move the sheep. */
        public override void Update(GameTime gameTime) {
            oldloc = sprite.Position;
            switch (state) {
                case States.NORMAL:
                    if (target != null) {
                        // Once the targeted saucer is within 350 units the whole charge is spent
                        // in one strike: hitpoints drop by the charge, charge resets to zero and
                        // the target is cleared. Farther away, the sheep keeps steering toward the
                        // saucer's centre each frame.
                        if ((target.ufoSprite.CenterPosition - sprite.CenterPosition).Length() < 350) {
                            lightningFrameCounter = 0;
                            // The bolt starts at the sheep's centre, raised by half the bolt
                            // height so its middle line runs through the centre when drawn.
                            lightningBoltSprite.Position = sprite.CenterPosition 
                                    - new Vector2(0, lightningBoltSprite.Height/2);
                            // Bolt width is the straight distance to the target, so the texture
                            // stretches to reach it exactly.
                            lightningBoltSprite.Width = (int)(sprite.CenterPosition - target.sprite.CenterPosition).Length();
                            // Angle points from the target back to the sheep; DrawAttack adds pi
                            // to aim the bolt from the sheep toward the target.
                            attackAngle = (float) Math.Atan2(sprite.CenterPosition.Y - target.sprite.CenterPosition.Y,
                                                            sprite.CenterPosition.X - target.sprite.CenterPosition.X);
                            target.hitpoints -= charge;
                            charge = 0;
                            target = null;
                            // A negative destination means "no destination"; the movement check
                            // below skips any point with a negative coordinate.
                            destination = -Vector2.One;
                        }
                        else
                            destination = target.ufoSprite.CenterPosition;
                    }
                    // Destination is compared with the sprite centre, not its top-left Position,
                    // so stepping stops with the sheep centred on the clicked point.
                    if (destination.X >= 0 && destination.Y >= 0 && sprite.CenterPosition != destination) {

                        sheepIsRunning = true;
                        //Move to the destination
                        direction = Vector2.Normalize(destination - sprite.CenterPosition);
                        // Squared distance is enough here, because it is only compared with
                        // another squared distance.
                        float distanceBefore = Vector2.DistanceSquared(sprite.CenterPosition, destination);
                        // Step length is speed times elapsed milliseconds: at 0.25 and a 16 ms
                        // frame the sheep moves 4 units.
                        sprite.Position += direction * speed * gameTime.ElapsedGameTime.Milliseconds;

                        //we've gone too far, just go to the destination
                        if (distanceBefore <= Vector2.DistanceSquared(sprite.CenterPosition, destination)) {
                            sprite.Position = destination - new Vector2(sprite.Width / 2, sprite.Height / 2);
                            destination = -Vector2.One;
                        }
                    }
                   // The running flag is cleared when the sheep did not move this frame.
                   if (oldloc == sprite.Position)
                        {
                            sheepIsRunning = false;
                        }

                    //If it was not selected, but now is, we must tell it was selected
                    if (!wasSelected && isSelected) {
                        wasSelected = true;
                    }

                    boundingSphere.Center = new Vector3(sprite.CenterPosition, 0);

                    //if the sheep is moving...
                    if (oldloc != sprite.Position) {
                        charge += chargeDelta * chargeFactor;
                    } else if ( charge > 0 && !isHiding)
                        {
                            charge -= dischargeDelta;
                        }
                    else if (charge > 0 && isHiding)
                        {
                            charge -= dischargeDelta * treeBuffFactor;
                        }
                   
                    // The clamp keeps charge within 0 to 100 even when a single step overshoots
                    // either bound.
                    charge = MathHelper.Clamp(charge, 0, 100);
                    break;

                case States.ABDUCTED:
                    // An abducted sheep skips all movement and charging and just rises 0.5 units
                    // per frame.
                    is_abducted = true;
                    //move the sheep itself upwards
                    sprite.Position = new Vector2(sprite.Position.X, sprite.Position.Y-0.5f);
                        
                    break;
            }//end switch state

            // This is only the millisecond part of total time (0 to 999), so the "% 100 == 0"
            // tests below pass only on frames that land exactly on such a value.
            time = gameTime.TotalGameTime.Milliseconds;
            
                       
            if (sheepIsRunning == true)
            {
                if (time % 100 == 0)
                
                    {
                        place2.Y = 90;
                        place2.Y = 120;

                    // The run cycle has six frames, 0 to 5, each 128 pixels wide in the sheet.
                    if (sheepRunState < 5)
                        {
                            sheepRunState += 1;
                        }
                       else
                        {
                             sheepRunState = 0;
                        }
                    }
            }
            if (blueE.isVisible)
            {
                if (time % 125 == 0)
                {
                    // The blue arc animation has ten frames of 196 pixels; after the last one it
                    // hides until animate shows it again.
                    if (bcounter < 9)
                    {
                        bcounter += 1;
                    }
                    else
                    {
                        bcounter = 0;
                        blueE.isVisible = false;
                    }

                }
            }
            if (yellowE.isVisible)
            {
                if (time % 100 == 0)
                {
                    // The yellow effect has twelve frames; after the last one it hides itself.
                    if (ycounter < 11)
                    {
                        ycounter += 1;
                    }
                    else
                    {
                        ycounter = 0;
                        yellowE.isVisible = false;
                    }

                }
            }           
            if (isHiding)
                color = Color.Gray;
            else
                color = Color.White;
            base.Update(gameTime);
        }

        public void bleat() {
            soundfx.Sheep_Bleat01();
        }

        private void animate(SpriteBatch spriteBatch)
        {
            // Charge picks the sheet row: below 35 uses row 0, 35 to under 70 row 128 with the
            // blue arc, 70 and above row 256 with the yellow effect.
            if (charge < 35)
                {
            sheepState = 0;
            }
            else if (charge >= 35 && charge < 70)
                {
                    sheepState = 128;
                    blueE.isVisible = true;
                }
            else if (charge >= 70)
                {
                    sheepState = 256;
                    yellowE.isVisible = true;
                }

                // Atan of dy/dx of the heading gives an angle in (-pi/2, pi/2); the quadrant comes
                // from the separate comparisons in turn. When dx is zero the float division yields
                // infinity or NaN rather than throwing.
                destination_angle = (float)Math.Atan(direction.Y / direction.X);
                angle60 = MathHelper.Pi / 3; // 60 degrees

                // A sheep that moved this frame picks a facing from its heading; a stopped sheep
                // falls back to frame 0 of the last facing.
                if (sprite.Position != oldloc)
                {
                    sheepIsRunning = true;

                    turn(spriteBatch, destination_angle);
                }
                else
                {
                    sheepRunState = 0;
                    sheepIsRunning = false;

                    if (facingLeft)
                    {
                        sprite.changeTexture(Game1.sheep_left, spriteBatch, color);
                    }
                    else if (facingRight)
                    {
                        sprite.flipTexture(SpriteEffects.FlipHorizontally, Game1.sheep_left, spriteBatch, color);
                    }
                    else if (facingUp)
                    {
                        sprite.changeTexture(Game1.sheep_up, spriteBatch, color);
                    }
                    else if (facingDown)
                    {
                        sprite.changeTexture(Game1.sheep_down, spriteBatch, color);
                    }
                    sprite.Height = (int)(128 * scale);
                    sprite.Width = (int)(128 * scale);
                    sprite.TexPositionX = 0;
                    sprite.TexPositionY = sheepState;
                    sprite.TexHeight = 128;
                    sprite.TexWidth = 128;
                }
                place2.Y = 90;
                place2.Y = 60;
            if (blueE.isVisible)
                {
                    blue_E(spriteBatch);  
                    blueE.Draw(spriteBatch, Color.White);
                }
            if (yellowE.isVisible)
                {                  
                    yellow_E(spriteBatch);
                    
                    yellowE.Draw(spriteBatch, Color.White);
                }
        }

        /// <summary>
        /// Chooses a texture and run frame from the quadrant of the heading set by Update and
        /// from whether the angle is under 60 degrees, so shallow headings face sideways and steep
        /// ones face up or down.
        /// </summary>
        private void turn(SpriteBatch spriteBatch, float destination_angle) {
            if (sheepIsRunning == false)
            {
                return;
            }
            if (direction.X < 0 && direction.Y < 0) {

                if (destination_angle < angle60 && destination_angle > 0) {

                    // Switch to the correct Run Cycle frame for moving left
                    if (sheepRunState == 0){
                        sheepRunState = 1;
                    }

                    // turning the sheep left
                    sprite.changeTexture(Game1.sheep_left, spriteBatch, color);
                    sprite.Effects = SpriteEffects.None;

                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = true;
                    facingRight = false;
                    facingUp = false;
                    facingDown = false;

                    // This tells it where in the sprite sheet to look for the texture
                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;
                } else {
                    // Switch to the correct Run Cycle frame for moving up
                    if (sheepRunState == 5){
                        sheepRunState = 0;
                    }

                    // turning the sheep up
                    sprite.changeTexture(Game1.sheep_up, spriteBatch, color);
                    
                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = false;
                    facingRight = false;
                    facingUp = true;
                    facingDown = false;

                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;
                }
            } else if (direction.X > 0 && direction.Y < 0) {

                if (destination_angle > -angle60 && destination_angle < 0) {
                    // Switch to the correct Run Cycle frame for moving right
                    if (sheepRunState == 0){
                        sheepRunState = 1;
                    }

                    // turning the sheep right (flipping the left)
                    sprite.flipTexture(SpriteEffects.FlipHorizontally, Game1.sheep_left, spriteBatch, color);
                    sprite.TexPositionY = sheepState;

                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = false;
                    facingRight = true;
                    facingUp = false;
                    facingDown = false;
                    
                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;
                } else {
                    // Switch to the correct Run Cycle frame for moving up
                    if (sheepRunState == 5){
                        sheepRunState = 0;
                    }

                    // turning the sheep up
                    sprite.changeTexture(Game1.sheep_up, spriteBatch, color);
                    sprite.TexPositionY = sheepState;

                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = false;
                    facingRight = false;
                    facingUp = true;
                    facingDown = false;
                    
                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;

                }
            } else if (direction.X < 0 && direction.Y > 0) {

                if (destination_angle > -angle60 && destination_angle < 0) {
                    // Switch to the correct Run Cycle frame for left
                    if (sheepRunState == 0){
                        sheepRunState = 1;
                    }

                    // turning the sheep left
                    sprite.changeTexture(Game1.sheep_left, spriteBatch, color);
                    sprite.Effects = SpriteEffects.None;
                    sprite.TexPositionY = sheepState;

                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = true;
                    facingRight = false;
                    facingUp = false;
                    facingDown = false;
                    
                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;
                } else {
                    // Switch to the correct Run Cycle frame for down
                    if (sheepRunState == 5){
                        sheepRunState = 0;
                    }

                    // turning the sheep down
                    sprite.changeTexture(Game1.sheep_down, spriteBatch, color);
                    sprite.TexPositionY = sheepState;

                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = false;
                    facingRight = false;
                    facingUp = false;
                    facingDown = true;

                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;

                }
            } else if (direction.X > 0 && direction.Y > 0) {
                
                if (destination_angle < angle60 && destination_angle > 0) {
                    // Switch to the correct Run Cycle frame for right
                    if (sheepRunState == 0){
                        sheepRunState = 1;
                    }

                    // turning the sheep right (flipping the left)
                    sprite.flipTexture(SpriteEffects.FlipHorizontally, Game1.sheep_left, spriteBatch, color);
                    sprite.TexPositionY = sheepState;

                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = false;
                    facingRight = true;
                    facingUp = false;
                    facingDown = false;

                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;

                } else {
                    // Switch to the correct Run Cycle frame for down
                    if (sheepRunState == 5){
                        sheepRunState = 0;
                    }
                    
                    // turning the sheep down
                    sprite.changeTexture(Game1.sheep_down, spriteBatch, color);
                    sprite.TexPositionY = sheepState;

                    // Update the sprites direction, so it continues to draw from 
                    // the correct run cycle when the sheep stops.
                    facingLeft = false;
                    facingRight = false;
                    facingUp = false;
                    facingDown = true;

                    sprite.TexPositionX = 128 * sheepRunState;
                    sprite.TexPositionY = sheepState;

                }
            }
        }

        public void blue_E(SpriteBatch spriteBatch)
        {
            blueE.Position = new Vector2(sprite.Position.X, sprite.Position.Y - 5);
            // Each frame of the blue arc is 196 pixels wide, so counter 3 reads from x = 588.
            blueE.TexPositionX = 196*bcounter;
        }
        public void yellow_E(SpriteBatch spriteBatch)
        {
            yellowE.Position = new Vector2(sprite.Position.X - 10, sprite.Position.Y - 30);
            yellowE.TexPositionX = 196 * ycounter;
        }

        public override void Draw(SpriteBatch spriteBatch) {
            // A selected sheep always draws the blue arc on top of its normal animation, whatever
            // its charge.
            if (isSelected && !is_abducted) {
                animate(spriteBatch);
                blue_E(spriteBatch);
                blueE.Draw(spriteBatch, Color.White);
            } else if (is_abducted) {
                sprite.changeTexture(Game1.sheep_abducted, spriteBatch, color);
                sprite.TexPositionX = 0;
                sprite.TexPositionY = sheepState;
                 blue_E(spriteBatch);
                 blueE.Draw(spriteBatch, Color.White);
            } else {
                wasSelected = false;
                animate(spriteBatch);
            }
            if (isSelected)
                DrawBar(spriteBatch);
        }

        /** Draw the bar above the sheep to show the current charge. */
        public void DrawBar(SpriteBatch spriteBatch) {
            //we know how far to draw it as a fraction of its total length! BAM!!
            powerBarSprite.Height = 10;
            // The bar texture holds two halves: the top is the frame, the bottom is the fill.
            powerBarSprite.TexHeight = powerBarSprite.Texture.Height / 2;
            powerBarSprite.Position = new Vector2(sprite.Position.X, sprite.Position.Y + sprite.Height);
            powerBarSprite.TexPositionY = powerBarSprite.Texture.Height / 2;
            // Fill width is the charge share of the sheep width: charge 50 on a 64-pixel sheep
            // gives 32 pixels.
            powerBarSprite.Width = (int)(charge / 100f * sprite.Width);
            powerBarSprite.Draw(spriteBatch, Color.Yellow);
            //then the frame of the bar over its full length
            powerBarSprite.Width = sprite.Width;
            powerBarSprite.TexPositionY = 0;
            powerBarSprite.Draw(spriteBatch, Color.White);
        }
        
        /**
         * Draw the Lightning bolt connecting the sheep to the ufo.
         */
         public void DrawAttack(SpriteBatch spriteBatch) {
            // The bolt advances only on frames where wait is false, because wait flips on every
            // call, so each of its five frames stays up for two calls.
            if(lightningFrameCounter >= 0 && !wait){
            //draw the current frame of the lightning bolt
            lightningBoltSprite.TexPositionX = lightningFrameCounter*256;
            // The origin is at the left middle of the bolt and the destination rectangle is
            // shifted down by half its height, so the bolt pivots around the sheep's centre.
            spriteBatch.Draw(lightningBoltSprite.Texture,
                new Rectangle((int)lightningBoltSprite.Position.X,
                    (int)lightningBoltSprite.Position.Y + (int)(lightningBoltSprite.Height/2f),
                        lightningBoltSprite.Width, lightningBoltSprite.Height),
                new Rectangle?(lightningBoltSprite.TexRectangle), Color.White, attackAngle + (float)Math.PI, 
                    new Vector2(0, lightningBoltSprite.Height/2), SpriteEffects.None, 0);
            lightningFrameCounter++;
            }
            
            // After frame 4 the counter returns to -1, which stops drawing until the next strike
            // sets it to 0.
            if (lightningFrameCounter >= 5)
                lightningFrameCounter = -1;
                
            //wait every other update to show the bolt
            wait = !wait;
            
            
        }
        public Sprite Sprite {
            get { return this.sprite; }
        }
        
        private int bcounter;
        private int ycounter;
    }//end Sheep class

} //end namespace
