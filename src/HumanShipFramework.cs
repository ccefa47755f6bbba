/*
 * Keeps up to 25 human ships in a fixed array whose empty slots are null, with ActiveHumanShips
 * counting the non-null ones. AddHumanShip fills the first free slot, Kill nulls one slot and
 * Reset clears them all. Update walks the slots until it has seen ActiveHumanShips live ships, so
 * the count must match the array. GetDrawingProperties fills the shared Drawing fields for one
 * slot per call, so a caller reads them before asking for the next index.
 */
using System;

using Microsoft.Xna.Framework;



namespace HumanInvasion_Particles
{
    class HumanShipFramework
    {
        public const int HumanShipListSize = 25;

        public Reality CurrentReality;
        /// <summary>
        /// Live ships can sit in any slot; the array is not packed, so gaps appear wherever Kill
        /// has removed a ship.
        /// </summary>
        public HumanShip[] HumanShipList;
        /// <summary>
        /// Must equal the number of non-null slots: Update stops only after counting this many live
        /// ships, and AddHumanShip relies on a free slot existing whenever the count is below 25.
        /// </summary>
        public int ActiveHumanShips;

        /// <summary>
        /// Pixel size of each sprite type 1 to 6; it gives both the source rectangle and the
        /// width-to-height ratio used to scale a ship.
        /// </summary>
        public Point Sprite1Dimensions;
        public Point Sprite2Dimensions;
        public Point Sprite3Dimensions;
        public Point Sprite4Dimensions;
        public Point Sprite5Dimensions;
        public Point Sprite6Dimensions;


        float CurrentRealSizeX;
        float CurrentRealSizeY;
        float SpriteRatio;
       
        //Intermediate variables for obtaining the origin, sourcerectangle and rotation of the human ships
        public Rectangle DrawingDestinationRectangle;
        public Rectangle DrawingSourceRectangle;
        public float DrawingRotation;
        public Vector2 DrawingOrigin;
        public Color DrawingColor;
        
        //Just general iteration counters
        int ObjectCounter;  // For the iteration of the list
        int ObjectsCounted;  // For control the iteration of the list

        /// <summary>
        /// Scratch reference reused by Update and GetDrawingProperties for the slot being handled.
        /// </summary>
        HumanShip CurrentHumanShip;

        //Creation of the instance of HumanShipsFramework

        public HumanShipFramework(Point Sprite1Dimensions, Point Sprite2Dimensions, Point Sprite3Dimensions,
            Point Sprite4Dimensions, Point Sprite5Dimensions, Point Sprite6Dimensions)
        {
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;
            this.Sprite3Dimensions = Sprite3Dimensions;
            this.Sprite4Dimensions = Sprite4Dimensions;
            this.Sprite5Dimensions = Sprite5Dimensions;
            this.Sprite6Dimensions = Sprite6Dimensions;
          
            HumanShipList = new HumanShip[HumanShipListSize];
            ActiveHumanShips = 0;

            // White tint draws the texture with its own colours.
            DrawingColor = Color.White;
            DrawingDestinationRectangle = new Rectangle();
            DrawingOrigin = new Vector2();
            DrawingSourceRectangle = new Rectangle();            
        }

        /// <summary>
        /// When the count is already 0 nothing is touched; otherwise every slot is nulled and the
        /// count reset, so all ships vanish together.
        /// </summary>
        public void Reset()
        {
            if (ActiveHumanShips == 0)
            { 
            
            }
            else
            {
                for (int i = 0; i < HumanShipListSize; i++)
                {
                    HumanShipList[i] = null;
                }  
                ActiveHumanShips = 0; 
            }
        }

        /// <summary>
        /// When all 25 slots are taken, the ship is dropped with no signal to the caller. Otherwise
        /// it scans from slot 0 to the first null; with ships in slots 0 and 2, a new ship goes
        /// into slot 1.
        /// </summary>
        public void AddHumanShip(Vector2 StartPosition, float RealSizeY, float AbsMovementSpeed, float Agresiveness,
            byte BulletType, byte RocketType, byte SpriteType) 
        {
            if (ActiveHumanShips == HumanShipListSize)
            {
                //Do nothing, the list of human ships is full
            }
            else
            {
                bool NotAddedYet = true;
                ObjectCounter = 0;
                while (NotAddedYet)
                {
                    if (HumanShipList[ObjectCounter] == null)
                    {
                        NotAddedYet = false;
                        HumanShipList[ObjectCounter] = new HumanShip(StartPosition, RealSizeY, AbsMovementSpeed, Agresiveness,
                                                                     BulletType, RocketType, SpriteType);
                        ActiveHumanShips++;
                    }
                    else ObjectCounter++;
                }
            }
        }

        /// <summary>
        /// The null check keeps a second Kill on the same index from lowering the count twice.
        /// </summary>
        public void Kill(int ObjectIndex)
        {
            if (HumanShipList[ObjectIndex] != null)
            {
                HumanShipList[ObjectIndex] = null; 
                ActiveHumanShips--;
            }
        }

