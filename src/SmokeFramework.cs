using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

#pragma warning disable 1591, 0414       // disable warning "XML documentation", "the value of the variable is never used"

namespace HumanInvasion_Particles
{
    // class containing framework for animating, drawing and killing smokes
    class SmokeFramework
    {
        // constants
        public const int
        SmokeListSize = 350; // limit of 256 != good when total sum of both smoke classes exceeds this limit


        // fields
        // references
        public Reality CurrentReality;

        // data
        public Smoke[]
        SmokeList;

        /// <summary>
        /// Update and the spawn methods rely on this matching the number of slots with IsActive
        /// set. Clear slots only through Reset or KillSmoke, or both loops can run past live data.
        /// </summary>
        public int
        ActiveSmokes;

        // sprite 1 dimensions
        Point Sprite1Dimensions;

        // sprite 2 dimensions
        Point Sprite2Dimensions;

        // source rectangle for drawing
        public Rectangle DrawingSourceRectangle;

        // destination rectangle for drawing
        public Rectangle DrawingDestinationRectangle;

        // rotation for drawing
        public float DrawingRotation;

        // origin for drawing
        public Vector2 DrawingOrigin;

        // color for drawing
        public Color DrawingColor;


        // configuration
        // used in internal calculations
        int
        ObjectCounter;

        int
        ObjectsCounted;

        /// <summary>
        /// Shared cursor used by Update, UpdateCurrentSmoke, CurrentSmokeDies and
        /// GetDrawingProperties.
        /// </summary>
        int
        CurrentSmokeIndex;

        // used in internal calculations
        Vector2
        StartMovementSpeed;


        // constructor saves the sprite dimensions and creates the smoke list
        public SmokeFramework( Point Sprite1Dimensions, Point Sprite2Dimensions )
        {
            // save sprite dimensions
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;


            // construct empty particle list array
            SmokeList = new Smoke[SmokeListSize];

            // no active objects when constructing
            ActiveSmokes = 0;


            // drawing properties
            DrawingSourceRectangle = new Rectangle();
            // These fields are reused for every drawn smoke instead of being allocated on each
            // call.
            DrawingDestinationRectangle = new Rectangle();
            DrawingOrigin = new Vector2();
            // Every query overwrites this initial colour before it is drawn.
            DrawingColor = Color.Pink;
        }


        //------------------------------------------------------------------------- KILLING
        // kills all animations
        public void Reset()
        {
            // check if there are any smokes active
            if ( ActiveSmokes == 0 ) return;


            // run through all animations and set them to inactive, reset all required variables
            for ( int SmokeIndex = 0; SmokeIndex < SmokeListSize; SmokeIndex++ )
            {
                // Every slot is cleared, not only the active ones, because active slots can sit
                // anywhere in the array.
                SmokeList[SmokeIndex].IsActive = false;
            }


            // there are no more active objects
            ActiveSmokes = 0;
        }


        //------------------------------------------------------------------------- SPAWNING
        // adds a smoke with a user-defined startup direction
        public void AddDirectedSmoke(
                                     Vector2 CenterPosition,
                                     float StartDiameter,
                                     float StartMovementAbsSpeed, float StartMovementAngle,
                                     float DiameterIncrease,
                                     bool IsPlasmaSmoke,
                                     byte SpriteType
                                    )
        {
            // check if there are enough lists available, return if not
            if ( ActiveSmokes == SmokeListSize ) return;


            // check for unused object
            bool SmokeNotAdded = true;
            // The search always starts at slot 0 and takes the first inactive slot. The capacity
            // check above guarantees such a slot exists, so the loop ends before leaving the
            // array.
            ObjectCounter = 0;

            // Loops while no free slot has been taken; the flag turns false once a smoke is
            // started.
            while ( SmokeNotAdded )
            {
                if ( !SmokeList[ObjectCounter].IsActive )
                {
                    SmokeNotAdded = false;


                    // some randomized initial values
                    // grant a random rotation speed for rotation in clockwise or counterclockwise direction
                    float RandomRotationSpeed = (float) ( Smoke.MinRotationSpeed /*1.2 degrees*/ + ( Smoke.MaxRotationSpeed - Smoke.MinRotationSpeed ) * CurrentReality.RandomObject.NextDouble() );

                    // Next(2) returns 0 or 1, giving each spin direction even odds; the magnitude
                    // is unchanged.
                    switch ( CurrentReality.RandomObject.Next( 2 ) )
                    {
                        // Negating gives counterclockwise spin; the other branch leaves the value
                        // as is.
                        case 0: RandomRotationSpeed = -RandomRotationSpeed; break;

                        case 1: RandomRotationSpeed = +RandomRotationSpeed; break;
                    }


                    // set up initial speed
                    StartMovementSpeed = new Vector2( StartMovementAbsSpeed * (float) Math.Cos( StartMovementAngle ), -StartMovementAbsSpeed * (float) Math.Sin( StartMovementAngle ) );


                    // start animation using some of the previously calculated values (others will be recalculated)
                    SmokeList[ObjectCounter].Start( CenterPosition, StartMovementSpeed, RandomRotationSpeed, StartDiameter, DiameterIncrease, IsPlasmaSmoke, SpriteType );


                    // increment active objects
                    ActiveSmokes++;
                }

                else ObjectCounter++;
            }
        }


