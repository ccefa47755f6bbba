/*
 * Keeps up to 25 shock waves in an array where null marks a free slot. AddShockWave fills the
 * first free slot, and Update clears waves whose Dies is true and updates the rest until the live
 * count is reached. GetDrawingProperties turns one wave into a square centered on its position,
 * faded by its intensity. ActiveShockWaves has to match the number of non-null slots, since adding
 * and updating both rely on it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HumanInvasion_Particles
{
    class ShockWaveFramework
    {
        /// <summary>
        /// Capacity; adds beyond it are dropped.
        /// </summary>
        public const int ShockWaveListSize = 25;

        public Reality CurrentReality;

        public ShockWave[] ShockWaveList;
        public int ActiveShockWaves;

        Point Sprite1Dimensions, Sprite2Dimensions;

        public Rectangle DrawingDestinationRectangle;
        public Color DrawingColor;

        int ObjectCounter;
        int ObjectsCounted;

        ShockWave CurrentShockWave;

        public ShockWaveFramework(Point Sprite1Dimensions, Point Sprite2Dimensions)
        {
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;

            ShockWaveList = new ShockWave[ShockWaveListSize];
            ActiveShockWaves = 0;

            DrawingDestinationRectangle = new Rectangle();
            DrawingColor = Color.White;
        }

        public void Reset()
        {
            // A zero count means every slot is already null.
            if (ActiveShockWaves == 0)
            {
                return;
            }

            for (int k = 0; k < ShockWaveListSize; k++)
            {
                ShockWaveList[k] = null; 
            }

            ActiveShockWaves = 0;
        }

        public void AddShockWave(Vector2 CenterPosition, float MinDiameter, float MaxDiameter, byte SpriteType)
        {
            // Below capacity a null slot must exist, so the first-fit scan below stays inside the
            // array.
            if (ActiveShockWaves == ShockWaveListSize)
            {
                return;
            }

            bool ShockWaveNotAdded = true;
            
            ObjectCounter = 0;
            while (ShockWaveNotAdded)
            {
                if (ShockWaveList[ObjectCounter] == null)
                {
                    ShockWaveNotAdded = false;
                    ShockWaveList[ObjectCounter] = new ShockWave(CenterPosition, MinDiameter, MaxDiameter, SpriteType);
                    ActiveShockWaves += 1; 
                }
                else
                    ObjectCounter += 1; 
            }
        }

        public void KillShockWave(int ObjectIndex)
        {
            // The null check keeps a repeated kill from lowering the count twice.
            if (ShockWaveList[ObjectIndex] != null)
            {
                ShockWaveList[ObjectIndex] = null;
                ActiveShockWaves -= 1; 
            }
        }

        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;

            // Each cleared wave lowers the target, so the walk ends right after the last live
            // slot.
            while (ObjectsCounted != ActiveShockWaves)
            {
                CurrentShockWave = ShockWaveList[ObjectCounter];

                if (CurrentShockWave != null)
                {
                    // Dies is tested before updating, so a wave is drawn as of its last update
                    // before it is cleared.
                    if (CurrentShockWave.Dies())
                    {
                        ShockWaveList[ObjectCounter] = null;
                        ActiveShockWaves -= 1; 
                    }
                    else
                    {
                        CurrentShockWave.Update();
                        ObjectsCounted += 1;  
                    }
                }

                ObjectCounter += 1; 
            }
        }

        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentShockWave = ShockWaveList[ObjectIndex];
            // An empty slot leaves the Drawing fields as they were.
            if (CurrentShockWave == null)
            {
                return;
            }

            // A centered square: diameter 60 at (200, 120) gives a 60 by 60 rectangle starting at
            // (170, 90).
            DrawingDestinationRectangle.X = (int)(CurrentShockWave.CenterPosition.X - CurrentShockWave.CurrentDiameter / 2F);
            DrawingDestinationRectangle.Y = (int)(CurrentShockWave.CenterPosition.Y - CurrentShockWave.CurrentDiameter / 2F);
            DrawingDestinationRectangle.Height = (int)CurrentShockWave.CurrentDiameter;
            DrawingDestinationRectangle.Width = (int)CurrentShockWave.CurrentDiameter;

            // Intensity, rounded to the nearest whole number, becomes the alpha of the white
            // color.
            DrawingColor.A = (byte)Math.Round(CurrentShockWave.CurrentIntensity);
        }
    }
}
