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
    /// Fixed pool of 100 directed particles; free slots are null, and ActiveDirectedParticles must
    /// always equal the non-null count.
    /// </summary>
    class DirectedParticleFramework
    {
        // Reality object: containing variables and methods needed to pass from the real units to the screen units
        public Reality CurrentReality;

        // DirectedParticle variables:
        // Directed particle list: for storing directed particles
        public DirectedParticle[] DirectedParticleList;

        // Directed particle list size: some methods needs it
        public int DirectedParticleListSize = 100;

        // Active directed particles: just to be faster reseting (50% faster reseting than having just directed particle list array)
        public int ActiveDirectedParticles;
        
        // Sprite 1 dimensions: sprite dimensions for computing destination rectangles
        public Point Sprite1Dimensions;

        // Destination rectangle: for position, scaling, etc.
        public Rectangle DrawingDestinationRectangle;

        // Source rectangle: for selecting part of sprite
        public Rectangle DrawingSourceRectangle;

        // Rotation: radian rotation for drawing
        public float DrawingRotation;

        // Origin: point over which rotation is computed
        public Vector2 DrawingOrigin;

        // Object counter: to know which object to do something with
        private int ObjectCounter;

        // Objects counted: because we don't want to check some nulls at end of array
        private int ObjectsCounted;
        
        // Current: it is easier to code this way
        private DirectedParticle CurrentDirectedParticle;

        public DirectedParticleFramework(Point Sprite1Dimensions)
        {
            DirectedParticleList = new DirectedParticle[DirectedParticleListSize];
            this.Sprite1Dimensions = Sprite1Dimensions;
            DrawingDestinationRectangle = new Rectangle();
            DrawingSourceRectangle = new Rectangle();
            DrawingOrigin = new Vector2();
        }

        // Reset: for reseting whole list
        public void Reset()
        {
            // An empty pool is skipped, since every slot is already null.
            if (ActiveDirectedParticles == 0)
            {
                return;
            }
            for (int i = 0; i < DirectedParticleListSize; i++)
            {
                DirectedParticleList[i] = null;
            }
            ActiveDirectedParticles = 0;
        }
        // Kill: for removing a directed particle from list
        public void Kill(int ObjectIndex)
        {
            // Killing an empty slot is ignored, so the active count is never decremented twice.
            if (DirectedParticleList[ObjectIndex] == null)
            {
                return;
            }
            DirectedParticleList[ObjectIndex] = null;
            ActiveDirectedParticles--;
        }
        // AddDirectedParticle: for adding a directed particle to list
        public void AddDirectedParticle(Vector2 StartPosition,Vector2 StartSpeed,bool HasGravity,bool HasFriction,bool IsPlasma,int LifeTime)
        {
            // A full pool silently drops the new particle; this check also keeps the slot search
            // from running past the array.
            if (ActiveDirectedParticles == DirectedParticleListSize)
            {
                return;
            }
            bool ParticleNotAdded = true;
            ObjectCounter = 0;
            // Takes the first null slot from the start, so freed low slots are reused first.
            while (ParticleNotAdded)
            {
                if (DirectedParticleList[ObjectCounter] == null)
                {
                    ParticleNotAdded = false;
                    DirectedParticleList[ObjectCounter] = new DirectedParticle(StartPosition, StartSpeed, HasGravity, HasFriction,IsPlasma,LifeTime);
                    ActiveDirectedParticles++;
                }
                else
                {
                    ObjectCounter++;
                }
            }
        }
        public void AddDirectedParticle(Vector2 StartPosition,float Angle,float AbsSpeed, bool HasGravity, bool HasFriction,bool IsPlasma,int LifeTime)
        {
            if (ActiveDirectedParticles == DirectedParticleListSize)
            {
                return;
            }
            bool ParticleNotAdded = true;
            ObjectCounter = 0;
            while (ParticleNotAdded)
            {
                if (DirectedParticleList[ObjectCounter] == null)
                {
                    ParticleNotAdded = false;
                    // Angle is in radians counted counter-clockwise; Y is negated because screen Y
                    // grows downward. Angle 0 with speed 3 gives (3, 0), angle PI/2 gives (0, -3).
                    Vector2 StartSpeed = new Vector2((float)(AbsSpeed * Math.Cos(Angle)), -(float)(AbsSpeed * Math.Sin(Angle)));
                    DirectedParticleList[ObjectCounter] = new DirectedParticle(StartPosition, StartSpeed, HasGravity, HasFriction,IsPlasma,LifeTime);
                    ActiveDirectedParticles++;
                }
                else
                {
                    ObjectCounter++;
                }
            }
        }
        // Update: recomputing directed particle parameters
        public void Update()
        {
            ObjectCounter = 0;
            ObjectsCounted = 0;
            // Stops once every live particle has been seen, so trailing null slots are never
            // scanned. Killed ones are not counted, because Kill already lowered
            // ActiveDirectedParticles.
            while (ObjectsCounted != ActiveDirectedParticles)
            {
                CurrentDirectedParticle = DirectedParticleList[ObjectCounter];
                if (CurrentDirectedParticle != null)
                {
                    if (CurrentDirectedParticle.Dies())
                    {
                        // A dying particle is removed without a final Update.
                        Kill(ObjectCounter);
                    }
                    else
                    {
                        CurrentDirectedParticle.Update();
                        ObjectsCounted++;
                    }
                }
                ObjectCounter++;
            }
        }

        // GetDrawingProperties: setting drawing destination rectangle and angle
        public void GetDrawingProperties(int ObjectIndex)
        {
            // An empty slot leaves the drawing fields holding the previous particle's values.
            CurrentDirectedParticle = DirectedParticleList[ObjectIndex];
            if (CurrentDirectedParticle == null)
            {
                return;
            }

            // Setting drawing source rectangle
            DrawingSourceRectangle.X = 0;
            DrawingSourceRectangle.Y = 0;
            DrawingSourceRectangle.Width = Sprite1Dimensions.X;
            DrawingSourceRectangle.Height = Sprite1Dimensions.Y;
            
            // Setting origin
            DrawingOrigin.X = CurrentDirectedParticle.CurrentDiameter / 2;
            // Rotation pivots at the horizontal middle and a tenth of the way down the streak.
            DrawingOrigin.Y = CurrentDirectedParticle.CurrentLenght / 10;

            // Setting destination rectangle
            DrawingDestinationRectangle.X = (int)CurrentDirectedParticle.CurrentOriginCenterPosition.X;
            DrawingDestinationRectangle.Y = (int)CurrentDirectedParticle.CurrentOriginCenterPosition.Y;
            DrawingDestinationRectangle.Width = (int)CurrentDirectedParticle.CurrentDiameter;
            DrawingDestinationRectangle.Height = (int)CurrentDirectedParticle.CurrentLenght;

            // Setting drawing angle
            DrawingRotation = (float)(Math.PI / 2) - CurrentReality.GetRealAngle(CurrentDirectedParticle.CurrentSpeed.X, -CurrentDirectedParticle.CurrentSpeed.Y);
            // Folds the result into the 0 to 2*PI range with one correction, which suffices while
            // GetRealAngle's result stays within one turn of that range.
            if (DrawingRotation < 0)
            {
                DrawingRotation += (float)(2*Math.PI);
            }
            else if (DrawingRotation > 2 * (float)Math.PI)
            {
                DrawingRotation -= (float)(2 * Math.PI);
            }
        }
    }
}
