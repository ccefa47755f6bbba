using System;
using Microsoft.Xna.Framework;


namespace HumanInvasion_Particles
{
    /// <summary>
    /// A helper ship that drifts slowly and now and then turns toward the plasma gun, with a random
    /// offset of up to pi/4.
    /// </summary>
    class AlienShip
    {
        public const float AbsMovementSpeed = 0.5f;
        public const float PI = (float)Math.PI;
        public const float MinAngle = 0;
        public const float MaxAngle = 2 * PI;
        public const float MovementRange = PI / 4;  //I use this for a maximum radial variation of the direction of the 
                                                    //Alien ship respect to the location of the plasma gun
        public const float MaxHealth = 500;
        public const float MinHealth = 0;
        public const float AlienShipDiameter = 50;  //Length of the side of the Square in which I inscribe the Hexagon, which approximates the Alien Ship
        /// <summary>
        /// Shared by all alien ships. It must be set before any Update call.
        /// </summary>
        public static Reality CurrentReality;

        public byte AlienShipType;
        public Vector2 CurrentCenterPosition;
        public Vector2 CurrentMovementSpeed;
        public float RealSizeY;  // The absolute size of each sprite 
        public float CurrentRealMovementAngle;  //Current angle in which the Alien Ship is moving       
        public Vector2 VectorToPlasmaGun;
        public float AngleToPlasmaGun;
        public float Health;
        

        public AlienShip(Vector2 CurrentCenterPosition, float CurrentRealMovementAngle, float RealSizeY, byte AlienShipType)
        {
            this.CurrentCenterPosition = CurrentCenterPosition;
            this.AlienShipType = AlienShipType;
            this.RealSizeY = RealSizeY;
            this.CurrentRealMovementAngle = CurrentRealMovementAngle;
            CurrentMovementSpeed = new Vector2((float)(AbsMovementSpeed * Math.Cos(CurrentRealMovementAngle)),
                                                (-1) * (float)(AbsMovementSpeed * Math.Sin(CurrentRealMovementAngle)));
            VectorToPlasmaGun = new Vector2();
            Health = MaxHealth;
        }

        /// <summary>
        /// Moves the ship one step. Below the bottom edge it turns straight up. Otherwise, with a
        /// chance of 80 in 10000 per tick, it picks a new heading near the plasma gun.
        /// </summary>
        public void Update()
        {
            //The Alien ship only tracks the movement of the plasma gun and then it changes the direction when
            //it finds the user
            CurrentCenterPosition = CurrentCenterPosition + CurrentMovementSpeed;
            if (CurrentCenterPosition.Y > CurrentReality.ScreenDimensions.Y)
            {
                //if the alien ship is below the floor, then it goes straight up
                CurrentRealMovementAngle =(float)Math.PI/2;
                CurrentMovementSpeed.X = (float)(AbsMovementSpeed * Math.Cos(CurrentRealMovementAngle));
                CurrentMovementSpeed.Y = (-1) * (float)(AbsMovementSpeed * Math.Sin(CurrentRealMovementAngle));
            }
            else if (CurrentReality.RandomObject.Next(10000)<80)
            {
                VectorToPlasmaGun.X = CurrentReality.UserPlasmaGun.CenterPosition.X - CurrentCenterPosition.X;
                // The Y difference is negated to change screen coordinates into the up-is-positive
                // angle scheme used for the movement angle.
                VectorToPlasmaGun.Y = -(CurrentReality.UserPlasmaGun.CenterPosition.Y - CurrentCenterPosition.Y);
                AngleToPlasmaGun = CurrentReality.GetRealAngle(VectorToPlasmaGun);
                switch (CurrentReality.RandomObject.Next(100) % 2)
                {
                    case 0:
                        {
                            // The new heading is the angle to the gun, give or take up to pi/4.
                            // With the gun at angle pi/2 the result lies between pi/4 and 3pi/4.
                            CurrentRealMovementAngle = (float)(AngleToPlasmaGun + CurrentReality.RandomObject.NextDouble()*MovementRange);
                            break;
                        }
                    case 1:
                        {
                            CurrentRealMovementAngle = (float)(AngleToPlasmaGun - CurrentReality.RandomObject.NextDouble()*MovementRange);
                            break;
                        }
                }
                //I am sure that MaxAngle and MinAngle angle will not be bigger than 2*PI
                if (CurrentRealMovementAngle > MaxAngle)
                {
                    CurrentRealMovementAngle = CurrentRealMovementAngle - MaxAngle;
                }
                else if (CurrentRealMovementAngle < MinAngle)
                {
                    CurrentRealMovementAngle = CurrentRealMovementAngle + MaxAngle;
                }
                CurrentMovementSpeed.X = (float)(AbsMovementSpeed * Math.Cos(CurrentRealMovementAngle));
                CurrentMovementSpeed.Y = (-1) * (float)(AbsMovementSpeed * Math.Sin(CurrentRealMovementAngle));
            }
            
        }
    }

}