        // adds a smoke with a random startup direction
        public void AddNonDirectedSmoke(
                                        Vector2 CenterPosition,
                                        float StartDiameter,
                                        float StartMovementAbsSpeed,
                                        float DiameterIncrease,
                                        bool IsPlasmaSmoke,
                                        byte SpriteType
                                       )
        {
            // check if there are enough lists available, return if not
            if ( ActiveSmokes == SmokeListSize ) return;


            // check for unused object
            bool SmokeNotAdded = true;
            // The capacity check above guarantees a free slot, so this scan from slot 0 stays
            // inside the array.
            ObjectCounter = 0;

            while ( SmokeNotAdded )
            {
                if ( !SmokeList[ObjectCounter].IsActive )
                {
                    // Ends the search after the first free slot is filled, so one call starts only
                    // one smoke.
                    SmokeNotAdded = false;


                    // some randomized initial values
                    // random movement angle
                    float RandomMovementAngle = (float) ( Smoke.MaxAngle * CurrentReality.RandomObject.NextDouble() );


                    // grant a random rotation speed for rotation in clockwise or counterclockwise direction
                    float RandomRotationSpeed = (float) ( Smoke.MinRotationSpeed /*1.2 degrees*/ + ( Smoke.MaxRotationSpeed - Smoke.MinRotationSpeed ) * CurrentReality.RandomObject.NextDouble() );

                    // Picks the spin direction with even odds, as in the directed version.
                    switch ( CurrentReality.RandomObject.Next( 2 ) )
                    {
                        case 0: RandomRotationSpeed = -RandomRotationSpeed; break;

                        case 1: RandomRotationSpeed = +RandomRotationSpeed; break;
                    }


                    // set up initial speed
                    StartMovementSpeed = new Vector2( StartMovementAbsSpeed * (float) Math.Cos( RandomMovementAngle ), -StartMovementAbsSpeed * (float) Math.Sin( RandomMovementAngle ) );


                    // start animation using some of the previously calculated values (others will be recalculated)
                    SmokeList[ObjectCounter].Start( CenterPosition, StartMovementSpeed, RandomRotationSpeed, StartDiameter, DiameterIncrease, IsPlasmaSmoke, SpriteType );


                    // increment active objects
                    ActiveSmokes++;
                }

                else ObjectCounter++;
            }
        }


        //------------------------------------------------------------------------- UPDATING
        // sets the smoke at the specified index inactive
        public void KillSmoke( int ObjectIndex )
        {
            // only need to do this if the specified object is active
            if ( SmokeList[ObjectIndex].IsActive )
            {
                // set to inactive
                SmokeList[ObjectIndex].IsActive = false;

                // there is one less active animation
                ActiveSmokes--;
            }
        }


        // returns TRUE if the current smoke has reached a specified intensity and FALSE if not
        // value should not be set close to 0 or sometimes disappears due to a min intensity
        public bool CurrentSmokeDies()
        {
            // Exact float equality holds because UpdateCurrentSmoke writes exactly MinIntensity
            // when the intensity falls below it.
            return SmokeList[CurrentSmokeIndex].CurrentIntensity == Smoke.MinIntensity;
        }


        // updates the properties of the currently active smoke
        public void UpdateCurrentSmoke()
        {
            // perform some smoke animation calculations
            // new diameter
            SmokeList[CurrentSmokeIndex].CurrentDiameter += SmokeList[CurrentSmokeIndex].DiameterIncrease;


            // quadratic intensity decrease
            SmokeList[CurrentSmokeIndex].CurrentIntensity = Smoke.MaxIntensity * SmokeList[CurrentSmokeIndex].StartDiameter * SmokeList[CurrentSmokeIndex].StartDiameter / (SmokeList[CurrentSmokeIndex].CurrentDiameter*SmokeList[CurrentSmokeIndex].CurrentDiameter);


            // cap minumum intensity at 15 so that the smoke disappears completely
            if ( SmokeList[CurrentSmokeIndex].CurrentIntensity < Smoke.MinIntensity )
            {
                // With intensity = 255·S²/D², the clamp is reached once the diameter grows past
                // about 4.12 times its start (√17), e.g. start 20 → about 82.5.
                SmokeList[CurrentSmokeIndex].CurrentIntensity = Smoke.MinIntensity;
            }


            // new center position
            SmokeList[CurrentSmokeIndex].CurrentCenterPosition += SmokeList[CurrentSmokeIndex].CurrentMovementSpeed + Smoke.WindMovementSpeed;


            // reduce movement speed a bit (smoke is slowing down)
            SmokeList[CurrentSmokeIndex].CurrentMovementSpeed *= Smoke.MovementFluidFriction;


            // new rotation
            SmokeList[CurrentSmokeIndex].CurrentRotation += SmokeList[CurrentSmokeIndex].CurrentRotationSpeed + SmokeList[CurrentSmokeIndex].RotationDirection * Smoke.MinRotationSpeed /*1.2 degrees*/;


            // cap rotation to [2PI;0]
            if ( SmokeList[CurrentSmokeIndex].CurrentRotation > Smoke.MaxAngle )
            {
                // One subtraction is enough only while the per-update change stays below a full
                // turn; the rotation speed starts under 2π and shrinks by 10% each update.
                SmokeList[CurrentSmokeIndex].CurrentRotation -= Smoke.MaxAngle;
            }

            else if ( SmokeList[CurrentSmokeIndex].CurrentRotation < 0F )
            {
                // Negative spin directions wrap back into [0, 2π] the same way.
                SmokeList[CurrentSmokeIndex].CurrentRotation += Smoke.MaxAngle;
            }


            // reduce rotation speed a bit
            SmokeList[CurrentSmokeIndex].CurrentRotationSpeed *= Smoke.RotationFluidFriction;
        }


