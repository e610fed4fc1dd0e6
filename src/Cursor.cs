using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace RTS
{
    // Cursor class
    class Cursor : XNACS1Circle
    {
        /// <summary>
        /// Both boundaries start at 0 and are never assigned here, so KeepInsideBounds clamps
        /// against 0.
        /// </summary>
        float TopBoundary;   // Boundaries to keep the mouse within the window
        float RightBoundary;

        // Parameterized constructor
        public Cursor(float NewRadius, Vector2 StartingLocation, float RightBound, float TopBound, string NewTexture, bool Movement, char Stick) : base()
        {

        }

        // Update function for the Cursor.
        public void update()
        {
            
        }

        public void showClickedArea(Vector2 mLocation)
        {
            
        }

        // Keep the basic cursor within the visible window.
        public void KeepInsideBounds()
        {
            // The bottom and left limits are fixed at 1.0, and the top and right limits come from
            // the fields above.
            if (CenterY + Radius > TopBoundary)
            {
                CenterY = TopBoundary - Radius;
            }
            else if (CenterY - Radius < 1.0f)
            {
                CenterY = 1.0f + Radius;
            }

            if (CenterX + Radius > RightBoundary)
            {
                CenterX = RightBoundary - Radius;
            }
            else if (CenterX - Radius < 1.0f)
            {
                CenterX = 1.0f + Radius;
            }
        }

    }

}
