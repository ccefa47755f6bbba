/*
 * Holds a projectile that moves in a straight line: the constructor turns RealAngle and AbsSpeed
 * into a per-tick Speed vector, negating the sine so that angles count counter-clockwise on a
 * screen whose Y grows downward, and each Update adds that vector to the centre. Changing
 * RealAngle or AbsSpeed afterwards does not alter Speed.
 */
using System;
using Microsoft.Xna.Framework;

namespace HumanInvasion_Particles
{
    class Bullet
    {
        public Vector2 CurrentCenterPosition;       
        public Vector2 Speed;
        public float AbsSpeed;
        public float RealAngle;
        public float RealSizeY;
        public byte SpriteType;
        public int Damage;


        public Bullet(Vector2 StartCenterPosition, float RealAngle, float AbsSpeed, float RealSizeY, int Damage, byte SpriteType)
        {
            CurrentCenterPosition = StartCenterPosition;
            this.RealAngle = RealAngle;
            this.AbsSpeed = AbsSpeed;
            this.RealSizeY = RealSizeY;
            this.Damage = Damage;
            this.SpriteType = SpriteType;
            this.Speed = new Vector2((float)(AbsSpeed * Math.Cos(RealAngle)),
                                     (-1) * (float)(AbsSpeed * Math.Sin(RealAngle)));
        }

        public void Update()
        {
            CurrentCenterPosition = CurrentCenterPosition + Speed;
        }   
    }
}