        // updates all active smokes
        public void Update()
        {
            // reset counters
            ObjectCounter = 0;
            // ObjectsCounted counts only smokes that survive this update. Killed ones reduce
            // ActiveSmokes instead, so the loop still ends once every remaining active smoke has
            // been seen.
            ObjectsCounted = 0;


            // run through all smokes
            while ( ObjectsCounted != ActiveSmokes )
            {
                // index for current smoke
                CurrentSmokeIndex = ObjectCounter;


                // work on current object if it is active
                if ( SmokeList[CurrentSmokeIndex].IsActive )
                {
                    // kill old smokes
                    if ( CurrentSmokeDies() )
                    {
                        // A dying smoke is not animated in its last update and does not count
                        // toward ObjectsCounted.
                        SmokeList[ObjectCounter].IsActive = false;

                        // one less active object after kill
                        ActiveSmokes--;
                    }


                    // update if alive
                    else
                    {
                        // Uses CurrentSmokeIndex, which is set to ObjectCounter above, so both
                        // refer to the same slot.
                        UpdateCurrentSmoke();


                        // an object has been animated, increment object counter
                        ObjectsCounted++;
                    }
                }


                // try to process next object
                ObjectCounter++;
            }
        }


        // fills parameters required for drawing
        public void GetDrawingProperties( int ObjectIndex )
        {
            // Stores the index in the shared field, so the Drawing* fields describe only the last
            // smoke queried and must be read before the next call.
            CurrentSmokeIndex = ObjectIndex;


            // skip disabled objects
            if ( !SmokeList[CurrentSmokeIndex].IsActive ) return;


            // sprite properties
            // top-left sprite corner
            DrawingSourceRectangle.X = 0;
            DrawingSourceRectangle.Y = 0;


            // sprite dimensions
            switch ( SmokeList[CurrentSmokeIndex].SpriteType )
            {
                // Only sprite types 1 and 2 set a size; any other value keeps whatever width and
                // height the previous call left.
                case 1: DrawingSourceRectangle.Width = Sprite1Dimensions.X; DrawingSourceRectangle.Height = Sprite1Dimensions.Y; break;

                case 2: DrawingSourceRectangle.Width = Sprite2Dimensions.X; DrawingSourceRectangle.Height = Sprite2Dimensions.Y; break;
            }


            // rotation sprite center
            DrawingOrigin.X = DrawingSourceRectangle.Width / 2F;
            // Rotating about the sprite centre makes the destination X/Y below act as the smoke's
            // centre, not its corner.
            DrawingOrigin.Y = DrawingSourceRectangle.Height / 2F;


            // drawing properties
            // top-left drawing corner
            DrawingDestinationRectangle.X = (int) SmokeList[CurrentSmokeIndex].CurrentCenterPosition.X;
            // Truncates to whole pixels; the float position keeps its fraction for movement.
            DrawingDestinationRectangle.Y = (int) SmokeList[CurrentSmokeIndex].CurrentCenterPosition.Y;


            // current object diameter
            DrawingDestinationRectangle.Width = (int) SmokeList[CurrentSmokeIndex].CurrentDiameter;
            // Width and height are both the diameter, so the sprite is stretched into a square.
            DrawingDestinationRectangle.Height = (int) SmokeList[CurrentSmokeIndex].CurrentDiameter;


            // drawing rotation
            DrawingRotation = SmokeList[CurrentSmokeIndex].CurrentRotation;


            // drawing color
            if ( SmokeList[CurrentSmokeIndex].IsPlasmaSmoke )
            {
                // Plasma smoke is tinted aqua; other smoke is drawn white.
                DrawingColor = Color.Aqua;
            }

            else
            {
                DrawingColor = Color.White;
            }


            // Alpha tracks intensity, which stays within 15..255 only if the start diameter is
            // positive and the diameter increase is not negative. A living smoke's alpha therefore
            // never drops below 15 before the smoke is removed.
            DrawingColor.A = (byte) Math.Round(SmokeList[CurrentSmokeIndex].CurrentIntensity);
        }
    }
}




#pragma warning restore 1591, 0414       // restore warning "XML documentation", "the value of the variable is never used"
