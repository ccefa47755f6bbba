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
    /// This is a struct, so Start and Die must be called on the stored element, not on a copy.
    /// </summary>
    public struct Fire
    {
        // Velocity: to decrease movement speed
        public const float MovementFluidFriction = 0.96f;
        public const float MinDiameter = 0;
        public const float MinAngle = 0;
        public const float MaxAngle = 2 * (float)Math.PI;
        /// <summary>
        /// Any value of 1 or more would make the rotation speed never decay.
        /// </summary>
        public const float RotationFluidFriction = 0.9f; //Never set this to 1
        public const float MaxMovementSpeed = 10;
        public const float MinMovementSpeed = 0;
        public const float MaxRotationSpeed = 2 * (float)Math.PI;
        public const float MinRotationSpeed = (float)Math.PI / 100;
        public const float PI = (float)Math.PI;

        // Active: to know if this fire object has been initialized
        public bool IsActive;

        // Center position: to know where to put fire
        public Vector2 CurrentCenterPosition;

        // Current movement speed: to compute position while having momentum (external forces as the wind can be modelled sumatory to current movement speed)
        public Vector2 CurrentMovementSpeed;
        /// <summary>
        /// Shared by all fires, and every Start resets it to (-1, -1).
        /// </summary>
        public static Vector2 WindMovementSpeed;

        // Diameter: draw size when scaling (semi-axis a in oval case, radius in circle case)
        public float CurrentDiameter;
        public float DiameterDecrease;

        // Angle: to know drawing angle (special fire oval drawing rotation)
        public float CurrentRotation;
        // Rotation direction: to know the current direction of rotation -1 means counter-clockwise and 1 clockwise rotation
        public int RotationDirection;
        // Current rotation speed: to increase or decrease drawing angle
        public float CurrentRotationSpeed;

        // Is plasma fire: to know which kind of fire this object is
        public bool IsPlasmaFire;

        // Sprite type: to decide which sprite is drawed
        public byte SpriteType;

        public void Start(Vector2 CurrentCenterPosition, Vector2 CurrentMovementSpeed, float CurrentRotationSpeed, float StartDiameter, float DiameterDecrease, bool IsPlasmaFire, byte SpriteType)
        {
            // Initializing position
            this.CurrentCenterPosition = CurrentCenterPosition;

            // Initializing drawing parameters (calling starting bahevior)
            this.CurrentMovementSpeed = CurrentMovementSpeed;
            this.CurrentRotationSpeed = CurrentRotationSpeed;
            CurrentDiameter = StartDiameter;
            this.DiameterDecrease = DiameterDecrease;
            this.IsPlasmaFire = IsPlasmaFire;
            this.SpriteType = SpriteType;
            // A zero rotation speed counts as clockwise.
            if (CurrentRotationSpeed >= 0)
            {
                RotationDirection = 1;
            }
            else
            {
                RotationDirection = -1;
            }
            CurrentRotation = 0;

            // Initializing wind (lateral)
            WindMovementSpeed = new Vector2(-1, -1);

            // Since Start is called from FireFramework then the fire is already active!
            IsActive = true;
        }
        public void Die()
        {
            IsActive = false;
        }
    }
}
