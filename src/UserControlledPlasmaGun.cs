/*
 * Runs the player's gun truck. Keyboard keys or the right thumbstick turn the barrel angle between
 * 0 and π, and holding Up or the right trigger charges a plasma ball that Shoot fires on release.
 * Update grows the charge, counts down controller vibration and rescales the health and energy
 * fills. UpdateDrawingProperties turns the current state into rectangles, an origin and a rotation
 * for drawing. UpdateStructure recomputes the muzzle point Edge from the center and angle before
 * Edge is used. The constructor does not set CurrentReality, which the input methods, Vibrate and
 * Shoot all read, so it must be assigned before any of them run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HumanInvasion_Particles
{
    /**************************************************************************/
    class UserControlledPlasmaGun
    {
        /***********************************************************************
                        CONSTANTS
        ***********************************************************************/
        /* Angles */
        public const float MaxAngleSpeed = (float)Math.PI / 160.0f;
        public const float MinAngle = 0;
        public const float MaxAngle = (float)Math.PI;

        /* Diameters */
        public const float MinPlasmaBallDiameterPercentageY = 1.0f / 100.0f * 3.0f;
        public const float MaxPlasmaBallDiameterPercentageY = 1.0f / 10.0f * 6.0f;
        public const float SizePercentageY = 1.0f / 10.0f * 4.5f;

        /* Health */
        public const int MaxHealth = 3500;
        public const int MinHealth = 0;

        /* Plasma energy */
        public const int MaxPlasmaEnergy = 1500;
        public const int MinPlasmaEnergy = 0;

        /***********************************************************************
                        DECLARATIONS
        ***********************************************************************/
        public Reality CurrentReality;

        /* Screen data */
        private Point ScreenDimensions;
        private Rectangle ScreenSafeZone;

        /* Control data (GAME MODE) */
        private KeyboardState CurrentKeyboardState;
        private GamePadState CurrentGamePadState;
        /// <summary>
        /// Vibration lasts for VibrationTime Update calls, counted by VibrationCounter, after which
        /// Update stops the motors.
        /// </summary>
        private bool IsVibrating;
        private int VibrationCounter;
        private int VibrationTime;
        /* Thumbs input */
        private Vector2 ThumbVector;
        private float ThumbScalar;
        private float ThumbRealAngle;

        /* Structure */
        public float CurrentRealAngle;

        /* Plasma balls */
        public float CurrentPlasmaBallDiameter;
        public float DeltaPlasmaBallDiameter;
        public float MinPlasmaBallDiameter;
        public float MaxPlasmaBallDiameter;

        /* Edge */
        public Vector2 Edge;
        /* Center position (current) */
        public Vector2 CenterPosition;
        /* Gun truck size */
        public float SizeY;
        public float Diameter;

        /* Drawing source & destination */
        private Point SpriteDimensions;
        public Rectangle DrawingSourceRectangle;
        public Rectangle DrawingDestinationRectangle;
        public Color DrawingColor;
        public float DrawingRotation;
        public Vector2 DrawingOrigin;
        public Rectangle PlasmaBallDrawingDestinationRectangle;
        public Color PlasmaBallDrawingColor;
        public Rectangle PlasmaEnergyBarRectangle;
        public Rectangle PlasmaEnergyRectangle;
        public Rectangle HealthBarRectangle;
        public Rectangle HealthRectangle;

        /* Drawing helpers */
        public float SpriteRatio;

        /* Charging */
        public bool IsCharging;

        /* Health */
        public int Health;
        public int PlasmaEnergy;

        /* Alive? */
        public bool IsAlive;

        /***********************************************************************
        Constructor
        ***********************************************************************/
        public UserControlledPlasmaGun(Point ScreenDimensions,
                        Rectangle ScreenSafeZone,
                        Point SpriteDimensions)
        {
            /* Screen data */
            this.ScreenDimensions = ScreenDimensions;
            this.ScreenSafeZone = ScreenSafeZone;

            /* Graphics */
            this.SpriteDimensions = SpriteDimensions;

            /* Thumb vector */
            ThumbVector = new Vector2();

            /* Structure */
            CurrentRealAngle = MathHelper.PiOver2;

            /* Center position */
            this.CenterPosition = new Vector2(
                ScreenSafeZone.X + ScreenSafeZone.Width / 2.0f,
                ScreenSafeZone.Y + ScreenSafeZone.Height);

            /* Edge (update sets the actual value based on center position) */
            Edge = new Vector2();

            /* Size */
            SizeY = ScreenSafeZone.Height * SizePercentageY;

            /* Ratio */
            SpriteRatio = (float)SpriteDimensions.X / SpriteDimensions.Y;

            /* Diameter for collision checks */
            Diameter = SpriteRatio * SizeY;

            /* Charging */
            IsCharging = false;

            /* Plasma ball */
            MinPlasmaBallDiameter =
                MinPlasmaBallDiameterPercentageY * ScreenSafeZone.Height;
            MaxPlasmaBallDiameter =
                MaxPlasmaBallDiameterPercentageY * ScreenSafeZone.Height;
            DeltaPlasmaBallDiameter = (MaxPlasmaBallDiameter - MinPlasmaBallDiameter) /
                                      500;

            /* Health */
            Health = MaxHealth;
            PlasmaEnergy = MaxPlasmaEnergy;
            // Each bar is a 150 by 30 frame holding a 98 by 13 fill inset 44 pixels right and 8
            // down; the health bar sits 40 pixels below the energy bar.
            PlasmaEnergyBarRectangle = new Rectangle(
                ScreenSafeZone.X,
                ScreenSafeZone.Y,
                150,
                30);
            PlasmaEnergyRectangle = new Rectangle(
                PlasmaEnergyBarRectangle.X + 44,
                PlasmaEnergyBarRectangle.Y + 8,
                98,
                13);
            HealthBarRectangle = new Rectangle(
                ScreenSafeZone.X,
                ScreenSafeZone.Y + 40,
                150,
                30);
            HealthRectangle = new Rectangle(
                HealthBarRectangle.X + 44,
                HealthBarRectangle.Y + 8,
                98,
                13);

            /* Vibration */
            IsVibrating = false;

            /* Alive */
            IsAlive = true;

            /* Drawing source & destination */
            DrawingSourceRectangle = new Rectangle();
            DrawingDestinationRectangle = new Rectangle();
            DrawingColor = new Color(255, 255, 255);
            DrawingOrigin = new Vector2();
            PlasmaBallDrawingDestinationRectangle = new Rectangle();
            PlasmaBallDrawingColor = new Color(255, 255, 255);
        }

        /***********************************************************************
        Vibrate
        ***********************************************************************/
        public void Vibrate(
            int VibrationTime, float Intensity)
        {
            /* No controller? */
            if (!CurrentReality.GameController.HasGamePad ||
                VibrationTime < 1)
            {
                return;
            }

            // Starting again resets the counter, so a new call restarts the timing instead of
            // adding to the time left.
            VibrationCounter = 0;
            this.VibrationTime = VibrationTime;
            IsVibrating = true;
            // Both motors get the same strength, and SetVibration takes motor speeds from 0 to 1.
            GamePad.SetVibration(CurrentReality.GameController.GamePadIndex,
                               Intensity,
                               Intensity);
        }

        /***********************************************************************
         Shoot
        ***********************************************************************/
        public void Shoot()
        {
            /* Vibrate for power-relative time */
            Vibrate(30, CurrentPlasmaBallDiameter / MaxPlasmaBallDiameter);

            /* Update edge */
            UpdateStructure();

            /* Update flash */
            CurrentReality.StartPlasmaShootFlash(
                    Edge, CurrentRealAngle);

            CurrentReality.PlasmaBalls.AddPlasmaBall(
                Edge,
                CurrentPlasmaBallDiameter,
                CurrentRealAngle,
                6 //initial speed
                );

            /* Explosion at center */
            CurrentReality.StartPlasmaExplosion(Edge, CurrentPlasmaBallDiameter,
                                            false);

            /* Play SFX */
            CurrentReality.soundBank.PlayCue("PlasmaShoot");

            // Energy drops by the whole-number part of the diameter, so 18.7 costs 18, and it
            // stops at 0. At 0 no new charge can start, but a charge already being held still
            // fires.
            PlasmaEnergy -= (int)CurrentPlasmaBallDiameter;
            if (PlasmaEnergy < 0)
            {
                PlasmaEnergy = 0;
            }
        }

        /***********************************************************************
        Manage input (keyboard)
        ***********************************************************************/
        public void ManageInputKeyboard()
        {
            // Reads the key state from the shared controller, so it reflects whatever that object
            // last read.
            CurrentKeyboardState = CurrentReality.GameController.CurrentKeyboardState;

            /* Angle */
            if (CurrentKeyboardState.IsKeyDown(Keys.Left))
            {
                if (CurrentRealAngle < MaxAngle)
                {
                    CurrentRealAngle = CurrentRealAngle + MaxAngleSpeed;
                }
            }

            if (CurrentKeyboardState.IsKeyDown(Keys.Right))
            {
                if (CurrentRealAngle > MinAngle)
                {
                    CurrentRealAngle = CurrentRealAngle - MaxAngleSpeed;
                }
            }

            // Charging works as a two-state toggle. Pressing Up with energy left starts a charge
            // at the smallest diameter, and the shot fires on the first call that finds Up
            // released.
            if (IsCharging)
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.Up))
                {
                    /* Nothing */
                }

                else
                {
                    IsCharging = false;
                    Shoot();
                }
            }
            else
            {
                if (CurrentKeyboardState.IsKeyDown(Keys.Up))
                {
                    if (PlasmaEnergy > 0)
                    {
                        CurrentPlasmaBallDiameter = MinPlasmaBallDiameter;
                        IsCharging = true;
                    }
                }
                else
                {
                    /* Nothing, we are ready to shoot */
                }
            }
        }

        /***********************************************************************
        Manage input (GamePad)
        ***********************************************************************/
        public void ManageInputGamePad()
        {
            if (CurrentReality.GameController.HasGamePad)
            {
                CurrentGamePadState = CurrentReality.GameController.CurrentGamePadState;

                /* Angle */
                ThumbVector.X = CurrentGamePadState.ThumbSticks.Right.X;
                ThumbVector.Y = CurrentGamePadState.ThumbSticks.Right.Y;
                // The stick angle comes from Reality.GetRealAngle, and the branches below treat it
                // as running from 0 to 2π with π/2 straight up. A centred stick, with length 0,
                // leaves the barrel angle unchanged.
                ThumbRealAngle = CurrentReality.GetRealAngle(ThumbVector);
                ThumbScalar = ThumbVector.Length();

                if (ThumbScalar != 0)
                {
                    /* PI~2PI */
                    if (ThumbRealAngle > Math.PI)
                    {
                        /* PI~3PI/2 */
                        if (ThumbRealAngle < 3 * Math.PI / 2)
                        {
                            if (CurrentRealAngle < MaxAngle)
                            {
                                CurrentRealAngle = CurrentRealAngle + MaxAngleSpeed;
                            }
                            else
                            {
                                CurrentRealAngle = MaxAngle;
                            }
                        }
                        /* 3PI/2~2PI */
                        else
                        {
                            if (CurrentRealAngle > MinAngle)
                            {
                                CurrentRealAngle = CurrentRealAngle - MaxAngleSpeed;
                            }
                            else
                            {
                                CurrentRealAngle = MinAngle;
                            }
                        }
                    }
                    /* 0~PI */
                    else
                    {
                        // In the upper half the barrel turns toward the stick angle by a step
                        // scaled by deflection. With the gun at π/2 and the stick fully out at
                        // π/4, Delta is -π/4 and the angle drops by π/160; at half deflection it
                        // drops by π/320. Within one step the barrel moves Delta times the
                        // deflection, so it lands exactly on the stick angle only at full
                        // deflection.
                        float Delta = ThumbRealAngle - CurrentRealAngle;

                        if (Delta == 0)
                        {
                        }
                        else if (Math.Abs(Delta) <= MaxAngleSpeed)
                        {
                            CurrentRealAngle = CurrentRealAngle + Delta * ThumbScalar;
                        }
                        else
                        {
                            if (Delta > 0)
                            {
                                CurrentRealAngle = CurrentRealAngle + MaxAngleSpeed * ThumbScalar;
                            }
                            else
                            {
                                CurrentRealAngle = CurrentRealAngle - MaxAngleSpeed * ThumbScalar;
                            }
                        }
                    }
                }

                /* Plasma ball: right trigger */
                if (IsCharging)
                {
                    if (CurrentGamePadState.IsButtonDown(Buttons.RightTrigger))
                    {
                        /* Nothing */
                    }

                    else
                    {
                        IsCharging = false;
                        Shoot();
                    }
                }
                else
                {
                    if (CurrentGamePadState.IsButtonDown(Buttons.RightTrigger))
                    {
                        if (PlasmaEnergy > 0)
                        {
                            CurrentPlasmaBallDiameter = MinPlasmaBallDiameter;
                            IsCharging = true;
                        }
                    }
                    else
                    {
                        /* Nothing, we are ready to shoot */
                    }
                }
            }
            else
            {
                /* Pause */
                CurrentReality.GameController.GameMode = false;
                CurrentReality.GameController.MenuMode = true;
                CurrentReality.GameController.ArrowActive = true;
                CurrentReality.GameController.CurrentArrowSelection = 0;
                CurrentReality.GameController.CurrentMenu =
                    GameControl.Menus.PAUSE;
                CurrentReality.GameController.UpdateArrowRectangle();
            }
        }

        /***********************************************************************
        Update structure
        ***********************************************************************/
        public void UpdateStructure()
        {
            // The muzzle point lies half the truck height from the center along the barrel, with Y
            // subtracted because screen Y grows downward. At angle π/2 with SizeY 270 it sits 135
            // pixels straight above the center.
            Edge.X = (float)(CenterPosition.X + (SizeY / 2) * Math.Cos(CurrentRealAngle));
            Edge.Y = (float)(CenterPosition.Y - (SizeY / 2) * Math.Sin(CurrentRealAngle));
        }

        /***********************************************************************
        Update
        ***********************************************************************/
        public void Update()
        {
            /* Charge plasma ball */
            if (IsCharging)
            {
                // Adds one step while the diameter is below the maximum, so the last step can take
                // it up to one step past MaxPlasmaBallDiameter.
                if (CurrentPlasmaBallDiameter < MaxPlasmaBallDiameter)
                {
                    CurrentPlasmaBallDiameter = CurrentPlasmaBallDiameter +
                                                DeltaPlasmaBallDiameter;
                }
            }

            /* Vibrating */
            if (IsVibrating)
            {
                // The counter rises from 0, and the motors stop on the call that finds it equal to
                // VibrationTime, so after Vibrate(30, …) they stop on the 31st Update call.
                if (VibrationCounter == VibrationTime)
                {
                    GamePad.SetVibration(CurrentReality.GameController.GamePadIndex,
                                           0,0);
                    IsVibrating = false;
                }
                else
                {
                    VibrationCounter++;
                }
            }

            /* Update health/energy values */
            HealthRectangle.Width = (int)(0.028f * Health);
            PlasmaEnergyRectangle.Width = (int)(0.06533334f * PlasmaEnergy);
        }

        /***********************************************************************
       Update draw properties
       ***********************************************************************/
        public void UpdateDrawingProperties()
        {
            /* Truck edge in case we moved the weapon */
            UpdateStructure();

            /* Vehicle sprite properties */
            /* Ratio */
            SpriteRatio = (float)SpriteDimensions.X / SpriteDimensions.Y;

            /* Origin in the middle of the sprite */
            DrawingOrigin.X = SpriteDimensions.X / 2.0f;
            DrawingOrigin.Y = SpriteDimensions.Y / 2.0f;

            /* Source rectangle */
            DrawingSourceRectangle.X = 0;
            DrawingSourceRectangle.Y = 0;
            DrawingSourceRectangle.Width = SpriteDimensions.X;
            DrawingSourceRectangle.Height = SpriteDimensions.Y;

            /* Destination rectangle */
            DrawingDestinationRectangle.X = (int)CenterPosition.X;
            DrawingDestinationRectangle.Y = (int)CenterPosition.Y;
            // The height is SizePercentageY of the safe-zone height, which equals SizeY truncated
            // to whole pixels, and the width follows from the ratio.
            DrawingDestinationRectangle.Height =
                (int)(SizePercentageY * ScreenSafeZone.Height);
            DrawingDestinationRectangle.Width =
                (int)(DrawingDestinationRectangle.Height * SpriteRatio);

            /* Drawing rotation */
            DrawingRotation =
                (float)(Math.PI / 2 - CurrentRealAngle);
            if (DrawingRotation < 0)
            {
                DrawingRotation = DrawingRotation + MathHelper.TwoPi;
            }
            else if (DrawingRotation > MathHelper.TwoPi)
            {
                DrawingRotation = DrawingRotation - MathHelper.TwoPi;
            }

            /* Plasma ball */
            if (IsCharging)
            {
                PlasmaBallDrawingDestinationRectangle.X =
                    (int)(Edge.X - CurrentPlasmaBallDiameter / 2);
                PlasmaBallDrawingDestinationRectangle.Y =
                    (int)(Edge.Y - CurrentPlasmaBallDiameter / 2);
                PlasmaBallDrawingDestinationRectangle.Width =
                    (int)CurrentPlasmaBallDiameter;
                PlasmaBallDrawingDestinationRectangle.Height =
                    (int)CurrentPlasmaBallDiameter;
            }
        }
    }
    /**************************************************************************/
}
