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
    /// Fixed pool of 25 rockets; null slots are free and ActiveRockets must match the non-null
    /// count.
    /// </summary>
    class RocketFramework
    {
        // Reality object: containing variables and methods needed to pass from the real units to the screen units
        public Reality CurrentReality;

        // Rocket variables:
        // Rocket list size: some methods needs it
        public const int RocketListSize = 25;

        // Rocket list: for storing rockets
        public Rocket[] RocketList;

        // Active rockets: just to be faster reseting (50% faster reseting than having just rocket list array)
        public int ActiveRockets;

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

        // Source rectangle: for selecting part of sprite and scaling
        public Rectangle DrawingSourceRectangle;

        // Rotation: radian rotation for drawing
        public float DrawingRotation;

        // Origin: point over which rotation is computed
        public Vector2 DrawingOrigin;

        // Object counter: to know which object to do something with
        private int ObjectCounter;

        // Objects counted: because we don't want to check some nulls at end of array
        private int ObjectsCounted;
        
        // Current: it is easier to code this way
        private Rocket CurrentRocket;

        public RocketFramework(Point Sprite1Dimensions,Point Sprite2Dimensions)
        {
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;
            RocketList = new Rocket[RocketListSize];
            ActiveRockets = 0;
            DrawingDestinationRectangle = new Rectangle();
            DrawingOrigin = new Vector2();
            DrawingSourceRectangle = new Rectangle();
        }

        // Reset: for reseting whole list
        public void Reset()
        {
            if (ActiveRockets == 0)
            {
                return;
            }
            for (int i = 0; i < RocketListSize; i++)
            {
                RocketList[i] = null;
            }
            ActiveRockets = 0;
        }
        // Add rocket: for adding a rocket to list
        public void AddRocket(Vector2 CurrentCenterPosition, float CurrentRealAngle,float RealSizeY,byte RocketType)
        {
            // A full pool silently drops the rocket and also keeps the slot search inside the
            // array.
            if (ActiveRockets == RocketListSize)
            {
                return;
            }
            bool RocketNotAdded = true;
            ObjectCounter = 0;
            // Reuses the first null slot from the start of the array.
            while (RocketNotAdded)
            {
                if (RocketList[ObjectCounter] == null)
                {
                    RocketNotAdded = false;
                    RocketList[ObjectCounter] = new Rocket(CurrentCenterPosition,CurrentRealAngle,RealSizeY,RocketType);
                    ActiveRockets++;
                }
                else
                    ObjectCounter++;
            }
        }
        // (Without rocket type)
        public void AddRocket(Vector2 CurrentCenterPosition, float CurrentRealAngle,float RealSizeY)
        {
            // Same slot rules as the typed overload; the rocket type is left to Rocket's own
            // constructor.
            if (ActiveRockets == RocketListSize)
            {
                return;
            }
            bool RocketNotAdded = true;
            ObjectCounter = 0;
            while (RocketNotAdded)
            {
                if (RocketList[ObjectCounter] == null)
                {
                    RocketNotAdded = false;
                    RocketList[ObjectCounter] = new Rocket(CurrentCenterPosition, CurrentRealAngle, RealSizeY);
                    ActiveRockets++;
                }
                else
                    ObjectCounter++;
            }
        }
        // Kill rocket: for removing a rocket from list
        public void KillRocket(int ObjectIndex)
        {
            // Ignoring empty slots keeps ActiveRockets from going below the real count.
            if (RocketList[ObjectIndex] == null)
            {
                return;
            }
            RocketList[ObjectIndex] = null;
            ActiveRockets--;
        }
        // Update: recomputing rocket parameters
        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;
            // Rockets are never retired here; they stay until KillRocket or Reset, and the loop
            // ends after the last live one.
            while (ObjectsCounted != ActiveRockets)
            {
                CurrentRocket = RocketList[ObjectCounter];
                if (CurrentRocket != null)
                {
                    CurrentRocket.Update();
                    ObjectsCounted++;
                }
                ObjectCounter++;
            }
        }

        // GetDrawingProperties: setting drawing destination rectangle and angle
        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentRocket = RocketList[ObjectIndex];
            if (CurrentRocket == null)
            {
                return;
            }

            // Getting sprite ratio (sprite width/ sprite heigth)
            switch (CurrentRocket.SpriteType)
            {
                // Ratio is width over height, so a 20x60 sprite gives about 0.333.
                case 1: SpriteRatio = (float)Sprite1Dimensions.X / Sprite1Dimensions.Y;break;
                case 2: SpriteRatio =(float)Sprite2Dimensions.X / Sprite2Dimensions.Y;break;
            }
            // Setting drawing source rectangle
            DrawingSourceRectangle.X = 0;
            DrawingSourceRectangle.Y = 0;
            switch (CurrentRocket.SpriteType)
            {
                case 1:
                    DrawingSourceRectangle.Width = Sprite1Dimensions.X;
                    DrawingSourceRectangle.Height = Sprite1Dimensions.Y;
                    break;
                case 2:
                    DrawingSourceRectangle.Width = Sprite2Dimensions.X;
                    DrawingSourceRectangle.Height = Sprite2Dimensions.Y;
                    break;
            }

            // Setting origin
            DrawingOrigin.X = (float)DrawingSourceRectangle.Width / 2;
            // Origin is in source-texture pixels, so rotation happens about the sprite's center.
            DrawingOrigin.Y = (float)DrawingSourceRectangle.Height / 2;

            // Setting destination rectangle
            CurrentRealSizeX = CurrentRocket.RealSizeY * SpriteRatio;
            CurrentRealSizeY = CurrentRocket.RealSizeY;
            // The center position is used as X and Y directly, because the centered origin already
            // puts the sprite's middle there.
            DrawingDestinationRectangle.X = (int)CurrentRocket.CurrentCenterPosition.X;
            DrawingDestinationRectangle.Y = (int)CurrentRocket.CurrentCenterPosition.Y;
            DrawingDestinationRectangle.Width = (int)CurrentRealSizeX;
            DrawingDestinationRectangle.Height = (int)CurrentRealSizeY;

            // Setting drawing angle
            DrawingRotation = (float)(Math.PI / 2) - CurrentRocket.CurrentRealAngle;
            if (DrawingRotation < 0)
            {
                DrawingRotation += (float)(2 * Math.PI);
            }
            else if (DrawingRotation > 2 * (float)Math.PI)
            {
                DrawingRotation -= (float)(2 * Math.PI);
            }
        }
    }
}
