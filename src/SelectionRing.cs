/*
 * Draws a textured circle, hidden at first, that tracks one unit. Each Update call moves it onto
 * the given unit and shows it only while that unit reports being selected. The index passed to the
 * constructor is stored untouched and returned by GetUnitIndex.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace RTS
{
    class SelectionRing : XNACS1Circle
    {
        private int nUnitIndex;

        // Parameterized constructor for a selection ring
        public SelectionRing(float NewRadius, int NewUnitIndex) : base()
        {
            base.Radius   = NewRadius;
            base.Texture  = "SelectionBubbleT";
            base.Visible  = false;

            nUnitIndex = NewUnitIndex;
        }

        // Basic update function
        public void Update(Unit OwnerUnit)
        {
            this.Center = OwnerUnit.Center;

            if (OwnerUnit.GetSelectionState())
            {
                this.Visible = true;
            }
            else
            {
                this.Visible = false;
            }
        }

        public int GetUnitIndex()
        {
            return nUnitIndex;
        }
    }
}
