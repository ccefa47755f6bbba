/*
 * Keeps up to 20 plasma balls in an array where null marks a free slot, adding each new ball to
 * the first free slot and updating the live balls in slot order. Balls have no death test here, so
 * they stay until KillPlasmaBall or Reset removes them. GetDrawingProperties turns a ball into a
 * square destination rectangle centered on it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HumanInvasion_Particles
{
    class PlasmaBallFramework
    {
        public const int PlasmaBallListSize = 20;

        public Reality CurrentReality;

        public PlasmaBall[] PlasmaBallList;
        /// <summary>
        /// Count of non-null slots; it bounds both adding and the Update walk.
        /// </summary>
        public int ActivePlasmaBalls;

        Point Sprite1Dimensions;

        public Rectangle DrawingDestinationRectangle;
        public Color DrawingColor;

        int ObjectCounter;
        int ObjectsCounted;

        PlasmaBall CurrentPlasmaBall;

        public PlasmaBallFramework(Point Sprite1Dimensions)
        {
            this.Sprite1Dimensions = Sprite1Dimensions;

            PlasmaBallList = new PlasmaBall[PlasmaBallListSize];
            ActivePlasmaBalls = 0;

            DrawingDestinationRectangle = new Rectangle();
            DrawingColor = new Color(255, 255, 255);
        }

        public void Reset()
        {
            if (ActivePlasmaBalls == 0)
            {
                return;
            }

            for (int k = 0; k < PlasmaBallListSize; k++)
            {
                PlasmaBallList[k] = null;
            }

            ActivePlasmaBalls = 0;
        }

        public void AddPlasmaBall(Vector2 CenterPosition, float SizeY, float RealAngle, float AbsSpeed)
        {
            // A full pool drops the request; otherwise a null slot exists and the scan finds it.
            if (ActivePlasmaBalls == PlasmaBallListSize)
            {
                return;
            }

            bool BallNotAdded = true;
            ObjectCounter = 0;

            while (BallNotAdded)
            {
                if (PlasmaBallList[ObjectCounter] == null)
                {
                    BallNotAdded = false;
                    // SizeY becomes the ball's diameter.
                    PlasmaBallList[ObjectCounter] = new PlasmaBall(CenterPosition, SizeY, RealAngle, AbsSpeed);
                    ActivePlasmaBalls += 1; 
                }
                else
                    ObjectCounter += 1; 
            }
        }

        public void KillPlasmaBall(int ObjectIndex)
        {
            // The null check stops a repeated kill from lowering the count twice.
            if (PlasmaBallList[ObjectIndex] != null)
            {
                PlasmaBallList[ObjectIndex] = null;
                ActivePlasmaBalls -= 1; 
            }
        }

        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;

            // Stops after the last live ball, so the slots after it are not read.
            while (ObjectsCounted != ActivePlasmaBalls)
            {
                CurrentPlasmaBall = PlasmaBallList[ObjectCounter];

                if (CurrentPlasmaBall != null)
                {
                    CurrentPlasmaBall.Update();
                    ObjectsCounted += 1; 
                }

                ObjectCounter += 1; 
            }
        }

        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentPlasmaBall = PlasmaBallList[ObjectIndex];
            // An empty slot leaves the previous rectangle in place.
            if (CurrentPlasmaBall == null)
            {
                return;
            }

            // The top-left corner is the center minus half the diameter: a ball of diameter 20 at
            // (100, 50) gets a 20 by 20 square starting at (90, 40).
            DrawingDestinationRectangle.X = (int)(CurrentPlasmaBall.CurrentCenterPosition.X - CurrentPlasmaBall.CurrentDiameter / 2F); 
            DrawingDestinationRectangle.Y = (int)(CurrentPlasmaBall.CurrentCenterPosition.Y - CurrentPlasmaBall.CurrentDiameter / 2F);
            DrawingDestinationRectangle.Height = (int)CurrentPlasmaBall.CurrentDiameter;
            DrawingDestinationRectangle.Width = (int)CurrentPlasmaBall.CurrentDiameter;
        }
    }
}
