using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace RTS
{
    /// <summary>
    /// A projectile that flies to a point, grows into a blast, and damages every unit it overlaps
    /// when fully grown.
    /// </summary>
    class Grenade : XNACS1Circle
    {
        // States
        public enum AState {MOVE, EXPLODE, DONE}

        private AState          eActionState;           // The grenade's current animation state
        private float           fMovementSpeed  = 2.0f; // The movement speed an grenade will travel towards the target location
        private float           fExplosionSize  = 5.0f; // The size of the grenade's max explosion via radius 
        private float           fExpansionRate  = 0.7f; // The rate in which a grenade will expand 

        private int             nDamage         = 25;   // The amount of damage the grenade will give 
        private int             nEnergyCost     = 15;   // The cost in energy the grenade costs 

        private Vector2         vTargetLocation;        // Vector for the grenade's target location
        /// <summary>
        /// Frames left before the grenade explodes. It is set by MoveToPoint to distance / speed.
        /// </summary>
        private float           fTimer;                 // Timer for how long till grenade before it explodes


        // Parameterized Constructor
        public Grenade(Vector2 StartingLocation, Vector2 TargetLocation)
        {
            base.Center        = StartingLocation;
            vTargetLocation    = TargetLocation;
            base.Radius        = 1.0f;
            base.ShouldTravel  = true;
            this.MoveToPoint(TargetLocation);


        }

        // The update function for grenade
        public void Update(List<Unit> mUnits)
        {
            if (eActionState == AState.MOVE)
            {

                if (fTimer > 0.0f)
                {
                    fTimer--;       
                }
                else
                {
                    // Travel stops on the frame the timer runs out, so the blast grows where the
                    // grenade is at that moment.
                    eActionState = AState.EXPLODE;
                    base.ShouldTravel = false;
                }
            }
            else 
            {
                if (eActionState == AState.EXPLODE)
                {
                    // The texture is set on the first EXPLODE frame only. Before that the grenade
                    // draws as a plain circle.
                    if (base.Texture == null)
                    {
                        base.Texture = "SelectionBubbleT";
                        this.TextureTintColor = new Color(200, 20, 20, 150);
                    }

                    // Starting from radius 1 at 0.7 per frame, it reaches 5.2 after six frames,
                    // going slightly past 5.
                    if (this.Radius < fExplosionSize )
                    {
                        this.Radius = this.Radius + fExpansionRate;
                    }
                    else
                    {
                        eActionState = AState.DONE;
                        this.RemoveFromAutoDrawSet();

                        // Damage is applied once, at full size, to every overlapping unit,
                        // including the thrower and friendly units.
                        foreach (Unit mUnit in mUnits)
                        {
                            if (base.Collided(mUnit))
                            {
                                mUnit.TakeDamage(nDamage);
                            }
                        }
                    }

                   
                }
            }
            
            
        }

        public void MoveToPoint(Vector2 TargetLocation)
        {
           TargetLocation = new Vector2((TargetLocation.X - CenterX) / 100, (TargetLocation.Y - CenterY) / 100);
           // This works like Unit.MoveToPoint: frames = distance / 2. For example, 20 units of
           // distance gives 10 frames.
           fTimer = TargetLocation.Length() / fMovementSpeed * 100;
           TargetLocation.Normalize();
           base.Velocity = TargetLocation * fMovementSpeed;
        }

        /// <summary>
        /// DONE returns "X", which is what Unit uses to remove the grenade.
        /// </summary>
        public string GetActionState()
        {
            if (eActionState == AState.MOVE) return "M";
            else if (eActionState == AState.EXPLODE) return "E";
            else return "X";
        }

        private void Destroy()
        {
            this.RemoveFromAutoDrawSet();
        }

        /// <summary>
        /// Unit charges its own fGrenadeCost and does not read this value.
        /// </summary>
        public int GetCost()
        {
            return nEnergyCost;
        }
    }


}
