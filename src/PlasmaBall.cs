/*
 * Moves a plasma ball in a straight line at constant velocity and, at random, leaves a fluid trail
 * behind it through the shared Reality.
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
    class PlasmaBall
    {
        /// <summary>
        /// Shared by all balls, so it must be set before any Update runs.
        /// </summary>
        public static Reality CurrentReality; 

        public Vector2 CurrentCenterPosition;
        public Vector2 CurrentSpeed;
        public float CurrentDiameter;

        public PlasmaBall(Vector2 CurrentCenterPosition, float CurrentDiameter, float RealAngle, float AbsSpeed)
        {
            this.CurrentCenterPosition = CurrentCenterPosition;
            this.CurrentDiameter = CurrentDiameter;

            // Y is negated so that angles turn counterclockwise on screen.
            this.CurrentSpeed = new Vector2((float)(AbsSpeed * Math.Cos(RealAngle)), -(float)(AbsSpeed * Math.Sin(RealAngle)));
        }

        public void Update()
        {
            // Next(1000) below 300 gives a 30% chance per update; the trail starts at the position
            // from before this update's move.
            if (CurrentReality.RandomObject.Next(1000) < 300)
            {
                CurrentReality.StartPlasmaBallFluid(CurrentCenterPosition, CurrentDiameter);
            }

            CurrentCenterPosition += CurrentSpeed;
        }
    }
}
