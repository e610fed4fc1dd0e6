/*
 * Models a blue rectangular building with a red health bar above it and a textured ring around it;
 * units attack it, and it spawns new units below its bottom edge. TakeDamage lowers health and, at
 * zero or below, removes the building, bar and ring from drawing and marks it dead. Update
 * rescales the bar while alive and repeats that removal on each call once dead.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace RTS
{
    // Structure Class
    class Structure : XNACS1Rectangle
    {
        // States
        enum LState { ALIVE, DEAD }

        // Private bar and ring
        private XNACS1Rectangle mHealthBar;
        private XNACS1Circle    mSelectionRing;

        // unit variables
        private float fMaxHealth     = 100.0f;
        private float fCurrentHealth = 100.0f;

        /// <summary>
        /// Never set in the constructor, so it starts at ALIVE, the enum's first value.
        /// </summary>
        private LState eLifeState;

        public Structure(Vector2 NewCenter, float NewWidth, float NewHeight)
        {
            base.Center        = NewCenter;
            base.Width         = NewWidth;
            base.Height        = NewHeight;
            base.Color         = Color.Blue; 

            // Initialize healthbar and section
            mHealthBar         = new XNACS1Rectangle(new Vector2(CenterX, CenterY + 1 + Height / 2), 6.0f, 1.0f ); 
            mHealthBar.Color   = Color.Red;

            // Initialize selection ring
            mSelectionRing         = new XNACS1Circle(this.Center, 7);
            mSelectionRing.Color   = new Color(35, 35, 35, 2);
            mSelectionRing.Visible = true;
            mSelectionRing.Texture = "SelectionBubbleT";
        }

        public void Update()
        {
            // The bar shrinks from its full 6 width in proportion to health: 40 of 100 health
            // gives 0.4 × 6 = 2.4.
            if (eLifeState == LState.ALIVE)
            {
                // Render health bar relative to health
                mHealthBar.Width = (fCurrentHealth / fMaxHealth) * 6.0f;
            }
            else if (eLifeState == LState.DEAD)
            {
                Destroy();
            }

            
        }

        public Unit CreateUnit()
        {
           // Spawns 2 below the bottom edge: with center Y 20 and height 10 the unit lands at Y
           // 13, while CreateLightTank uses 5, giving Y 10.
           return new Unit( new Vector2(CenterX, CenterY - Height / 2 - 2));
        }

        public LightTank CreateLightTank()
        {
            return new LightTank(new Vector2(CenterX, CenterY - Height / 2 - 5));
        }

        public bool IsClicked(Cursor mCursor)
        {
            MouseState mouseState = Mouse.GetState();

            // Reads the live mouse state, so this returns true on every call while the button is
            // held over the building, not once per click.
            if(mouseState.LeftButton == ButtonState.Released)
                return false;

            if (Mouse.GetState().LeftButton == ButtonState.Pressed)
            {
                if (base.Collided(mCursor))
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        public void TakeDamage(int nDamage)
        {
            fCurrentHealth -= nDamage;

            if (fCurrentHealth <= 0)
            {
               
                Destroy();
                // Once dead, GetLifeState returns "D", which Unit.BasicAttack checks to drop this
                // building as its target.
                eLifeState = LState.DEAD;
                
            }
        }

        private void Destroy()
        {
            mHealthBar.RemoveFromAutoDrawSet();
            mSelectionRing.RemoveFromAutoDrawSet();
            this.RemoveFromAutoDrawSet();
        }

        public float GetHealth()
        {
            return fCurrentHealth;
        }

        /// <summary>
        /// Unit.BasicAttack adds this radius, 7 from the constructor, to its attack range when
        /// deciding whether the building is in reach.
        /// </summary>
        public float GetRingRadius()
        {
            return mSelectionRing.Radius;
        }

        public string GetLifeState()
        {
            if (eLifeState == LState.ALIVE) return "A";
            if (eLifeState == LState.DEAD) return "D";
            else return "X";
        }
    }
   
}
