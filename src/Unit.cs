using System;
using System.Collections.Generic;
using System.Linq;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace RTS
{
    // Unit Class
    class Unit : XNACS1Circle
    {
        // Unit States
        enum AState { NONE, MOVE, ATTACK };
        enum LState { ALIVE, DEAD };

        // Variables
        private bool          Selected;     // State for if unit is selected or not
        private float         fTimer;       // Timer for when a unit movement should end

        private Vector2       mPreviousLocation; // Vector2 storing previous position

        private Structure     mTargetStruct;     // Structure refference to attack
        private bool          bTargetFound;      // Bool to tell if a target has been found
        private Vector2       mTargetDistance;   // Vector length for target distance

        AState                eActionState; // The current action state of the Unit
        LState                eLifeState;   // The current life state of the Unit

        // Unit attribute variables
        protected float fAttackRange     = 2.0f;  // The range which this unit can attack from
        protected int   nAttackDelay     = 30;    // The delay between attacks 
        protected int   nAttackRate      = 30;    // The delay each attack resets nAttackDelay to
        protected int   nAttackDamage    = 5;     // The amount of damage this unit does with its normal attack
        protected float fMoveSpeed       = 0.6f;  // This units default movement speed

        // Health bar for this unit
        protected float fMaxHealth       = 50.0f;
        protected float fCurrentHealth   = 50.0f;
        protected XNACS1Rectangle  mHealthBar;
        protected float fHealthBarWidth  = 3.0f;
        protected float fHealthBarHeight = 0.4f;
        protected float fHealthBarAboveUnit = 2.0f;

        // Energy bar for this unit
        protected float fMaxEnergy       = 50.0f;
        protected float fCurrentEnergy   = 50.0f;
        protected float fEnergyRegen     = 0.5f;  // The amount of energy this unit regenerates per frame

        protected XNACS1Rectangle mEnergyBar;
        protected float fEnergyBarWidth  = 3.0f;
        protected float fEnergyBarHeight = 0.4f;
        protected float fEnergyBarAboveUnit = 1.5f;

        // Selection ring
        protected float           fRingSize = 5.0f;  // The radius r the selection ring

        // Grenade variables
        private bool                bGrenadeToggle = false;     // <-- For grenade key being held
        private List<Grenade>        mGrenades      = new List<Grenade>();
        private float               fGrenadeCost   = 35.0f;     // The energy cost of this unit to use a grenade
        private float               fGrenadeRange  = 25.0f;     // The maximum range a grenade can be thrown

        // Default unit constructor
        public Unit() 
        {
        }

        // Parameterized unit constructor that sets the default unit settings 
        public Unit(Vector2 NewCenter)
        {
            base.Center        = NewCenter;
            base.Radius        = 1.5f;
            base.Velocity      = new Vector2(0.25f, 0.25f);
            base.Color         = Color.Orange;
            base.ShouldTravel  = true;

            // Initialize health bar and section
            mHealthBar         = new XNACS1Rectangle(new Vector2(CenterX, CenterY + fHealthBarAboveUnit), fHealthBarWidth, fHealthBarHeight);
            mHealthBar.Color   = Color.Red;

            // Initialize energy bar and section
            mEnergyBar         = new XNACS1Rectangle(new Vector2(CenterX, CenterY + fEnergyBarAboveUnit), fEnergyBarWidth, fEnergyBarHeight);
            mEnergyBar.Color   = Color.Aquamarine;
            
        }

        // Update function for a unit
        public void Update(Cursor mCursor, List<Structure> mStructures, List<Unit> mUnits)
        {
            // Nothing below runs once the unit is dead, so bars, timers and grenades freeze on a
            // dead unit.
            if (eLifeState == LState.ALIVE)
            {
                GrenadeAttack(mCursor.Center);

                if (mGrenades.Count > 0)
                {
                    // Each grenade applies its damage to the unit list when its explosion
                    // finishes, and this unit is in that list too: if that destroys it, Destroy
                    // clears the list, so it is walked by index and the loop ends there.
                    for (int i = 0; i < mGrenades.Count; i++)
                    {
                        mGrenades[i].Update(mUnits);
                    }

                    // Only the front grenade is checked, one per frame. Grenades are thrown in
                    // order, so the oldest finishes first. A later one that is done waits until
                    // those ahead of it are removed.
                    if (mGrenades.Count > 0 && mGrenades[0].GetActionState() == "X")
                    {
                        mGrenades.RemoveAt(0);
                    }
                }

                // The count goes down by one per frame and stops at zero. BasicAttack only fires
                // when it is exactly zero.
                if (nAttackDelay > 0)
                {
                    nAttackDelay--;
                }

                if (eActionState == AState.ATTACK)
                {
                    BasicAttack();
                }

                // The last step can go past the maximum, for example 49.8 + 0.5 = 50.3, so the bar
                // width can be a little larger than its full size.
                if(fCurrentEnergy < fMaxEnergy)
                {
                    fCurrentEnergy += fEnergyRegen;
                }

                // Structures are checked before units. That means the saved previous location is
                // taken before the unit-overlap push moves this unit.
                collisionWithStructures(mStructures);
                collisionWithUnits(mUnits);

                // Render health bar relative to health
                mHealthBar.Width = (fCurrentHealth / fMaxHealth) * fHealthBarWidth;

                // Render energy bar relative to energy
                mEnergyBar.Width = (fCurrentEnergy / fMaxEnergy) * fEnergyBarWidth;

                // fTimer is set by MoveToPoint to the number of frames needed to reach the point.
                // When it hits zero, travel stops wherever the unit is.
                if (fTimer > 0.0f)
                {
                    fTimer--;
                }
                else
                {
                    base.ShouldTravel = false;

                    // An attacking unit keeps its ATTACK state after travel stops, so BasicAttack
                    // can still strike once it is in range.
                    if (eActionState != AState.ATTACK) // <-- needed to prevent unit from stopping if it's chasing a structure.
                    {
                        eActionState = AState.NONE;
                    }

                }

                if (Selected) // <-- Selected = true;
                {
                    mHealthBar.Visible = true;
                    mEnergyBar.Visible = true;
                }
                else
                {
                    mHealthBar.Visible = false;
                    mEnergyBar.Visible = false;
                }

                mHealthBar.Center = new Vector2(CenterX, CenterY + fHealthBarAboveUnit);
                mEnergyBar.Center = new Vector2(CenterX, CenterY + fEnergyBarAboveUnit);
            }
        }

        private void FaceMovingDirection()
        {
            Vector2 mVelocityVector = new Vector2(base.Velocity.X, base.Velocity.Y);
            mVelocityVector.Normalize();

            // Subtracting atan2(1,0) (90 degrees) makes straight up count as zero rotation. For
            // example, a velocity of (1,0) gives 0 - 90 = -90 degrees. A zero velocity normalizes
            // to NaN.
            this.RotateAngle = (float)((Math.Atan2(mVelocityVector.Y, mVelocityVector.X) - Math.Atan2(1.0, 0.0)) * (180.0 / Math.PI));
        }

        /// <summary>
        /// Overlaps are resolved only along X by pushing this unit to touch the other one's edge.
        /// The Y offset is ignored, so pushed units can end up farther apart than they need to be.
        /// </summary>
        public void collisionWithUnits(List<Unit> mUnits)
        {
            foreach (Unit mUnit in mUnits)
            {
                if (this != mUnit && base.Collided(mUnit))
                {
                    if (base.CenterX > mUnit.CenterX)
                    {
                        base.CenterX = (mUnit.CenterX + mUnit.Radius + base.Radius);
                    }
                    else
                    {
                        base.CenterX = (mUnit.CenterX - mUnit.Radius - base.Radius);
                    }
                }
            }
        }
        /// <summary>
        /// On any overlap the unit goes back to where it was at the end of the last check. This
        /// only works because mPreviousLocation is refreshed every frame after the test.
        /// </summary>
        public void collisionWithStructures(List<Structure> mStructures)
        {
            foreach(Structure mStructure in mStructures)
            {
                if (base.Collided(mStructure))
                {
                    this.Center = mPreviousLocation;
                }
            }

            // Until the first call this is (0,0), so an overlap on the very first frame would snap
            // the unit to the origin.
            mPreviousLocation = this.Center;
        }

        public void Deselect()
        {
            Selected = false;
        }

        public string GetActionState()
        {
            if (eActionState == AState.ATTACK) return "A";
            if (eActionState == AState.MOVE) return "M";
            else return "X";
        }

        public string GetLifeState()
        {
            if (eLifeState == LState.ALIVE) return "A";
            if (eLifeState == LState.DEAD) return "D";
            else return "X";
        }

        /// <summary>
        /// This only ever sets Selected to true. Deselect has to be called before a new box
        /// selection, or earlier picks stay selected.
        /// </summary>
        public void IsSelected(XNACS1Rectangle mBox)
        {
            if (base.Collided(mBox))
            {
                Selected = true;
            }
        }

        public bool GetSelectionState()
        {
            if (Selected) return true;
            else return false;
        }

        /// <summary>
        /// This does nothing for unselected units. For selected units, a click inside any structure
        /// turns into an attack. If the cursor overlaps several structures, the last one in the
        /// list is the target.
        /// </summary>
        public void MoveToPoint(Cursor mCursor, List<Structure> mStructures)
        {
            Vector2 TargetLocation = mCursor.Center;

            // Determine whether to attack or move based on if cursor is within one of the structure's bounding boxes
            if (Selected)
            {
                bTargetFound = false;
                foreach (Structure mStructure in mStructures)
                {
                    if (mCursor.Collided(mStructure))
                    {
                        bTargetFound = true;
                        mTargetStruct = mStructure;
                    }

                }

                if (bTargetFound)
                {
                    eActionState = AState.ATTACK;
                }
                else
                {
                    eActionState = AState.MOVE;
                }

                base.ShouldTravel = true;   

                // Dividing by 100 and then multiplying by 100 cancels out, so fTimer is distance /
                // speed in frames. For example, 30 units at 0.6 gives 50 frames.
                TargetLocation = new Vector2((TargetLocation.X - CenterX) / 100, (TargetLocation.Y - CenterY) / 100);
                fTimer = TargetLocation.Length() / fMoveSpeed * 100;
                // If the click is exactly on the unit centre, the zero vector normalizes to NaN
                // and the velocity becomes NaN.
                TargetLocation.Normalize();
                base.Velocity = TargetLocation * fMoveSpeed;

                FaceMovingDirection();

            }
        }

        // Basic attack function for a unit
        private void BasicAttack()
        {
            // A missing or dead target clears the attack so that later frames stop chasing it.
            if (mTargetStruct == null || mTargetStruct.GetLifeState() == "D")
            {
                mTargetStruct = null;
                bTargetFound = false;
                eActionState = AState.NONE;
                return;
            }
            mTargetDistance = new Vector2(CenterX - mTargetStruct.CenterX, CenterY - mTargetStruct.CenterY);

            // Range is measured to the structure's centre and widened by its selection ring
            // radius. For example, 2 + 7 = 9 units from the centre.
            if (mTargetDistance.Length() <= fAttackRange + mTargetStruct.GetRingRadius() && nAttackDelay == 0)
            {
                ResetAttackDelay();           // <-- reset the clock for recharging
                base.ShouldTravel = false;    // <-- stop moving while attacking
                mTargetStruct.TakeDamage(nAttackDamage);
                BasicAttackAnimation();

            }
        }

        /// <summary>
        /// Hook for subclasses. It runs once per hit, after the damage is applied.
        /// </summary>
        virtual protected void BasicAttackAnimation()
        {
            
        }

        /// <summary>
        /// The toggle makes holding A throw only one grenade. The key has to be released before the
        /// next throw.
        /// </summary>
        private void GrenadeAttack(Vector2 TargetLocation)
        {
            if (Selected)
            {
                if (Keyboard.GetState().IsKeyDown(Keys.A))
                {
                    if (!bGrenadeToggle)
                    {
                        bGrenadeToggle = true;

                        // Energy is only taken when the throw actually happens. A target out of
                        // range still uses up the key press but costs nothing.
                        if (fCurrentEnergy >= fGrenadeCost)
                        {
                            Vector2 mDistance = new Vector2(this.CenterX - TargetLocation.X, this.CenterY - TargetLocation.Y);
                            if (mDistance.Length() <= fGrenadeRange)
                            {
                                mGrenades.Add(new Grenade(this.Center, TargetLocation));
                                fCurrentEnergy -= fGrenadeCost;
                            }
                            
                        }
                    }
                 }
                else
                {
                    bGrenadeToggle = false;
                }
            }
        }

        /// <summary>
        /// Resets to the unit's own nAttackRate, which a subclass sets with its starting delay.
        /// </summary>
        private void ResetAttackDelay()
        {
            nAttackDelay = nAttackRate;
        }

        /// <summary>
        /// Damage after death keeps lowering health and calls Destroy again.
        /// </summary>
        public void TakeDamage(int nDamage)
        {
            fCurrentHealth -= nDamage;

            if (fCurrentHealth <= 0)
            {
                Destroy();
                eLifeState = LState.DEAD;
            }
        }

        /// <summary>
        /// Grenades still in flight are removed without exploding, so they never deal their damage.
        /// </summary>
        private void Destroy()
        {
            foreach (Grenade mGrenade in mGrenades)
            {
                mGrenade.RemoveFromAutoDrawSet();
            }
            mGrenades.Clear();

            mHealthBar.RemoveFromAutoDrawSet();
            mEnergyBar.RemoveFromAutoDrawSet();
            this.RemoveFromAutoDrawSet();

        }


    }

}
