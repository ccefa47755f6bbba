using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace HumanInvasion_Particles
{
    /// <summary>
    /// A streak particle: its length grows with speed and its width shrinks over its life.
    /// </summary>
    class DirectedParticle
    {
        // Speed: to compute speed changes with forces
        public const float MinSpeed = 2;
        public const float MaxSpeed = 10;

        // Gravity
        public const float GravityY = 0.1f;

        // AbsSpeed: to compute abs speed changes
        public const float AbsSpeedDecreasePercentage = 0.98f;

        // Diameter: drawing width of the particle
        public const float MinDiameter = 5;
        public const float MaxDiameter = 15;
        public float CurrentDiameter;

        // Lenght constant: for computing lenght relative to diameter in movement beavior
        public float LenghtConstant = 1.3f;
        public float CurrentLenght;

        // Origin Center position: drawing origin of the particle, moved with its speed
        public Vector2 CurrentOriginCenterPosition;

        // Current speed: to compute position changes
        public Vector2 CurrentSpeed;
        
        // Life time: how long a particle lives, when it dies it is killed from DirectedParticleFramework list
        public int LifeTime;
        public int LifeRemaining;

        // Has gravity
        public bool HasGravity;

        // Has friction
        public bool HasFriction;

        // Is plasma particle: to check information while updating
        public bool IsPlasmaParticle;

        public DirectedParticle(Vector2 StartPosition, Vector2 StartSpeed, bool HasGravity,bool HasFriction, bool IsPlasma,int LifeTime)
        {
            // Setting initial parameters
            CurrentSpeed = StartSpeed;
            this.HasGravity = HasGravity;
            this.HasFriction = HasFriction;
            IsPlasmaParticle = IsPlasma;
            this.LifeTime = LifeTime;
            LifeRemaining = LifeTime;

            // Computing additional parameters
            CurrentDiameter = MaxDiameter;
            // With a diameter of 15 and speed 4, the length is 1.3*15*4 = 78.
            CurrentLenght = LenghtConstant * CurrentDiameter * CurrentSpeed.Length();
            // Starts the origin half a length along the direction of travel. A zero start speed
            // has no direction to normalize, and its length is 0, so the origin is the start.
            CurrentOriginCenterPosition = StartSpeed;
            if (StartSpeed != Vector2.Zero)
            {
                CurrentOriginCenterPosition.Normalize();
            }
            CurrentOriginCenterPosition *= CurrentLenght / 2;
            CurrentOriginCenterPosition += StartPosition;
        }
        public bool Dies()
        {
            // The particle lives LifeTime+1 updates, because Dies waits until LifeRemaining drops
            // below zero.
            if (LifeRemaining < 0)
            {
                return true;
            }
            return false;
        }      
        public void Update()
        {
            // Updating position
            CurrentOriginCenterPosition += CurrentSpeed;

            // Updating speed with forces: if gravity then speed will increase with gravity constant
            if (HasGravity)
            {
                CurrentSpeed.Y += GravityY;
            }
            if (HasFriction)
            {
                // Friction scales both axes, so speed drops 2% each frame, applied after gravity.
                CurrentSpeed *= AbsSpeedDecreasePercentage;
            }

            // Updating diameter & lenght
            CurrentDiameter = MinDiameter + MaxSpeed * ((float)LifeRemaining / Math.Max(LifeTime, 1));
            CurrentLenght = LenghtConstant * CurrentDiameter * CurrentSpeed.Length();

            // Updating variables
            LifeRemaining--;
        }
    }
}
