/*
 * Keeps a fixed pool of up to 100 bullets in an array, where a null slot is free and ActiveBullets
 * counts the filled slots. AddBullet fills the first free slot, KillBullet empties one slot, Reset
 * empties every slot, and Update advances each live bullet. GetDrawingProperties works on one slot
 * at a time and writes its results into the shared public drawing fields. A caller must therefore
 * read those fields for one slot before asking for the next.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HumanInvasion_Particles
{
    /**************************************************************************/
    class BulletFramework
    {
        public const int BulletListSize = 100;

        public Reality CurrentReality;

        /* Payload */
        public Bullet[] BulletList;
        /// <summary>
        /// Must equal the number of non-null entries in BulletList, because Update uses it as its
        /// stop condition and AddBullet uses it to know that a free slot exists.
        /// </summary>
        public int ActiveBullets;

        /* Sprite data */
        private Point Sprite1Dimensions;
        private Point Sprite2Dimensions;
        private Point Sprite3Dimensions;

        /* Drawing source & destination */
        public Rectangle DrawingSourceRectangle;
        public Rectangle DrawingDestinationRectangle;
        public float DrawingRotation;
        public Vector2 DrawingOrigin;
        public Color DrawingColor;

        /* Drawing helpers */
        private float CurrentRealSizeX;
        private float CurrentRealSizeY;
        private float SpriteRatio;

        /* Updating */
        private int ObjectCounter;
        private int ObjectsCounted;
        private Bullet CurrentBullet;

        /***********************************************************************
                        PUBLIC METHODS
        ***********************************************************************/

        /***********************************************************************
        Constructor
        ***********************************************************************/
        public BulletFramework(
            Point Sprite1Dimensions,
            Point Sprite2Dimensions,
            Point Sprite3Dimensions)
        {
            /* Sprite data */
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;
            this.Sprite3Dimensions = Sprite3Dimensions;

            /* Payload */
            BulletList = new Bullet[BulletListSize];
            ActiveBullets = 0;

            /* Drawing source and destination */
            DrawingDestinationRectangle =
                new Rectangle();
            DrawingSourceRectangle = new Rectangle();
            DrawingOrigin = new Vector2();
            DrawingColor = Color.White;
        }

        /***********************************************************************
        Reset
        ***********************************************************************/
        public void Reset()
        {
            // Nothing needs clearing when no slot is filled. Otherwise every slot is nulled, not
            // just those up to the last live one, because live bullets can sit anywhere in the
            // array.
            if (ActiveBullets == 0)
            {
                return;
            }
            for (int T = 0; T < BulletListSize; T++)
            {
                BulletList[T] = null;
            }
            ActiveBullets = 0;
        }

        /***********************************************************************
        Add bullet
        ***********************************************************************/
        public void AddBullet(
            Vector2 StartCenterPosition,
            float RealAngle,
            float AbsSpeed,
            float RealSizeY,
            int Damage,
            byte SpriteType)
        {
            /* No more free space? */
            if (ActiveBullets == BulletListSize)
            {
                return;
            }

            /* Look for a free place */
            ObjectCounter = 0;
            // The scan has no bound check and relies on the full-pool test above to guarantee a
            // null slot exists.
            bool BulletNotAdded = true;
            while (BulletNotAdded)
            {
                if (BulletList[ObjectCounter] == null)
                {
                    BulletNotAdded = false;
                    // The first null slot counting from index 0 is reused, so after kills new
                    // bullets fill the lowest gaps first; for example, with slots 0 and 2 filled,
                    // the next bullet lands in slot 1.
                    BulletList[ObjectCounter] = new Bullet(
                        StartCenterPosition, RealAngle, AbsSpeed, RealSizeY, Damage, SpriteType);
                    ActiveBullets++;
                }
                else
                {
                    ObjectCounter++;
                }
            }
        }

        /***********************************************************************
        Kill bullet
        ***********************************************************************/
        public void KillBullet(int ObjectIndex)
        {
            // An empty slot is left alone and the count is untouched, so killing the same index
            // twice lowers ActiveBullets only once. An index outside 0 to 99 throws from the array
            // access.
            CurrentBullet = BulletList[ObjectIndex];
            if (CurrentBullet != null)
            {
                BulletList[ObjectIndex] = null;
                ActiveBullets--;
            }
        }

        /***********************************************************************
        Update
        ***********************************************************************/
        public void Update()
        {
            /* Counters */
            ObjectCounter = 0;
            ObjectsCounted = 0;

            // Stops as soon as ActiveBullets live bullets have been updated, so empty slots after
            // the last live one are never visited; for example, with bullets in slots 0 and 5 and
            // ActiveBullets at 2, slots 0 to 5 are scanned.
            while (ObjectsCounted != ActiveBullets)
            {
                CurrentBullet = BulletList[ObjectCounter];
                if (CurrentBullet != null)
                {
                    CurrentBullet.Update();
                    ObjectsCounted++;
                }
                ObjectCounter++;
            }
        }

        /***********************************************************************
        Draw
        ***********************************************************************/
        public void GetDrawingProperties(int ObjectIndex)
        {
            // An empty slot returns at once, leaving the drawing fields with the values from the
            // previous call.
            CurrentBullet = BulletList[ObjectIndex];
            if (CurrentBullet == null)
            {
                return;
            }

            /* Ratio */
            switch(CurrentBullet.SpriteType)
            {
                case 1:
                    SpriteRatio = (float)Sprite1Dimensions.X / Sprite1Dimensions.Y;
                break;
                
                case 2:
                    SpriteRatio = (float)Sprite2Dimensions.X / Sprite2Dimensions.Y;
                break;
                
                case 3:
                    SpriteRatio = (float)Sprite3Dimensions.X / Sprite3Dimensions.Y;
                break;
            }
            

            /* source source rectangle */
            DrawingSourceRectangle.X = 0;
            DrawingSourceRectangle.Y = 0;
            switch (CurrentBullet.SpriteType)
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
            }
           
            /* Source origin */
            DrawingOrigin.X = DrawingSourceRectangle.Width / 2.0f;
            DrawingOrigin.Y = DrawingSourceRectangle.Height / 2.0f;

            /* Size */
            CurrentRealSizeX = CurrentBullet.RealSizeY * SpriteRatio;
            CurrentRealSizeY = CurrentBullet.RealSizeY;
            
            /* Destination rectangle */
            DrawingDestinationRectangle.X =
                (int)CurrentBullet.CurrentCenterPosition.X;
            DrawingDestinationRectangle.Y =
                (int)CurrentBullet.CurrentCenterPosition.Y;
            DrawingDestinationRectangle.Width =
                (int)CurrentRealSizeX;
            DrawingDestinationRectangle.Height =
                (int)CurrentRealSizeY;

            /* Rotation angle */
            DrawingRotation =
                MathHelper.PiOver2 - CurrentBullet.RealAngle;
            if (DrawingRotation < 0)
            {
                DrawingRotation = DrawingRotation + MathHelper.TwoPi;
            }
            else
             if (DrawingRotation > MathHelper.TwoPi)
            {
                DrawingRotation = DrawingRotation - MathHelper.TwoPi;
            }
        }
    }
    /**************************************************************************/
}
