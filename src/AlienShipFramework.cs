using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace HumanInvasion_Particles
{
    /// <summary>
    /// Fixed pool of 25 alien ships; null slots are free and ActiveAlienShips must match the
    /// non-null count.
    /// </summary>
    class AlienShipFramework
    {
        // Reality object: containing variables and methods needed to pass from the real units to the screen units
        public Reality CurrentReality;

        // AlienShip variables:
        // Alien ship list size: some methods needs it
        public const int AlienShipListSize = 25;

        // Alien ship list: for storing alien ships
        public AlienShip[] AlienShipList;

        // Active alien ships: just to be faster reseting (50% faster reseting than having just alienShip list array)
        public int ActiveAlienShips;

        // Sprite 1 dimensions: sprite dimensions for computing destination rectangles
        public Point Sprite1Dimensions;

        // Sprite 2 dimensions: sprite dimensions for computing destination rectangles
        public Point Sprite2Dimensions;

        // Current real size x: external movement, needed for drawing destination rectangle
        private float CurrentRealSizeX;

        // Current real size y: external movement, needed for drawing destination rectangle
        private float CurrentRealSizeY;

        // Sprite ratio (width/height)
        private float SpriteRatio;

        // Destination rectangle: for position, scaling, etc.
        public Rectangle DrawingDestinationRectangle;

        // Object counter: to know which object to do something with
        private int ObjectCounter;

        // Objects counted: because we don't want to check some nulls at end of array
        private int ObjectsCounted;
        
        // Current alien ship: it is easier to code this way
        private AlienShip CurrentAlienShip;

        public AlienShipFramework(Point Sprite1Dimensions,Point Sprite2Dimensions)
        {
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;
            AlienShipList = new AlienShip[AlienShipListSize];
            ActiveAlienShips = 0;
            DrawingDestinationRectangle = new Rectangle();
        }

        // Reset: for reseting whole list
        public void Reset()
        {
            if (ActiveAlienShips == 0)
            {
                return;
            }
            for (int i = 0; i < AlienShipListSize; i++)
            {
                AlienShipList[i] = null;
            }
            ActiveAlienShips = 0;
        }
        // Add alien ship: for adding an alien ship to list
        public void AddAlienShip(Vector2 CurrentCenterPosition, float CurrentRealMovementAngle, float RealSizeY, byte AlienShipType)
        {
            // A full pool silently drops the ship and keeps the slot search inside the array.
            if (ActiveAlienShips == AlienShipListSize)
            {
                return;
            }
            bool AlienShipNotAdded = true;
            ObjectCounter = 0;
            while (AlienShipNotAdded)
            {
                if (AlienShipList[ObjectCounter] == null)
                {
                    AlienShipNotAdded = false;
                    AlienShipList[ObjectCounter] = new AlienShip(CurrentCenterPosition, CurrentRealMovementAngle, RealSizeY, AlienShipType);
                    ActiveAlienShips++;
                }
                else
                    ObjectCounter++;
            }
        }
        // Kill alien ship: for removing an alien ship from list
        public void KillAlienShip(int ObjectIndex)
        {
            // Ignoring empty slots keeps the active count from going below the real count.
            if (AlienShipList[ObjectIndex] == null)
            {
                return;
            }
            AlienShipList[ObjectIndex] = null;
            ActiveAlienShips--;
        }
        // Update: recomputing movement parameters
        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;
            // Ships are never retired here, only by KillAlienShip or Reset.
            while (ObjectsCounted != ActiveAlienShips)
            {
                CurrentAlienShip = AlienShipList[ObjectCounter];
                if (CurrentAlienShip != null)
                {
                    CurrentAlienShip.Update();
                    ObjectsCounted++;
                }
                ObjectCounter++;
            }
        }

        // GetDrawingProperties: setting drawing destination rectangle and angle
        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentAlienShip = AlienShipList[ObjectIndex];
            if (CurrentAlienShip == null)
            {
                return;
            }

            // Getting sprite ratio (sprite width/ sprite heigth)
            switch (CurrentAlienShip.AlienShipType)
            {
                case 1: SpriteRatio = (float)Sprite1Dimensions.X / Sprite1Dimensions.Y;break;
                case 2: SpriteRatio = (float)Sprite2Dimensions.X / Sprite2Dimensions.Y;break;
            }

            // Setting destination rectangle
            CurrentRealSizeX = CurrentAlienShip.RealSizeY * SpriteRatio;
            CurrentRealSizeY = CurrentAlienShip.RealSizeY;
            // There is no rotation origin here, so the rectangle is shifted by half its size to
            // center it on the ship.
            DrawingDestinationRectangle.X = (int)(CurrentAlienShip.CurrentCenterPosition.X-CurrentRealSizeX/2);
            DrawingDestinationRectangle.Y = (int)(CurrentAlienShip.CurrentCenterPosition.Y-CurrentRealSizeY/2);
            DrawingDestinationRectangle.Width = (int)CurrentRealSizeX;
            DrawingDestinationRectangle.Height = (int)CurrentRealSizeY;
        }
    }
}