        /// <summary>
        /// Ships in slots 0 and 3 with a count of 2: the loop updates 0, skips 1 and 2, updates 3,
        /// then stops, so slots after the last live ship are not visited. With a count of 0 the
        /// body never runs.
        /// </summary>
        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;
            while (!(ObjectsCounted == ActiveHumanShips))
            {
                CurrentHumanShip = HumanShipList[ObjectCounter];
                if (CurrentHumanShip != null)
                {
                    CurrentHumanShip.Update();
                    ObjectsCounted++;
                }
                ObjectCounter++;
            }
        }

        /// <summary>
        /// An empty slot, or a SpriteType outside 1 to 6, leaves values from the previous call in
        /// the Drawing fields.
        /// </summary>
        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentHumanShip = HumanShipList[ObjectIndex];      
      
            if (CurrentHumanShip == null)
            {
            }
            else
            {
                //First, of all, I determinate to SpriteRatio of the ship
                switch (CurrentHumanShip.SpriteType)
                {
                    case 1:
                        {
                            // The float cast avoids integer division; a 64 by 32 sprite gives a
                            // ratio of 2.0.
                            SpriteRatio = (float)Sprite1Dimensions.X / Sprite1Dimensions.Y;
                            break;
                        }
                    case 2:
                        {
                            SpriteRatio = (float)Sprite2Dimensions.X / Sprite2Dimensions.Y;
                            break;
                        }
                    case 3:
                        {
                            SpriteRatio = (float)Sprite3Dimensions.X / Sprite3Dimensions.Y;
                            break;
                        }
                    case 4:
                        {
                            SpriteRatio = (float)Sprite4Dimensions.X / Sprite4Dimensions.Y;
                            break;
                        }
                    case 5:
                        {
                            SpriteRatio = (float)Sprite5Dimensions.X / Sprite5Dimensions.Y;
                            break;
                        }
                    case 6:
                        {
                            SpriteRatio = (float)Sprite6Dimensions.X / Sprite6Dimensions.Y;
                            break;
                        }
                }
                //Then, I select the source rectangle
                //Now, only one frame is in the animation
                DrawingSourceRectangle.X = 0;
                // Each sprite is a single frame at the texture's top-left corner.
                DrawingSourceRectangle.Y = 0;
                //Select the width and height of each sprite
                switch (CurrentHumanShip.SpriteType)
                {
                    case 1:
                        {
                            DrawingSourceRectangle.Width = Sprite1Dimensions.X;
                            DrawingSourceRectangle.Height =Sprite1Dimensions.Y;
                            break;
                        }
                    case 2:
                        {
                            DrawingSourceRectangle.Width = Sprite2Dimensions.X;
                            DrawingSourceRectangle.Height = Sprite2Dimensions.Y;
                            break;
                        }
                    case 3:
                        {
                            DrawingSourceRectangle.Width = Sprite3Dimensions.X;
                            DrawingSourceRectangle.Height =Sprite3Dimensions.Y;
                            break;
                        }
                    case 4:
                        {
                            DrawingSourceRectangle.Width = Sprite4Dimensions.X;
                            DrawingSourceRectangle.Height =Sprite4Dimensions.Y;
                            break;
                        }
                    case 5:
                        {
                            DrawingSourceRectangle.Width = Sprite5Dimensions.X;
                            DrawingSourceRectangle.Height =Sprite5Dimensions.Y;
                            break;
                        }
                    case 6:
                        {
                            DrawingSourceRectangle.Width = Sprite6Dimensions.X;
                            DrawingSourceRectangle.Height =Sprite6Dimensions.Y;
                            break;
                        }
                }
                //Then, I determinate the origin vector
                DrawingOrigin.X = DrawingSourceRectangle.Width/2f;
                DrawingOrigin.Y = DrawingSourceRectangle.Height/2f;
                //Afterwards, I choose the RealSizeX and RealSizeY to draw the sprite based on the sprite ratio
                CurrentRealSizeX = CurrentHumanShip.RealSizeY*SpriteRatio;  //Sprite ratio is the ratio between the two dimension of the sprite
                CurrentRealSizeY = CurrentHumanShip.RealSizeY;
                //"Fourthly", I choose the destination rectangle of the drawn sprite
                DrawingDestinationRectangle.X = (int)CurrentHumanShip.CurrentCenterPosition.X;
                DrawingDestinationRectangle.Y = (int)CurrentHumanShip.CurrentCenterPosition.Y;
                DrawingDestinationRectangle.Width = (int)(CurrentRealSizeX);
                DrawingDestinationRectangle.Height = (int)(CurrentRealSizeY);
                //"Fifthly", I obtain the rotation for the spriite, acknowledging that the 
                //Default rotation for a board is thus DrawRotation=0 (and the angle of movement of the user is pi/2)
                DrawingRotation = (float)Math.PI/2 - CurrentHumanShip.CurrentDirectionRealAngle;
                // A single step of 2PI is added or subtracted to bring the rotation back into the
                // range 0 to 2PI.
                if (DrawingRotation < 0)
                {
                    DrawingRotation = DrawingRotation + (float)(2 * Math.PI);
                }
                else if (DrawingRotation > (float)(2 * Math.PI))
                {
                    DrawingRotation = DrawingRotation - (float)(2 * Math.PI);
                }
            }
        }

    }
}
