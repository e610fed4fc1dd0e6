using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace RTS
{
    /// <summary>
    /// An expanding circle that marks a clicked point for a short time and then removes itself.
    /// </summary>
    class Click : XNACS1Circle
    {
        /// <summary>
        /// 17 frames at +0.06 takes the radius from 0.5 to 1.52.
        /// </summary>
        private float fLifeTimer = 17;   // The Click animation timer
        private float fStartSize = 0.5f; // The starting size of the click circle
        private float fExpansionSize = 0.06f;  // The amount the radius will expand every section

        // Parameterized constructor
        public Click(Vector2 mStartLocation) : base()
        {
            this.Center = mStartLocation;
            // An alpha of 2 out of 255 makes the circle almost fully transparent.
            this.Color  = new Color(50, 50, 50, 2);
            this.Radius = fStartSize;
        }

        // Update function for the click
        public void Update()
        {
            if (fLifeTimer > 0.0)
            {
                fLifeTimer--;
                this.Radius += fExpansionSize;
            }
            else
            {
                // This runs again on every Update after expiry. The owner should drop the click
                // once IsExpired is true.
                this.RemoveFromAutoDrawSet();
                this.Visible = false;
            }
        }

        // Returns whether the click circle has expired or not.
        public bool IsExpired()
        {
            if (fLifeTimer <= 0.0)
            {
                return true;
            }
            else
                return false;
        }
    }
}
