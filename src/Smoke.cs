/*
 * Holds the state of one smoke puff as a value type. Start sets its position, speed, rotation,
 * size, intensity and sprite type and marks it active, while Die only clears the active flag and
 * leaves every other field as it was. Because it is a struct, calling Start or Die on a copy, such
 * as a foreach variable or an element read into a local, changes only that copy.
 */
using Microsoft.Xna.Framework;

namespace HumanInvasion_Particles
{
    /**************************************************************************/
    public struct Smoke
    {
       /********************************************************************
        CONSTANTS
        ********************************************************************/
        public const float MovementFluidFriction = 0.96f;

        public const float MinAngle = 0;
        public const float MaxAngle = (float)(2 * System.Math.PI);

        public const float RotationFluidFriction = 0.90f;

        public const float MinIntensity = 15;
        public const float MaxIntensity = 255;

        public const float MaxMovementSpeed = 10.0f;
        public const float MinMovementSpeed = 0.0f;

        /// <summary>
        /// Rotation speed bounds in radians per step: the minimum, 2π/300, needs 300 steps for a
        /// full turn, and the maximum makes one full turn per step.
        /// </summary>
        public const float MaxRotationSpeed = 2.0f * (float)System.Math.PI;
        public const float MinRotationSpeed = 2.0f * (float)System.Math.PI / 300.0f;

        public const float PI = (float)System.Math.PI;

       /***********************************************************************
                        DECLARATIONS
       ***********************************************************************/

        /* System */
        public bool IsActive;

        /* Motion */
        public Vector2 CurrentCenterPosition;
        public Vector2 CurrentMovementSpeed;
        /// <summary>
        /// This field is static, so one wind value is shared by every puff, and each call to Start
        /// on any puff resets it to (-1, -1).
        /// </summary>
        public static Vector2 WindMovementSpeed;

        /* Size */
        public float StartDiameter;
        public float CurrentDiameter;
        public float DiameterIncrease;

        /* Rotation */
        public float CurrentRotation;
        public int RotationDirection;
        public float CurrentRotationSpeed;

        /* Intensity */
        public float CurrentIntensity;

        /* Plasma/fire is brighter, exploded terrain is dark */
        public bool IsPlasmaSmoke;

        public byte SpriteType;

        /* Start */
        public void Start(Vector2 CurrentCenterPosition,
                          Vector2 CurrentMovementSpeed,
                          float CurrentRotationSpeed,
                          float StartDiameter,
                          float DiameterIncrease,
                          bool IsPlasmaSmoke,
                          byte SpriteType)
        {
            /* Motion */
            this.CurrentCenterPosition = CurrentCenterPosition;
            this.CurrentMovementSpeed = CurrentMovementSpeed;
            this.CurrentRotationSpeed = CurrentRotationSpeed;

            /* Size */
            this.StartDiameter = StartDiameter;
            CurrentDiameter = StartDiameter; 
            this.DiameterIncrease = DiameterIncrease;
            this.IsPlasmaSmoke = IsPlasmaSmoke;
            this.SpriteType = SpriteType;

            /* Rotation */
            if (CurrentRotationSpeed >= 0)
            {
                RotationDirection = 1;
            }
            else
            {
                RotationDirection = -1;
            }
            CurrentRotation = 0;

            /* Intensity */
            CurrentIntensity = MaxIntensity;

            /* General wind */
            WindMovementSpeed = new Vector2(-1, -1);

            /* Active */
            IsActive = true;
        }

        /* Die */
        public void Die()
        {
            IsActive = false;
        }
    }
    /**************************************************************************/
}
