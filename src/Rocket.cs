/*
 * Moves a rocket at a fixed speed along its heading and, at random, emits fuel propulsion fluid
 * from its rear through the shared Reality. The constructors set the velocity from the heading
 * once, and UpdateBackPropulsion finds the tail point that Update passes on.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace HumanInvasion_Particles
{
    class Rocket
    {
        /// <summary>
        /// Pixels moved per update along the heading.
        /// </summary>
        public const float AbsMovementSpeed = 8F;
        public const float PI = (float)Math.PI;
        public const float MinAngle = 0F;
        public const float MaxAngle = 2F * PI;

        /// <summary>
        /// Shared by all rockets; Update needs it to be set.
        /// </summary>
        public static Reality CurrentReality;

        public Vector2 CurrentCenterPosition;
        public Vector2 CurrentSpeed;
        public float CurrentRealAngle;
        public float RealSizeY;
        public Vector2 BackPropulsion;
        public byte SpriteType;

        public Rocket(Vector2 CurrentCenterPosition, float CurrentRealAngle, float RealSizeY, byte SpriteType)
        {
            this.CurrentCenterPosition = CurrentCenterPosition;
            this.CurrentRealAngle = CurrentRealAngle;
            this.RealSizeY = RealSizeY;
            this.SpriteType = SpriteType;

            // Y is negated so that a heading of π/2 moves the rocket up the screen.
            this.CurrentSpeed = new Vector2((float)(AbsMovementSpeed * Math.Cos(CurrentRealAngle)),
                                            (float)(-AbsMovementSpeed * Math.Sin(CurrentRealAngle)));
            BackPropulsion = new Vector2();
        }

        public Rocket(Vector2 CurrentCenterPosition, float CurrentRealAngle, float RealSizeY)
        {
            this.CurrentCenterPosition = CurrentCenterPosition;
            this.CurrentRealAngle = CurrentRealAngle;
            this.RealSizeY = RealSizeY;
            // This overload uses sprite type 1.
            this.SpriteType = 1;

            this.CurrentSpeed = new Vector2((float)(AbsMovementSpeed * Math.Cos(CurrentRealAngle)),
                                            (float)(-AbsMovementSpeed * Math.Sin(CurrentRealAngle)));
            BackPropulsion = new Vector2();
        }

        public void UpdateBackPropulsion()
        {
            // Steps half the length back from the center, against the heading: center (100, 100),
            // angle 0 and RealSizeY 40 give (80, 100).
            BackPropulsion.X = (float)(CurrentCenterPosition.X - (RealSizeY / 2F) * Math.Cos(CurrentRealAngle));
            BackPropulsion.Y = (float)(CurrentCenterPosition.Y + (RealSizeY / 2F) * Math.Sin(CurrentRealAngle));
        }

        public void Update()
        {
            // Moves first, so the exhaust point is taken from the new position.
            CurrentCenterPosition += CurrentSpeed;

            // Next(5000) below 1000 gives a 20% chance per update. BackPropulsion is refreshed
            // only then, and the fluid is aimed opposite the heading.
            if (CurrentReality.RandomObject.Next(5000) < 1000)
            {
                UpdateBackPropulsion();
                CurrentReality.StartFuelPropulsionFluid(BackPropulsion, CurrentRealAngle + PI);
            }
        }
    }
}
