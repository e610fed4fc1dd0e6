using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace RTS
{
    class LightTank : Unit
    {
        /// <summary>
        /// The parameterless base constructor runs, so none of Unit's orange defaults are applied.
        /// A velocity is only set once MoveToPoint is called.
        /// </summary>
        public LightTank(Vector2 NewCenter)
        {
            base.Center = NewCenter;
            base.Radius = 3.5f;
            base.ShouldTravel = true;

            // Texture
            base.Texture        = "LightTankT1";

            // unit variables
            fAttackRange     = 11.0f;
            // 50 frames before the first shot and between shots.
            nAttackDelay     = 50;
            nAttackRate      = 50;
            nAttackDamage    = 15;
            fMoveSpeed       = 0.4f;

           // Health bar for this unit
            fMaxHealth       = 100.0f;
            fCurrentHealth   = 100.0f;
            fHealthBarWidth  = 3.0f;
            fHealthBarHeight = 0.4f;
            fHealthBarAboveUnit = 4.0f;
            // The bars are built here because the base constructor that creates them does not run
            // on this path.
            mHealthBar       = new XNACS1Rectangle(new Vector2(CenterX, CenterY + fHealthBarAboveUnit), fHealthBarWidth, fHealthBarHeight);
            mHealthBar.Color = Color.Red;

            // Energy bar for this unit
            fMaxEnergy        = 50.0f;
            fCurrentEnergy    = 50.0f;
            // At 0.1 per frame, refilling the 35 cost of a grenade takes 350 frames.
            fEnergyRegen      = 0.1f;  // The amount of energy this unit regenerates per frame
            fEnergyBarWidth   = 3.0f;
            fEnergyBarHeight  = 0.4f;
            fEnergyBarAboveUnit = 3.5f;
            mEnergyBar        = new XNACS1Rectangle(new Vector2(CenterX, CenterY + fEnergyBarAboveUnit), fEnergyBarWidth, fEnergyBarHeight);
            mEnergyBar.Color  = Color.Blue;

        }

        // Overriden attack animation
        protected override void BasicAttackAnimation()
        {
        }
    }
}
