/*
 * Keeps a pool of up to 50 flashes, where a null slot is free, and turns each flash into sprite
 * drawing values. AddFlash places a new Flash in the first null slot. Update walks the slots in
 * order, clears flashes whose Dies is true and updates the rest, stopping once the live count is
 * reached. GetDrawingProperties chooses placement by SpriteType: type 7 is drawn as a centered
 * square, and the other types are anchored at their base and rotated from the flash angle. Every
 * type gets its alpha from the flash intensity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HumanInvasion_Particles
{
    class FlashFramework
    {
        /// <summary>
        /// Capacity; adds made while the pool is full are dropped.
        /// </summary>
        public const int FlashListSize = 50;

        public Reality CurrentReality;

        public Flash[] FlashList;
        /// <summary>
        /// Count of non-null slots; it bounds both the add scan and the Update walk.
        /// </summary>
        public int ActiveFlashes;

        Point Sprite1Dimensions, Sprite2Dimensions, Sprite3Dimensions, Sprite4Dimensions,
                    Sprite5Dimensions, Sprite6Dimensions, Sprite7Dimensions;

        public Rectangle DrawingSourceRectangle;
        public Rectangle DrawingDestinationRectangle;
        public Color DrawingColor;
        public float DrawingRotation;
        public Vector2 DrawingOrigin;

        int ObjectCounter;
        int ObjectsCounted;

        /// <summary>
        /// The flash being examined by Update or GetDrawingProperties.
        /// </summary>
        Flash CurrentFlash;

        public FlashFramework(Point Sprite1Dimensions, Point Sprite2Dimensions,
                                      Point Sprite3Dimensions, Point Sprite4Dimensions,
                                      Point Sprite5Dimensions, Point Sprite6Dimensions,
                                      Point Sprite7Dimensions)
        {
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;
            this.Sprite3Dimensions = Sprite3Dimensions;
            this.Sprite4Dimensions = Sprite4Dimensions;
            this.Sprite5Dimensions = Sprite5Dimensions;
            this.Sprite6Dimensions = Sprite6Dimensions;
            this.Sprite7Dimensions = Sprite7Dimensions;

            FlashList = new Flash[FlashListSize];
            ActiveFlashes = 0;

            DrawingSourceRectangle = new Rectangle();
            DrawingDestinationRectangle = new Rectangle();
            DrawingColor = new Color(255, 255, 255);
            DrawingOrigin = new Vector2();
            DrawingRotation = 0F;
        }

        public void Reset()
        {
            // A zero count means all slots are already null.
            if (ActiveFlashes == 0)
            {
                return;
            }

            for (int k = 0; k < FlashListSize; k++)
            {
                FlashList[k] = null;
            }

            ActiveFlashes = 0;
        }

        public void AddFlash(Vector2 FlashOrigin, float FlashDiameter)
        {
            // Below capacity a null slot must exist, so the first-fit scan stays inside the array.
            if (ActiveFlashes == FlashListSize)
            {
                return;
            }

            bool FlashNotAdded = true;

            ObjectCounter = 0;
            while (FlashNotAdded)
            {
                if (FlashList[ObjectCounter] == null)
                {
                    FlashNotAdded = false;
                    // This overload leaves the angle and the sprite type to the Flash constructor.
                    FlashList[ObjectCounter] = new Flash(FlashOrigin, FlashDiameter);
                    ActiveFlashes += 1; 
                }
                else
                    ObjectCounter += 1; 
            }
        }

        public void AddFlash(Vector2 FlashOrigin, float FlashDiameter, float FlashAngle, byte SpriteType)
        {
            if (ActiveFlashes == FlashListSize)
            {
                return;
            }

            bool FlashNotAdded = true;

            ObjectCounter = 0;
            while (FlashNotAdded)
            {
                if (FlashList[ObjectCounter] == null)
                {
                    FlashNotAdded = false;
                    FlashList[ObjectCounter] = new Flash(FlashOrigin, FlashDiameter, FlashAngle, SpriteType);
                    ActiveFlashes += 1;
                }
                else
                    ObjectCounter += 1;
            }
        }

        public void KillFlash(int ObjectIndex)
        {
            // The null check keeps a repeated kill from lowering the count twice.
            if (FlashList[ObjectIndex] != null)
            {
                FlashList[ObjectIndex] = null;
                ActiveFlashes -= 1;
            }
        }

        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;

            // Stops once every remaining live flash has been updated. Clearing a dead flash lowers
            // the target, so the slots after the last live one are not read.
            while (ObjectsCounted != ActiveFlashes)
            {
                CurrentFlash = FlashList[ObjectCounter];

                if (CurrentFlash != null)
                {
                    // Dies is checked before updating, so a flash is drawn in the state from its
                    // last update before it is cleared.
                    if (CurrentFlash.Dies())
                    {
                        FlashList[ObjectCounter] = null;
                        ActiveFlashes -= 1;
                    }
                    else
                    {
                        CurrentFlash.Update();
                        ObjectsCounted += 1;
                    }
                }

                ObjectCounter += 1;
            }
        }

        /// <summary>
        /// Leaves the Drawing fields unchanged when the slot is empty, so the caller should skip
        /// null slots.
        /// </summary>
        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentFlash = FlashList[ObjectIndex];
            if (CurrentFlash == null)
            {
                return;
            }

            // Type 7 places the square by its top-left corner at the origin minus half the
            // diameter. It does not set the source rectangle, origin or rotation, so those keep
            // their values from the last flash of another type.
            if (CurrentFlash.SpriteType == 7)
            {
                DrawingDestinationRectangle.X = (int)(CurrentFlash.FlashOrigin.X - CurrentFlash.Diameter / 2F);
                DrawingDestinationRectangle.Y = (int)(CurrentFlash.FlashOrigin.Y - CurrentFlash.Diameter / 2F);
                DrawingDestinationRectangle.Height = (int)CurrentFlash.Diameter;
                DrawingDestinationRectangle.Width = (int)CurrentFlash.Diameter;
            }
            else
            {
                DrawingSourceRectangle.X = 0;
                DrawingSourceRectangle.Y = 0;
                // Any type outside 1 to 6 keeps the previous source size.
                switch (CurrentFlash.SpriteType)
                {
                    case 1:
                        DrawingSourceRectangle.Width = Sprite1Dimensions.X;
                        DrawingSourceRectangle.Height = Sprite1Dimensions.Y;
                        break;
                    case 2:
                        DrawingSourceRectangle.Width = Sprite2Dimensions.X;
                        DrawingSourceRectangle.Height = Sprite2Dimensions.Y;
                        break;
                    case 3:
                        DrawingSourceRectangle.Width = Sprite3Dimensions.X;
                        DrawingSourceRectangle.Height = Sprite3Dimensions.Y;
                        break;
                    case 4:
                        DrawingSourceRectangle.Width = Sprite4Dimensions.X;
                        DrawingSourceRectangle.Height = Sprite4Dimensions.Y;
                        break;
                    case 5:
                        DrawingSourceRectangle.Width = Sprite5Dimensions.X;
                        DrawingSourceRectangle.Height = Sprite5Dimensions.Y;
                        break;
                    case 6:
                        DrawingSourceRectangle.Width = Sprite6Dimensions.X;
                        DrawingSourceRectangle.Height = Sprite6Dimensions.Y;
                        break;
                }

                // The origin is the bottom center of the sprite, so the sprite's base sits on
                // FlashOrigin and the sprite stretches away from it in the rotated direction.
                DrawingOrigin.X = DrawingSourceRectangle.Width / 2F;
                DrawingOrigin.Y = DrawingSourceRectangle.Height;

                DrawingDestinationRectangle.X = (int)CurrentFlash.FlashOrigin.X;
                DrawingDestinationRectangle.Y = (int)CurrentFlash.FlashOrigin.Y;
                DrawingDestinationRectangle.Height = (int)CurrentFlash.Diameter;
                DrawingDestinationRectangle.Width = (int)CurrentFlash.Diameter;

                // Converts the flash angle, measured counterclockwise from the right, into a
                // clockwise sprite rotation from upright. RealAngle π/2 gives 0 and the sprite
                // points up; RealAngle 0 gives π/2 and the sprite points right. A single
                // correction of 2π is then applied when the result falls outside 0 to 2π.
                DrawingRotation = (float)(Math.PI / 2D - CurrentFlash.RealAngle);
                if (DrawingRotation < 0F)
                {
                    DrawingRotation += MathHelper.TwoPi;
                }
                else if (DrawingRotation > MathHelper.TwoPi)
                {
                    DrawingRotation -= MathHelper.TwoPi;
                }
            }

            // Intensity is rounded with Math.Round's default round-to-even rule (126.5 gives 126)
            // and stored as the alpha byte.
            DrawingColor.A = (byte)Math.Round(CurrentFlash.CurrentIntensity);
        }
    }
}
