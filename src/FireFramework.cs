/*
 * Keeps a fixed pool of 350 fire particles in an array and moves, shrinks, spins and retires them
 * each frame. The add methods pick the first inactive slot, give it a random spin and a velocity
 * built from an angle and a speed, and start it. Update walks the slots, retires fires whose
 * diameter has reached zero and advances the rest through UpdateCurrentFire. ActiveFires is the
 * live count that bounds both adding and the update walk, and CurrentFireIndex is the shared
 * cursor that CurrentFireDies and UpdateCurrentFire read. A renderer calls GetDrawingProperties
 * for a slot and then reads the public Drawing fields.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HumanInvasion_Particles
{
    class FireFramework
    {
        /// <summary>
        /// Pool capacity: slots are reused, so at most this many fires exist at once, and adds
        /// beyond it are dropped.
        /// </summary>
        public const int FireListSize = 350;

        /// <summary>
        /// Source of random numbers for both add methods, so it has to be assigned before either of
        /// them runs.
        /// </summary>
        public Reality CurrentReality;

        public Fire[] FireList;
        /// <summary>
        /// Number of slots whose IsActive is true; the add guard and the Update loop both rely on
        /// it matching the array.
        /// </summary>
        public int ActiveFires;

        /// <summary>
        /// Source sizes for SpriteType 1 and 2, used to build the source rectangle and the center
        /// origin.
        /// </summary>
        Point Sprite1Dimensions, Sprite2Dimensions;

        /// <summary>
        /// Output of GetDrawingProperties, overwritten on each call for an active slot and left
        /// unchanged for an inactive one.
        /// </summary>
        public Rectangle DrawingSourceRectangle;
        public Rectangle DrawingDestinationRectangle;
        public float DrawingRotation;
        public Vector2 DrawingOrigin;
        public Color DrawingColor;

        int ObjectCounter;
        int ObjectsCounted;
        /// <summary>
        /// Slot that CurrentFireDies and UpdateCurrentFire work on; Update and GetDrawingProperties
        /// set it.
        /// </summary>
        int CurrentFireIndex;

        Vector2 StartMovementSpeed;

        public FireFramework(Point Sprite1Dimensions, Point Sprite2Dimensions)
        {
            this.Sprite1Dimensions = Sprite1Dimensions;
            this.Sprite2Dimensions = Sprite2Dimensions;

            FireList = new Fire[FireListSize];
            ActiveFires = 0;

            DrawingSourceRectangle = new Rectangle();
            DrawingDestinationRectangle = new Rectangle();
            DrawingOrigin = new Vector2();
            // Starting tint only; GetDrawingProperties replaces it with GreenYellow or White for
            // every active fire.
            DrawingColor = new Color(100, 100, 255);
        }

        public void Reset()
        {
            // A zero count is taken to mean every slot is already inactive, so the sweep is
            // skipped.
            if (ActiveFires == 0)
            {
                return;
            }

            for (int k = 0; k < FireListSize; k++)
            {
                // Slots are switched off directly, without calling Die, and the count is zeroed
                // once all are off.
                FireList[k].IsActive = false;
            }

            ActiveFires = 0;
        }

        public void AddNonDirectedFire(Vector2 CenterPosition, float FireStartDiameter, float StartAbsSpeed, float DiameterDecrease, bool IsPlasmaFire, byte SpriteType)
        {
            // When the pool is full the request is silently dropped. Below the limit an inactive
            // slot must exist, so the first-fit scan below ends before it runs off the array.
            if (ActiveFires == FireListSize)
            {
                return;
            }

            bool FireNotAdded = true;

            ObjectCounter = 0;
            while (FireNotAdded)
            {
                if (!FireList[ObjectCounter].IsActive)
                {
                    FireNotAdded = false;

                    // Random direction from 0 up to Fire.MaxAngle.
                    float StartMovementAngle = (float)(Fire.MaxAngle * CurrentReality.RandomObject.NextDouble());
                    
                    // The spin size is uniform between MinRotationSpeed and MaxRotationSpeed.
                    // Next(2) then gives 0 or 1 with equal odds and 0 flips the sign, so about
                    // half of the fires spin each way.
                    float RotationSpeedValue = (float)(Fire.MinRotationSpeed + (Fire.MaxRotationSpeed - Fire.MinRotationSpeed) * CurrentReality.RandomObject.NextDouble());
                    switch (CurrentReality.RandomObject.Next(2))
                    {
                        case 0:
                            RotationSpeedValue *= -1F;
                            break;
                        case 1:
                            RotationSpeedValue *= 1F;
                            break;
                    }

                    // Y is negated because screen Y grows downward, so angles turn
                    // counterclockwise on screen: speed 4 at angle π/2 gives (0, -4), which moves
                    // the fire 4 pixels up per update.
                    StartMovementSpeed = new Vector2(StartAbsSpeed * (float)Math.Cos(StartMovementAngle),
                                                            -StartAbsSpeed * (float)Math.Sin(StartMovementAngle));

                    FireList[ObjectCounter].Start(CenterPosition, StartMovementSpeed, RotationSpeedValue, FireStartDiameter, DiameterDecrease, IsPlasmaFire, SpriteType);

                    ActiveFires += 1;
                }
                else
                    ObjectCounter += 1;
            }
        }

        /// <summary>
        /// Same as AddNonDirectedFire, except that the caller supplies the movement angle instead
        /// of a random one.
        /// </summary>
        public void AddDirectedFire(Vector2 CenterPosition, float StartDiameter, float StartAbsSpeed, float StartMovementAngle, float DiameterDecrease, bool IsPlasmaFire, byte SpriteType)
        {
            if (ActiveFires == FireListSize)
            {
                return;
            }

            bool FireNotAdded = true;

            ObjectCounter = 0;
            while (FireNotAdded)
            {
                if (!FireList[ObjectCounter].IsActive)
                {
                    FireNotAdded = false;

                    float RotationSpeedValue = (float)(Fire.MinRotationSpeed + (Fire.MaxRotationSpeed - Fire.MinRotationSpeed) * CurrentReality.RandomObject.NextDouble());
                    switch (CurrentReality.RandomObject.Next(2))
                    {
                        case 0:
                            RotationSpeedValue *= -1F;
                            break;
                        case 1:
                            RotationSpeedValue *= 1F;
                            break;
                    }

                    StartMovementSpeed = new Vector2(StartAbsSpeed * (float)Math.Cos(StartMovementAngle),
                                                            -StartAbsSpeed * (float)Math.Sin(StartMovementAngle));

                    FireList[ObjectCounter].Start(CenterPosition, StartMovementSpeed, RotationSpeedValue, StartDiameter, DiameterDecrease, IsPlasmaFire, SpriteType);

                    ActiveFires += 1; 
                }
                else
                    ObjectCounter += 1;
            }
        }

        /// <summary>
        /// The parameter hides the CurrentFireIndex field, so this works on the given slot and
        /// leaves the update cursor alone. The IsActive check keeps a repeated kill from lowering
        /// the count twice.
        /// </summary>
        public void KillFire(int CurrentFireIndex)
        {
            if (FireList[CurrentFireIndex].IsActive)
            {
                FireList[CurrentFireIndex].Die();
                ActiveFires -= 1;
            }
        }

        /// <summary>
        /// An exact comparison with zero works because UpdateCurrentFire clamps negative diameters
        /// to 0.
        /// </summary>
        public bool CurrentFireDies()
        {
            return (FireList[CurrentFireIndex].CurrentDiameter == 0F);
        }

        public void UpdateCurrentFire()
        {
            // Shrinks by a fixed amount per update; an overshoot below zero is clamped, so the
            // fire reads as dead on the next Update.
            FireList[CurrentFireIndex].CurrentDiameter -= FireList[CurrentFireIndex].DiameterDecrease;

            if (FireList[CurrentFireIndex].CurrentDiameter < 0F)
            {
                FireList[CurrentFireIndex].CurrentDiameter = 0F;
            }
            
            // The position uses the speed from before friction, plus a shared wind drift that
            // friction does not touch; the speed is then scaled for the next update.
            FireList[CurrentFireIndex].CurrentCenterPosition += FireList[CurrentFireIndex].CurrentMovementSpeed + Fire.WindMovementSpeed;
            FireList[CurrentFireIndex].CurrentMovementSpeed *= Fire.MovementFluidFriction;

            // Spin is the fire's own decaying speed plus a fixed term of MinRotationSpeed times
            // RotationDirection, which friction never reduces.
            FireList[CurrentFireIndex].CurrentRotation += FireList[CurrentFireIndex].CurrentRotationSpeed + FireList[CurrentFireIndex].RotationDirection * Fire.MinRotationSpeed;

            // Wraps by a single MaxAngle step, which is enough while one update turns the fire by
            // less than that.
            if (FireList[CurrentFireIndex].CurrentRotation > Fire.MaxAngle)
            {
                FireList[CurrentFireIndex].CurrentRotation -= Fire.MaxAngle;
            }
            else if (FireList[CurrentFireIndex].CurrentRotation < 0F)
            {
                FireList[CurrentFireIndex].CurrentRotation += Fire.MaxAngle;
            }

            FireList[CurrentFireIndex].CurrentRotationSpeed *= Fire.RotationFluidFriction;

            return;
        }

        public void Update()
        {
            // Scans from slot 0 until as many live fires have been updated as ActiveFires says
            // remain. Each retirement lowers that target, so the scan stops right after the last
            // live slot and never reads past it.
            ObjectCounter = 0;
            ObjectsCounted = 0; 

            while (ObjectsCounted != ActiveFires)
            {
                CurrentFireIndex = ObjectCounter;

                if (FireList[CurrentFireIndex].IsActive)
                {
                    // The death test runs before the update, so a fire that shrinks to zero now
                    // stays active and is drawn at zero size until the next Update retires it.
                    if (CurrentFireDies())
                    {
                        FireList[CurrentFireIndex].Die();
                        ActiveFires -= 1;
                    }
                    else
                    {
                        this.UpdateCurrentFire();
                        ObjectsCounted += 1;
                    }
                }

                ObjectCounter += 1; 
            }

            return; 
        }

        /// <summary>
        /// Fills the Drawing fields for one slot. For an inactive slot it returns early and the
        /// fields keep the previous fire's values, so the caller should check IsActive first.
        /// </summary>
        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentFireIndex = ObjectIndex;

            if (!FireList[CurrentFireIndex].IsActive)
            {
                return;
            }

            DrawingSourceRectangle.X = 0;
            DrawingSourceRectangle.Y = 0;
            // A SpriteType other than 1 or 2 leaves the width and height from the last call.
            switch (FireList[CurrentFireIndex].SpriteType)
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

            // The origin is the sprite center and the destination X and Y are the fire center, so
            // the sprite is drawn centered on its position and rotates about it.
            DrawingOrigin.X = DrawingSourceRectangle.Width / 2F;
            DrawingOrigin.Y = DrawingSourceRectangle.Height / 2F;

            DrawingDestinationRectangle.X = (int)FireList[CurrentFireIndex].CurrentCenterPosition.X;
            DrawingDestinationRectangle.Y = (int)FireList[CurrentFireIndex].CurrentCenterPosition.Y;
            // The diameter is truncated to whole pixels; a diameter under 1 gives an empty
            // rectangle.
            DrawingDestinationRectangle.Width = (int)FireList[CurrentFireIndex].CurrentDiameter;
            DrawingDestinationRectangle.Height = (int)FireList[CurrentFireIndex].CurrentDiameter;

            DrawingRotation = FireList[CurrentFireIndex].CurrentRotation;
            if (FireList[CurrentFireIndex].IsPlasmaFire)
            {
                DrawingColor = Color.GreenYellow;
            }
            else
            {
                DrawingColor = Color.White;
            }

            return;
        }
    }
}
