/*
 * Models one particle that drifts by its own velocity, with optional downward gravity, speed
 * damping and size shrinking over a fixed life. Each Update moves the particle, adjusts its speed
 * and size, then counts down its life, and Dies reports true once that countdown has gone below
 * zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace HumanInvasion_Particles
{
    class NonDirectedParticle
    {
        public const float MinSpeed = 2F;
        public const float MaxSpeed = 15F;
        public const float GravityY = 0.1F;
        public const float AbsSpeedDecreasePercentage = 0.95F;

        public const float MinDiameter = 5F;
        public const float MaxDiameter = 30F;

        public float CurrentDiameter;

        public Vector2 CurrentCenterPosition;
        public Vector2 CurrentSpeed;

        public int LifeTime;
        public int LifeRemaining;

        public bool HasGravity;
        public bool HasFriction;
        public bool HasIntensity;
        public bool IsPlasmaParticle;
            
        public NonDirectedParticle(Vector2 StartPosition, Vector2 StartSpeed, 
            bool HasGravity, bool HasFriction, bool HasIntensity, bool IsPlasma, int LifeTime)
        {
            CurrentCenterPosition = StartPosition;
            CurrentSpeed = StartSpeed; 
            this.HasGravity = HasGravity;
            this.HasFriction = HasFriction;
            this.HasIntensity = HasIntensity;
            this.IsPlasmaParticle = IsPlasma; 
            this.LifeTime = LifeTime;
            LifeRemaining = LifeTime;
            // Starts at full size; without HasIntensity it stays at 30.
            CurrentDiameter = NonDirectedParticle.MaxDiameter;
        }

        public bool Dies()
        {
            // With LifeTime N the countdown passes N, N-1 and so on down to 0, so Dies turns true
            // after N + 1 updates.
            return (LifeRemaining < 0);   
        }

        public void Update()
        {
            // The position uses the speed from before this update's gravity and friction, which
            // take effect on the next update.
            CurrentCenterPosition += CurrentSpeed;

            if (HasGravity)
            {
                // Screen Y grows downward, so this pulls the particle down by 0.1 per update.
                CurrentSpeed.Y += NonDirectedParticle.GravityY; 
            }
            if (HasFriction)
            {
                // Scales both axes by 0.95, so after 10 updates the speed is about 60% of its
                // starting value.
                CurrentSpeed *= NonDirectedParticle.AbsSpeedDecreasePercentage;
            }
            if (HasIntensity)
            {
                // Size shrinks linearly from 30 down to 5; halfway through life it is 17.5. A
                // LifeTime of 0 is taken as 1, so its one update gives the smallest size.
                CurrentDiameter = NonDirectedParticle.MinDiameter + (NonDirectedParticle.MaxDiameter - NonDirectedParticle.MinDiameter) * ((float)LifeRemaining / MathHelper.Max(LifeTime, 1)); 
            }

            LifeRemaining -= 1;
        }
    }
}
