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
    /// Fixed pool of 200 round particles; null slots are free and the active count must match the
    /// non-null ones.
    /// </summary>
    class NonDirectedParticleFramework
    {
        // Reality object: containing variables and methods needed to pass from the real units to the screen units
        public Reality CurrentReality;

        // NonDirectedParticle variables:
        // Non directed particle list size: some methods needs it
        public const int NonDirectedParticleListSize = 200;

        // Non directed particle list: for storing non directed particles
        public NonDirectedParticle[] NonDirectedParticleList;

        // Active non directed particles: just to be faster reseting (50% faster reseting than having just non directed particle list array)
        public int ActiveNonDirectedParticles;
        
        // Destination rectangle: for position, scaling, etc.
        public Rectangle DrawingDestinationRectangle;

        // Object counter: to know which object to do something with
        private int ObjectCounter;

        // Objects counted: because we don't want to check some nulls at end of array
        private int ObjectsCounted;
        
        // Current: it is easier to code this way
        private NonDirectedParticle CurrentNonDirectedParticle;

        public NonDirectedParticleFramework()
        {
            NonDirectedParticleList = new NonDirectedParticle[NonDirectedParticleListSize];
            ActiveNonDirectedParticles = 0;
            DrawingDestinationRectangle = new Rectangle();
        }

        // Reset: for reseting whole list
        public void Reset()
        {
            if (ActiveNonDirectedParticles == 0)
            {
                return;
            }
            for (int i = 0; i < NonDirectedParticleListSize; i++)
            {
                NonDirectedParticleList[i] = null;
            }
            ActiveNonDirectedParticles = 0;
        }
        // AddNonDirectedParticle: for adding a non directed particle to list
        public void AddNonDirectedParticle(Vector2 StartPosition,Vector2 StartSpeed,bool HasGravity,bool HasFriction,bool HasIntensity,bool IsPlasma,int LifeTime)
        {
            // A full pool silently drops the new particle and keeps the slot search inside the
            // array.
            if (ActiveNonDirectedParticles == NonDirectedParticleListSize)
            {
                return;
            }
            bool ParticleNotAdded = true;
            ObjectCounter = 0;
            while (ParticleNotAdded)
            {
                if (NonDirectedParticleList[ObjectCounter] == null)
                {
                    ParticleNotAdded = false;
                    NonDirectedParticleList[ObjectCounter] = new NonDirectedParticle(StartPosition, StartSpeed, HasGravity, HasFriction, HasIntensity, IsPlasma, LifeTime);
                    ActiveNonDirectedParticles++;
                }
                else
                {
                    ObjectCounter++;
                }
            }
        }
        public void AddNonDirectedParticle(Vector2 StartPosition, float Angle, float AbsSpeed, bool HasGravity,bool HasFriction, bool HasIntensity,bool IsPlasma, int LifeTime)
        {
            if (ActiveNonDirectedParticles == NonDirectedParticleListSize)
            {
                return;
            }
            bool ParticleNotAdded = true;
            ObjectCounter = 0;
            while (ParticleNotAdded)
            {
                if (NonDirectedParticleList[ObjectCounter] == null)
                {
                    ParticleNotAdded = false;
                    // Radian angle counted counter-clockwise; Y is negated for screen coordinates.
                    Vector2 StartSpeed = new Vector2((float)(AbsSpeed * Math.Cos(Angle)), -(float)(AbsSpeed * Math.Sin(Angle)));
                    NonDirectedParticleList[ObjectCounter] = new NonDirectedParticle(StartPosition, StartSpeed, HasGravity, HasFriction, HasIntensity, IsPlasma,LifeTime);
                    ActiveNonDirectedParticles++;
                }
                else
                {
                    ObjectCounter++;
                }
            }
        }
        // Kill: for removing a non directed particle from list
        public void Kill(int ObjectIndex)
        {
            // Ignoring empty slots keeps the active count from going below the real count.
            if (NonDirectedParticleList[ObjectIndex] == null)
            {
                return;
            }
            NonDirectedParticleList[ObjectIndex] = null;
            ActiveNonDirectedParticles--;
        }
        // Update: recomputing non directed particle parameters
        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;
            // Stops after the last live particle; killed ones are not counted since Kill already
            // lowered the total.
            while (ObjectsCounted != ActiveNonDirectedParticles)
            {
                CurrentNonDirectedParticle = NonDirectedParticleList[ObjectCounter];
                if (CurrentNonDirectedParticle != null)
                {
                    if (CurrentNonDirectedParticle.Dies())
                    {
                        // Dying particles are removed without a final Update.
                        Kill(ObjectCounter);
                    }
                    else
                    {
                        CurrentNonDirectedParticle.Update();
                        ObjectsCounted++;
                    }
                }
                ObjectCounter++;
            }
        }

        // GetDrawingProperties: setting drawing destination rectangle
        public void GetDrawingProperties(int ObjectIndex)
        {
            CurrentNonDirectedParticle = NonDirectedParticleList[ObjectIndex];
            if (CurrentNonDirectedParticle == null)
            {
                return;
            }

            // Setting destination rectangle
            DrawingDestinationRectangle.X = (int)(CurrentNonDirectedParticle.CurrentCenterPosition.X - CurrentNonDirectedParticle.CurrentDiameter / 2);
            DrawingDestinationRectangle.Y = (int)(CurrentNonDirectedParticle.CurrentCenterPosition.Y - CurrentNonDirectedParticle.CurrentDiameter / 2);
            DrawingDestinationRectangle.Width = (int)CurrentNonDirectedParticle.CurrentDiameter;
            DrawingDestinationRectangle.Height = (int)CurrentNonDirectedParticle.CurrentDiameter;
        }
    }
}
