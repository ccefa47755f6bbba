/*
 * Holds the game's tuning constants, screen geometry, a shared Random and references to the user's
 * plasma gun and the object frameworks, and turns game events into effects and collision outcomes.
 * The Start methods convert one event into a burst of flashes, fires, smokes, particles or shock
 * waves, sized as fractions of the screen height or of an explosion diameter. The Manage methods
 * walk the frameworks' slot lists, remove objects that leave the screen or collide, apply damage
 * and bonuses, and call the Start methods and sound cues. All Manage methods share one set of
 * counters and scratch references, so they must run one at a time.
 */
namespace HumanInvasion_Particles {
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;

    /// <summary>
    /// Percentage constants tagged Y are fractions of the screen height, and those tagged D are
    /// fractions of an explosion or ball diameter passed to the Start methods. Speeds and diameter
    /// changes are in pixels per logical cycle.
    /// </summary>
    class Reality {
        //basic mathematical constants
        public const float PI = MathHelper.Pi;

        //in pixels
        public const int HumanShipBorderTolerance = 200;

        //rockets (good balance is rockets deal 2/3 less tha bullet 3s sucesives hits)
        public const float RocketSizeYPercentage = 0.07f; //same as human ship

        /// <summary>
        /// One rocket hit removes 300 health, as much as 20 type 1 bullets (15 each) or 10 type 3
        /// bullets (30 each).
        /// </summary>
        public const int RocketDamage = 300;

        //bullets (good balance is 3 bullets do 4/5 less damage than a plasmaball)
        public const float BulletType1Speed = 15; //pixels/logical cycle

        public const int BulletType1Damage = 15;

        /// <summary>
        /// Bullet size is a fraction of the screen height: on a 720-pixel-high screen, 0.06 gives a
        /// size of 43.2 pixels.
        /// </summary>
        public const float BulletType1SizePercentageY = 0.06f;

        /// <summary>
        /// Each bullet type is 5 pixels per cycle faster than the one before and does more damage,
        /// while all three share the same size fraction.
        /// </summary>
        public const float BulletType2Speed = 20; //pixels/logical cycle

        public const int BulletType2Damage = 20;

        public const float BulletType2SizePercentageY = 0.06f;

        /// <summary>
        /// At 25 pixels per cycle, a type 3 bullet crosses a 720-pixel-high screen in under 29
        /// cycles.
        /// </summary>
        public const float BulletType3Speed = 25; //pixels/logical cycle

        public const int BulletType3Damage = 30;

        public const float BulletType3SizePercentageY = 0.06f;

        //flashes
        public const float BulletShootFlashPercentageY = 0.07f;

        /// <summary>
        /// The plasma shoot flash is over four times the size of the bullet flash (0.3 against
        /// 0.07). Both are scaled by ScreenSafeZone.Height, not by ScreenDimensions.Y.
        /// </summary>
        public const float PlasmaShootFlashPercentageY = 0.3f;

        public const float BulletImpactFlashPercentageY = 0.07f;

        //smoke
        public const float PropulsionSmokePercentageY = 0.025f;

        public const float PlasmaSmokePercentageY = 0.06f;

        /// <summary>
        /// Plasma explosions start each smoke at 0.4 of the explosion diameter. Fuel explosions use
        /// a fixed 0.3 written in StartFuelExplosion instead.
        /// </summary>
        public const float ExplosionSmokePercentageD = 0.4f;

        /// <summary>
        /// Fuel smoke speed is this value times D times a random factor from 0.6 up to about 0.93.
        /// A 100-pixel explosion therefore gives 3 to about 4.7 pixels per cycle.
        /// </summary>
        public const float ExplosionSmokeSpeedPercentageD = 0.05f;

        /// <summary>
        /// Plasma smoke speed is uniform from 0 up to 0.07 of D, which is below 9.8 pixels per
        /// cycle for D = 140.
        /// </summary>
        public const float ExplosionPlasmaSmokeSpeedPercentageD = 0.07f;

        //fire
        public const float PropulsionFirePercentageY = 0.04f;

        /// <summary>
        /// Both kinds of explosion start their fires at 0.6 of D, which is 84 pixels for the
        /// 140-pixel alien ship explosion.
        /// </summary>
        public const float ExplosionFuelFirePercentageD = 0.6f;

        public const float ExplosionPlasmaFirePercentageD = 0.6f;

        /// <summary>
        /// Plasma ball fire is 0.3 of the ball's current diameter, placed with random jitter by
        /// StartPlasmaBallFluid.
        /// </summary>
        public const float PlasmaBallFirePercentageD = 0.3f;

        /// <summary>
        /// Fuel fire speed is uniform in [0, 0.04 D). Plasma fire speed, from the next constant,
        /// lies in [0.07 D, 0.14 D), so a plasma explosion fire never gets a zero speed.
        /// </summary>
        public const float ExplosionFireSpeedPercentageD = 0.04f;

        public const float ExplosionPlasmaFireSpeedPercentageD = 0.14f;

        //particle growth coefficients (bigger values = faster decay)
        public const float PassiveSmokeDiameterIncrease = 0.7f; //pixels/logical cycle

        /// <summary>
        /// Explosion smoke grows almost three times as fast as passive smoke (2 against 0.7 pixels
        /// per cycle).
        /// </summary>
        public const float ExplosiveSmokeDiameterIncrease = 2f; //pixels/logical cycle

        public const float PassiveFireDiameterDecrease = 2f; //pixels/logical cycle

        /// <summary>
        /// Plasma fire shrinks by 0.6 pixels per cycle, less than a third of the passive and
        /// explosive rates. It therefore needs more than three times as many cycles to lose the
        /// same diameter.
        /// </summary>
        public const float PlasmaFireDiameterDecrease = 0.6f; //pixels/logical cycle

        public const float ExplosiveFireDiameterDecrease = 2f; //pixels/logical cycle

        //ships
        public const float HumanShipSizeYPercentageY = 0.1f;

        public const float MinHumanShipSpeed = 2f; //pixels/logical cycle

        public const float MaxHumanShipSpeed = 3f; //pixels/logical cycle

        public const float AlienShipSizeYPercentageY = 0.07f;

        //alienships improvements
        public const int AlienShipPlasmaEnergyIncrease = 450;

        /// <summary>
        /// These are the bonuses given in ManageAlienShipsVSPlasmaGunCollisions: type 1 alien ships
        /// add plasma energy and type 2 add health, each capped at the gun's maximum.
        /// </summary>
        public const int AlienShipHealthIncrease = 400;

        //plasma balls
        public const float PlasmaBallImpactDiameterDecrease = 30f; //pixels (when colliding with ships)

        //data for all clases instantiated in Gamecontroller
        public Point ScreenDimensions;

        /// <summary>
        /// The bottom of the safe zone (Y + Height) is where rockets detonate in
        /// ManageProjectilesVSWallCollisions, and its Height scales the shoot and impact flashes.
        /// The other wall tests use ScreenDimensions.
        /// </summary>
        public Rectangle ScreenSafeZone;

        //classes
        public Random RandomObject;

        /// <summary>
        /// The constructor does not set this. Every explosion path in the collision methods calls
        /// PlayCue on it, so it must be assigned before collisions are managed.
        /// </summary>
        public SoundBank soundBank;

        //classes
        public UserControlledPlasmaGun UserPlasmaGun;

        /// <summary>
        /// The constructor leaves these framework references unset. They must be assigned before
        /// the Start and Manage methods that dereference them are called.
        /// </summary>
        public ActionManager WaveManager;

        public GameControl GameController;

        public PlasmaBallFramework PlasmaBalls;

        public BulletFramework Bullets;

        public FlashFramework Flashes;

        public ShockWaveFramework ShockWaves;

        public FireFramework Fires;

        public SmokeFramework Smokes;

        public HumanShipFramework HumanShips;

        public AlienShipFramework AlienShips;

        public RocketFramework Rockets;

        public NonDirectedParticleFramework NonDirectedParticles;

        public DirectedParticleFramework DirectedParticles;

        //variables used to aid repetitive collision processing
        int ObjectCounter;
        /// <summary>
        /// ObjectCounter is the slot index and ObjectsCounted the number of live objects seen so
        /// far; the Nested pair does the same for an inner list. These fields are shared by every
        /// Manage method, and each method resets them before its own loop.
        /// </summary>
        int ObjectsCounted;
        int NestedObjectCounter;
        int NestedObjectsCounted;

        //temporary particles
        PlasmaBall CurrentPlasmaBall;

        /// <summary>
        /// These are scratch references to the object under examination and carry no meaning
        /// between calls.
        /// </summary>
        HumanShip CurrentHumanShip;

        AlienShip CurrentAlienShip;

        /// <summary>
        /// Fires and smokes are addressed by an index into FireList and SmokeList rather than
        /// through a reference, and their entries are tested with IsActive instead of for null.
        /// </summary>
        int CurrentFireIndex;

        int CurrentSmokeIndex;

        NonDirectedParticle CurrentNonDirectedParticle;

        DirectedParticle CurrentDirectedParticle;

        Bullet CurrentBullet;

        Rocket CurrentRocket;

        /// <summary>
        /// StartPlasmaBallFluid is the only method that uses this scratch vector, to build a
        /// jittered fire position.
        /// </summary>
        Vector2 TempVector;

        //methods
        public Reality(Point ScreenDimensions, Rectangle ScreenSafeZone) {
            // Every size and wall test depends on these two stored values. Apart from the Random
            // and the scratch vector, nothing else about the world is set here.
            this.ScreenDimensions = ScreenDimensions;
            this.ScreenSafeZone = ScreenSafeZone;

            // This one Random drives every jitter, speed, angle, variant and sound choice in the
            // class.
            RandomObject = new Random();

            TempVector = new Vector2();
        }

        /// <summary>
        /// Returns the direction of the vector (AdjacentSide, OppositeSide) as an angle in radians
        /// from 0 up to 2π, measured from the positive adjacent axis toward the positive opposite
        /// axis. Axis-aligned inputs are caught first, so the ratio below never has a zero divisor;
        /// (0, 0) falls into the first branch and returns 270 degrees. Other inputs take the atan
        /// of the absolute ratio and place it by quadrant: (−1, 1) gives π − π/4 = 3π/4, and (1,
        /// −1) gives 2π − π/4 = 7π/4.
        /// </summary>
        public float GetRealAngle(float AdjacentSide, float OppositeSide) {
            //this method works fine
            float RealAngle = 0;

            //avoid overflow errors (MathHelper)
            //check for superior discontinuities
            if (AdjacentSide == 0) {
                if (OppositeSide > 0) {
                    RealAngle = MathHelper.ToRadians(90);
                }
                else {
                    //must not be zero or program!
                    RealAngle = MathHelper.ToRadians(270);
                }
            }
            else if (OppositeSide == 0) {
                if (AdjacentSide > 0) {
                    RealAngle = 0;
                }
                else {
                    RealAngle = MathHelper.ToRadians(180);
                }
            }
            //just quadrants from now on
            else if ((AdjacentSide > 0) && (OppositeSide > 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                // Adding zero leaves the first-quadrant angle exactly as Atan returns it, inside
                // (0, π/2).
                RealAngle += 0;
            }
            else if ((AdjacentSide > 0) && (OppositeSide < 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                RealAngle = MathHelper.TwoPi - RealAngle;
            }
            else if ((AdjacentSide < 0) && (OppositeSide > 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                RealAngle = PI - RealAngle;
            }
            else if ((AdjacentSide < 0) && (OppositeSide < 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(OppositeSide / AdjacentSide));
                RealAngle = PI + RealAngle;
            }

            return RealAngle;
        }

        /// <summary>
        /// This is the same computation as the two-float overload, with Slope.X as the adjacent
        /// side and Slope.Y as the opposite side. Here too (0, 0) yields 270 degrees, that is 3π/2.
        /// </summary>
        public float GetRealAngle(Vector2 Slope) {
            float RealAngle = 0;

            //avoid overflow errors (MathHelper)
            //check for superior discontinuities
            if (Slope.X == 0) {
                if (Slope.Y > 0) {
                    RealAngle = MathHelper.ToRadians(90);
                }
                else {
                    //must not be zero or program!
                    RealAngle = MathHelper.ToRadians(270);
                }
            }
            else if (Slope.Y == 0) {
                if (Slope.X > 0) {
                    RealAngle = 0;
                }
                else {
                    RealAngle = MathHelper.ToRadians(180);
                }
            }
            //just quadrants from now on
            else if ((Slope.X > 0) && (Slope.Y > 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                RealAngle += 0;
            }
            else if ((Slope.X > 0) && (Slope.Y < 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                RealAngle = MathHelper.TwoPi - RealAngle;
            }
            else if ((Slope.X < 0) && (Slope.Y > 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                RealAngle = PI - RealAngle;
            }
            else if ((Slope.X < 0) && (Slope.Y < 0)) {
                RealAngle = (float)Math.Atan(Math.Abs(Slope.Y / Slope.X));
                RealAngle = PI + RealAngle;
            }

            return RealAngle;
        }

        //method to go overboard with particles
        public void StartDirectedRocket(Vector2 StartCenterPosition, float StartRealAngle, byte RocketType) {
            // Rocket size is 0.07 of the screen height, or 50.4 pixels on a 720-pixel screen. The
            // position, angle and type are passed through unchanged.
            Rockets.AddRocket(StartCenterPosition, StartRealAngle, ScreenDimensions.Y * RocketSizeYPercentage, RocketType);
        }

        public void StartBullet(Vector2 StartCenterPosition, float StartAngle, byte BulletType) {
            // Speed, size and damage are chosen by type 1, 2 or 3. Any other type value matches no
            // case and adds no bullet. Size is scaled by ScreenDimensions.Y, for example 0.06 ×
            // 720 = 43.2 pixels.
            switch (BulletType) {
                case 1:
                    Bullets.AddBullet(StartCenterPosition, StartAngle, 
                        Reality.BulletType1Speed, Reality.BulletType1SizePercentageY * ScreenDimensions.Y, 
                        BulletType1Damage, BulletType);
                    break;
                case 2:
                    Bullets.AddBullet(StartCenterPosition, StartAngle,
                        Reality.BulletType2Speed, Reality.BulletType2SizePercentageY * ScreenDimensions.Y,
                        BulletType2Damage, BulletType);
                    break;
                case 3:
                    Bullets.AddBullet(StartCenterPosition, StartAngle,
                        Reality.BulletType3Speed, Reality.BulletType3SizePercentageY * ScreenDimensions.Y,
                        BulletType3Damage, BulletType);
                    break;
            }
        }

        public void StartBulletShootFlash(Vector2 FlashOrigin, float FlashAngle) {
            float FlashDiameter = Reality.BulletShootFlashPercentageY * ScreenSafeZone.Height;

            // Next(5) returns 0 to 4, so bullet shots pick flash types 1 to 5 at random; the
            // plasma shoot flash below uses type 6.
            byte FlashType = (byte)(1 + RandomObject.Next(5)); //no 0s allowed

            Flashes.AddFlash(FlashOrigin, FlashDiameter, FlashAngle, FlashType);
        }

        public void StartPlasmaShootFlash(Vector2 FlashOrigin, float FlashAngle) {
            float FlashDiameter = Reality.PlasmaShootFlashPercentageY * ScreenSafeZone.Height;

            Flashes.AddFlash(FlashOrigin, FlashDiameter, FlashAngle, 6);
        }

        public void StartBulletImpactFlash(Vector2 FlashOrigin) {
            float FlashDiameter = Reality.BulletImpactFlashPercentageY * ScreenSafeZone.Height;

            // The impact flash uses the two-argument AddFlash overload, with no angle or type, at
            // 0.07 of the safe-zone height.
            Flashes.AddFlash(FlashOrigin, FlashDiameter);
        }

        /// <summary>
        /// Adds one directed fire and one directed smoke at the same source and angle. On a
        /// 720-pixel-high screen the fire starts at 28.8 pixels with a decrease of 2 per cycle, and
        /// the smoke starts at 18 pixels with an increase of 0.7. Next(2) picks variant 1 or 2 for
        /// each of them independently.
        /// </summary>
        public void StartFuelPropulsionFluid(Vector2 FluidSource, float PropulsionAngle) {
            //fire, option 2  
            Fires.AddDirectedFire(FluidSource,
                PropulsionFirePercentageY * ScreenDimensions.Y,
                3,
                PropulsionAngle,
                PassiveFireDiameterDecrease,
                false, (byte)(1 + RandomObject.Next(2)));

            //smoke
            Smokes.AddDirectedSmoke(FluidSource,
                Reality.PropulsionSmokePercentageY * ScreenDimensions.Y,
                5,
                PropulsionAngle,
                Reality.PassiveSmokeDiameterIncrease,
                false, (byte)(1 + RandomObject.Next(2)));
        }

        /// <summary>
        /// Emits 12 particles from Origin, each with its own random speed and angle. IsPlasma is
        /// passed on, so the same burst serves both fuel and plasma explosions.
        /// </summary>
        public void StartNonDirectedParticleExplosion(Vector2 Origin, bool IsPlasma) {
            float ParticleSpeed;
            float ParticleAngle;
            float ParticleDefinition;

            for (int Counter = 1; Counter <= 12; Counter++) {
                //random speeds from 7.5 to 15/frame * 60 fps = 450-900/sec
                ParticleSpeed = (float)(7.5f + 15f * RandomObject.NextDouble() / 2f);

                //random angle 0 - 360 degrees
                ParticleAngle = (float)(MathHelper.TwoPi * RandomObject.NextDouble());

                //balance of performance and graphics (45 x 45 pixels limited to about 1400 objects at once)
                ParticleDefinition = 45;

                NonDirectedParticles.AddNonDirectedParticle(Origin, ParticleAngle, ParticleSpeed,
                    true, true, true, IsPlasma,
                    (int)ParticleDefinition);
            }
        }

        /// <summary>
        /// Follows the same pattern with 11 particles, slower speeds and a definition of 90.
        /// </summary>
        public void StartDirectedParticleExplosion(Vector2 Origin, bool IsPlasma) {
            float ParticleSpeed;
            float ParticleAngle, ParticleDefinition;

            for (int Counter = 1; Counter <= 11; Counter++) {
                //random speeds from 5 to 10/frame * 60 fps = 300-600/sec
                ParticleSpeed = (float)(5f + 10f * RandomObject.NextDouble() / 2f);

                //random angle 0 - 360 degrees
                ParticleAngle = (float)(MathHelper.TwoPi * RandomObject.NextDouble());

                //balance of performance and graphics (90 x 90 pixels limited to about 400 objects at once)
                ParticleDefinition = 90;

                DirectedParticles.AddDirectedParticle(Origin, ParticleAngle, ParticleSpeed,
                    true, true, IsPlasma, (int)ParticleDefinition);
            }
        }

        /// <summary>
        /// Builds a fuel explosion at Center scaled by Diameter: a particle burst (with directed
        /// particles only when requested), 10 fires, 17 smokes and one shock wave that grows from
        /// Diameter to 3 × Diameter. The callers in this class pass 100 for rockets and 140 for
        /// human ships.
        /// </summary>
        public void StartFuelExplosion(Vector2 Center, float Diameter, bool HasDirectedParticles) {
            //distribute explosion force over wide ship and surroundings
            StartNonDirectedParticleExplosion(Center, false);

            if (HasDirectedParticles) {
                StartDirectedParticleExplosion(Center, false);
            }

            //light, inner fire of explosion only
            for (int Counter = 1; Counter <= 10; Counter++) {
                // For Diameter = 140, each fire starts at 84 pixels with a speed uniform in [0,
                // 5.6). The literal 2 equals ExplosiveFireDiameterDecrease.
                Fires.AddNonDirectedFire(Center,
                    ExplosionFuelFirePercentageD * Diameter,
                    (float)(RandomObject.NextDouble() * ExplosionFireSpeedPercentageD * Diameter),
                    2,
                    false, (byte)(1 + RandomObject.Next(2)));
            }

            //major amount of smoke for realism (enough smoke particles in 3.5 seconds
            //to stable screen for a while at 60 fps, 10 minutes of play)
            for (int Counter = 1; Counter <= 17; Counter++) {
                // Each smoke starts at 0.3 × Diameter. The speed factor 0.6 + r/3 lies in [0.6,
                // 0.93), so Diameter = 100 gives speeds from 3 up to about 4.67.
                Smokes.AddNonDirectedSmoke(Center,
                    0.3f * Diameter,
                    (float)((0.6 + RandomObject.NextDouble() / 3) * ExplosionSmokeSpeedPercentageD * Diameter),
                    ExplosiveSmokeDiameterIncrease, false, (byte)(1 + RandomObject.Next(2)));
            }

            //shockwaves are an integrating function, no need for more than 1 smoke particle
            ShockWaves.AddShockWave(Center, Diameter, Diameter * 3, (byte)(1 + RandomObject.Next(2)));
        }

        /// <summary>
        /// Adds one fire near a plasma ball's center, jittered by up to Diameter/6 on each axis.
        /// For Diameter 60 the fire lands within ±10 pixels of FluidSource and starts at 18 pixels.
        /// </summary>
        public void StartPlasmaBallFluid(Vector2 FluidSource, float Diameter) {
            //the variation introduced is only visual, no need to introduce it in mechanics
            TempVector.X = FluidSource.X - Diameter / 6F + (float)(RandomObject.NextDouble() * Diameter / 3F);
            // TempVector is a field reused by every call. Because Vector2 is a struct,
            // AddNonDirectedFire receives a copy of its value.
            TempVector.Y = FluidSource.Y - Diameter / 6F + (float)(RandomObject.NextDouble() * Diameter / 3F);

            //fire, option 1
            Fires.AddNonDirectedFire(TempVector,
                Reality.PlasmaBallFirePercentageD * Diameter, 0,
                PlasmaFireDiameterDecrease, //lower decay to lose as little fluid as possible
                true, (byte)(1 + RandomObject.Next(2)));  
        }

        /// <summary>
        /// This is the plasma counterpart of StartFuelExplosion, with larger and faster fire, 18
        /// smokes and no shock wave. The gun-destruction paths add their own shock wave after
        /// calling it.
        /// </summary>
        public void StartPlasmaExplosion(Vector2 Center, float Diameter, bool HasDirectedParticles) {
            //distribute explosion force over wide ship and surroundings
            StartNonDirectedParticleExplosion(Center, true);

            if (HasDirectedParticles) {
                StartDirectedParticleExplosion(Center, true);
            }

            //continue light, inner fire of explosion only
            for (int Counter = 1; Counter <= 10; Counter++) {
                Fires.AddNonDirectedFire(Center,
                    ExplosionPlasmaFirePercentageD * Diameter,
                    (float)((0.5 + RandomObject.NextDouble() / 2) * ExplosionPlasmaFireSpeedPercentageD * Diameter),
                    ExplosiveFireDiameterDecrease,
                    true, (byte)(1 + RandomObject.Next(2)));
            }

            //continue major amount of smoke for realism
            for (int Counter = 1; Counter <= 18; Counter++) {
                // Smokes start at 0.4 × Diameter, which is 56 pixels for Diameter 140, with a
                // speed uniform in [0, 9.8).
                Smokes.AddNonDirectedSmoke(Center,
                    Reality.ExplosionSmokePercentageD * Diameter,
                    (float)(RandomObject.NextDouble() * ExplosionPlasmaSmokeSpeedPercentageD * Diameter),
                    ExplosiveSmokeDiameterIncrease,
                    true, (byte)(1 + RandomObject.Next(2)));
            }
        }

        /// <summary>
        /// Removes plasma balls, rockets and bullets whose centers leave the screen. Each list is
        /// walked by slot: null slots are skipped without counting, survivors are counted, and the
        /// loop stops when that count equals the framework's active total. A killed object is not
        /// counted, so the loop ends only if each kill lowers the active total by one.
        /// </summary>
        public void ManageProjectilesVSWallCollisions() {
            //PlasmaBalls
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != PlasmaBalls.ActivePlasmaBalls) {
                CurrentPlasmaBall = PlasmaBalls.PlasmaBallList[ObjectCounter];

                if (CurrentPlasmaBall != null) {
                    // The checks are strict, so a center exactly on an edge (X = 0 or X = width)
                    // stays alive.
                    bool CollisionLeftBorder = CurrentPlasmaBall.CurrentCenterPosition.X < 0;
                    bool CollisionRightBorder = CurrentPlasmaBall.CurrentCenterPosition.X > ScreenDimensions.X;
                    bool CollisionUpperBorder = CurrentPlasmaBall.CurrentCenterPosition.Y < 0;

                    bool CollisionLowerBorder = CurrentPlasmaBall.CurrentCenterPosition.Y > ScreenDimensions.Y;

                    if (CollisionLeftBorder || CollisionRightBorder ||
                        CollisionLowerBorder || CollisionUpperBorder) {
                        PlasmaBalls.KillPlasmaBall(ObjectCounter);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }

            //Rockets
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Rockets.ActiveRockets) {
                CurrentRocket = Rockets.RocketList[ObjectCounter];

                if (CurrentRocket != null) {
                    // Rockets that leave by the left, right or top are removed without any effect;
                    // the bottom is handled separately below.
                    if ((CurrentRocket.CurrentCenterPosition.X < 0) || 
                        (CurrentRocket.CurrentCenterPosition.X > ScreenDimensions.X) ||
                        (CurrentRocket.CurrentCenterPosition.Y < 0)) {
                        Rockets.KillRocket(ObjectCounter);
                    }
                    //bug fix
                    else if (CurrentRocket.CurrentCenterPosition.Y > ScreenSafeZone.Y + ScreenSafeZone.Height) {
                        StartFuelExplosion(CurrentRocket.CurrentCenterPosition, 100, false);

                        // Next(3) returns 0, 1 or 2, so each case can be reached and exactly one
                        // cue plays.
                        switch (RandomObject.Next(3)) {
                            case 0:
                                soundBank.PlayCue("Explosion1");
                                break;
                            case 1:
                                soundBank.PlayCue("Explosion2");
                                break;
                            case 2:
                                soundBank.PlayCue("Explosion3");
                                break;
                        }

                        Rockets.KillRocket(ObjectCounter);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }

            //Bullets
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Bullets.ActiveBullets) {
                CurrentBullet = Bullets.BulletList[ObjectCounter];

                if (CurrentBullet != null) {
                    // Bullets are removed at any of the four screen edges, including the bottom.
                    if ((CurrentBullet.CurrentCenterPosition.X < 0) ||
                        (CurrentBullet.CurrentCenterPosition.X > ScreenDimensions.X) ||
                        (CurrentBullet.CurrentCenterPosition.Y < 0) ||
                        (CurrentBullet.CurrentCenterPosition.Y > ScreenDimensions.Y)) {
                        Bullets.KillBullet(ObjectCounter);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// Uses the same slot walk for fires, smokes and both particle kinds. Fires and smokes are
        /// removed at any edge. Particles are removed at the left, right and top but bounce off the
        /// bottom.
        /// </summary>
        public void ManageParticlesVSWallCollisions() {
            //Fires
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Fires.ActiveFires) {
                CurrentFireIndex = ObjectCounter;
                // Inactive fire entries are skipped without counting, just as null slots are in
                // the other lists.
                if (Fires.FireList[CurrentFireIndex].IsActive) {
                    if ((Fires.FireList[CurrentFireIndex].CurrentCenterPosition.X < 0) ||
                        (Fires.FireList[CurrentFireIndex].CurrentCenterPosition.X > ScreenDimensions.X) ||
                        (Fires.FireList[CurrentFireIndex].CurrentCenterPosition.Y < 0) ||
                        (Fires.FireList[CurrentFireIndex].CurrentCenterPosition.Y > ScreenDimensions.Y)) {
                        Fires.KillFire(CurrentFireIndex);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }

            //Smokes
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Smokes.ActiveSmokes) {
                CurrentSmokeIndex = ObjectCounter;
                if (Smokes.SmokeList[CurrentSmokeIndex].IsActive) {
                    if ((Smokes.SmokeList[CurrentSmokeIndex].CurrentCenterPosition.X < 0) ||
                        (Smokes.SmokeList[CurrentSmokeIndex].CurrentCenterPosition.X > ScreenDimensions.X) ||
                        (Smokes.SmokeList[CurrentSmokeIndex].CurrentCenterPosition.Y < 0) ||
                        (Smokes.SmokeList[CurrentSmokeIndex].CurrentCenterPosition.Y > ScreenDimensions.Y)) {
                        Smokes.KillSmoke(CurrentSmokeIndex);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }

            //NonDirectedParticles
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != NonDirectedParticles.ActiveNonDirectedParticles) {
                CurrentNonDirectedParticle = NonDirectedParticles.NonDirectedParticleList[ObjectCounter];

                if (CurrentNonDirectedParticle != null) {
                    //no need for user contact
                    if ((CurrentNonDirectedParticle.CurrentCenterPosition.X > ScreenDimensions.X) ||
                        (CurrentNonDirectedParticle.CurrentCenterPosition.X < 0) ||
                        (CurrentNonDirectedParticle.CurrentCenterPosition.Y < 0)) {
                        NonDirectedParticles.Kill(ObjectCounter);
                    }
                    else if (CurrentNonDirectedParticle.CurrentCenterPosition.Y > ScreenDimensions.Y) {
                        CurrentNonDirectedParticle.CurrentCenterPosition.Y = ScreenDimensions.Y;
                        CurrentNonDirectedParticle.CurrentSpeed.Y *= -1;
                        ObjectsCounted++;
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }

            //DirectedParticles
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != DirectedParticles.ActiveDirectedParticles) {
                CurrentDirectedParticle = DirectedParticles.DirectedParticleList[ObjectCounter];

                if (CurrentDirectedParticle != null) {
                    //no need for user contact
                    //note that DirectedParticles also have "direction" and thus
                    //should have counter when colliding with walls based on their
                    //direction, not based on their rotation, we use CurrentOriginCenterPosition
                    if ((CurrentDirectedParticle.CurrentOriginCenterPosition.X > ScreenDimensions.X) ||
                        (CurrentDirectedParticle.CurrentOriginCenterPosition.X < 0) ||
                        (CurrentDirectedParticle.CurrentOriginCenterPosition.Y < 0)) {
                        DirectedParticles.Kill(ObjectCounter);
                    }
                    else if (CurrentDirectedParticle.CurrentOriginCenterPosition.Y > ScreenDimensions.Y) {
                        CurrentDirectedParticle.CurrentOriginCenterPosition.Y = ScreenDimensions.Y;
                        CurrentDirectedParticle.CurrentSpeed.Y *= -1;
                        ObjectsCounted++;
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// Removes human ships only when their center is more than HumanShipBorderTolerance (200)
        /// pixels beyond an edge. On a 1280 × 720 screen, a ship survives for X in [−200, 1480] and
        /// Y in [−200, 920].
        /// </summary>
        public void ManageShipsVSWallCollisions() {
            //HumanShips
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != HumanShips.ActiveHumanShips) {
                CurrentHumanShip = HumanShips.HumanShipList[ObjectCounter];

                if (CurrentHumanShip != null) {
                    bool CollisionLowerBorder = CurrentHumanShip.CurrentCenterPosition.Y > ScreenDimensions.Y + HumanShipBorderTolerance;
                    bool CollisionUpperBorder = CurrentHumanShip.CurrentCenterPosition.Y < -HumanShipBorderTolerance;

                    //right border tolerance is right side of ship only, left border tolerance is left side of ship only
                    bool CollisionRightBorder = CurrentHumanShip.CurrentCenterPosition.X > ScreenDimensions.X + HumanShipBorderTolerance;
                    bool CollisionLeftBorder = CurrentHumanShip.CurrentCenterPosition.X < -HumanShipBorderTolerance;

                    if (CollisionLowerBorder || CollisionUpperBorder || CollisionRightBorder || CollisionLeftBorder) {
                        HumanShips.Kill(ObjectCounter);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }

            //AlienShips never collide with lower wall, use limits of alien attack hold
        }

        /// <summary>
        /// Applies bullet hits to the gun, using a circle of radius Diameter/2 around its center.
        /// It returns at once when the gun is already dead.
        /// </summary>
        public void ManageBulletsVSPlasmaGunCollisions() {
            if (!UserPlasmaGun.IsAlive) { //flag
                return;
            }

            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Bullets.ActiveBullets) {
                CurrentBullet = Bullets.BulletList[ObjectCounter];

                if (CurrentBullet != null) {
                    // IsAlive is tested again for each bullet because an earlier hit in this same
                    // loop can destroy the gun. Any remaining bullets are then simply counted.
                    if (UserPlasmaGun.IsAlive && (CurrentBullet.CurrentCenterPosition - UserPlasmaGun.CenterPosition).Length() < (UserPlasmaGun.Diameter / 2)) {
                        StartBulletImpactFlash(CurrentBullet.CurrentCenterPosition);
                        UserPlasmaGun.Vibrate(10, 0.2f);
                        UserPlasmaGun.Health -= CurrentBullet.Damage;

                        // Only negative health destroys the gun. Health is then clamped to 0 and
                        // plasma energy emptied. A plasma explosion of half the maximum ball
                        // diameter starts, and a shock wave grows to the full screen width.
                        // Finally IsAlive is cleared, so the gun collision methods return early
                        // from then on.
                        if (UserPlasmaGun.Health < 0) {
                            UserPlasmaGun.Health = 0;
                            UserPlasmaGun.PlasmaEnergy = 0;
                            soundBank.PlayCue("Explosion3");
                            UserPlasmaGun.Vibrate(100, 1);
                            StartPlasmaExplosion(UserPlasmaGun.CenterPosition, UserPlasmaGun.MaxPlasmaBallDiameter / 2, true);
                            ShockWaves.AddShockWave(UserPlasmaGun.CenterPosition, UserPlasmaGun.MaxPlasmaBallDiameter,
                                (ScreenDimensions.X), 2);  //full width of screen
                            UserPlasmaGun.IsAlive = false;
                        }

                        // The bullet is removed, and not counted, whether or not the gun died.
                        Bullets.KillBullet(ObjectCounter);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// A bullet hits the first alien ship whose center is closer than that ship's RealSizeY;
        /// the bullet is removed and its damage applied. A ship pushed below zero health explodes
        /// with a 140-pixel plasma explosion and is removed. The inner scan stops at the first hit
        /// because the bullet is gone, and BulletHits keeps the outer loop from counting it.
        /// </summary>
        public void ManageBulletsVSAlienShipsCollisions() {
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Bullets.ActiveBullets) {
                CurrentBullet = Bullets.BulletList[ObjectCounter];

                if (CurrentBullet != null) {
                    NestedObjectCounter = 0;
                    NestedObjectsCounted = 0;

                    bool BulletHits = false;

                    while (NestedObjectsCounted != AlienShips.ActiveAlienShips) {
                        CurrentAlienShip = AlienShips.AlienShipList[NestedObjectCounter];

                        if (CurrentAlienShip != null) {
                            //IN THIS CASE WE USE A RECT MEASURE, NOT DIRECTLY A CIRCULAR MEASURE
                            //(note a straight line length measures the diagonal of the rect)
                            if ((CurrentAlienShip.CurrentCenterPosition - CurrentBullet.CurrentCenterPosition).Length() < CurrentAlienShip.RealSizeY) {
                                StartBulletImpactFlash(CurrentBullet.CurrentCenterPosition);
                                Bullets.KillBullet(ObjectCounter); //always kill bullet
                                BulletHits = true;

                                CurrentAlienShip.Health -= CurrentBullet.Damage;

                                // Health of exactly 0 does not destroy the ship; only a negative
                                // value does.
                                if (CurrentAlienShip.Health < 0) {
                                    soundBank.PlayCue("Explosion1");
                                    StartPlasmaExplosion(CurrentAlienShip.CurrentCenterPosition, 140, true);
                                    AlienShips.KillAlienShip(NestedObjectCounter);
                                }
                                else {
                                    NestedObjectsCounted++;
                                }

                                break;
                            }

                            NestedObjectsCounted++;
                        }

                        NestedObjectCounter++;
                    }

                    if (!BulletHits) {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// A plasma ball destroys every human ship whose center is closer than the ball's radius
        /// plus half the ship's RealSizeY. Each destroyed ship gets a 140-pixel fuel explosion with
        /// directed particles and a random explosion cue. Each kill also shrinks the ball by
        /// PlasmaBallImpactDiameterDecrease (30), so one ball can pass through several ships: a
        /// 100-pixel ball becomes 70 after one ship and 40 after two.
        /// </summary>
        public void ManagePlasmaBallsVSHumanShipsCollisions() {
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != PlasmaBalls.ActivePlasmaBalls) {
                CurrentPlasmaBall = PlasmaBalls.PlasmaBallList[ObjectCounter];

                if (CurrentPlasmaBall != null) {
                    NestedObjectCounter = 0;
                    NestedObjectsCounted = 0;

                    bool PlasmaBallHits = false;

                    while (NestedObjectsCounted != HumanShips.ActiveHumanShips) {
                        CurrentHumanShip = HumanShips.HumanShipList[NestedObjectCounter];

                        if (CurrentHumanShip != null) {
                            if ((CurrentHumanShip.CurrentCenterPosition - CurrentPlasmaBall.CurrentCenterPosition).Length() <
                                (CurrentPlasmaBall.CurrentDiameter / 2 + CurrentHumanShip.RealSizeY / 2)) {
                                StartFuelExplosion(CurrentHumanShip.CurrentCenterPosition, 140, true);

                                switch (RandomObject.Next(3)) {
                                    case 0:
                                        soundBank.PlayCue("Explosion1");
                                        break;
                                    case 1:
                                        soundBank.PlayCue("Explosion2");
                                        break;
                                    case 2:
                                        soundBank.PlayCue("Explosion3");
                                        break;
                                }

                                // A removed ship is not counted, so the inner scan keeps going
                                // until every surviving ship has been seen.
                                HumanShips.Kill(NestedObjectCounter);

                                // The shrunken diameter also narrows the hit test for the ships
                                // left in this scan.
                                CurrentPlasmaBall.CurrentDiameter -= PlasmaBallImpactDiameterDecrease;

                                // Once the ball is at or below the gun's minimum ball diameter, it
                                // is removed and marked so it is not counted, and the ship scan
                                // ends.
                                if (CurrentPlasmaBall.CurrentDiameter <= UserPlasmaGun.MinPlasmaBallDiameter) {
                                    PlasmaBalls.KillPlasmaBall(ObjectCounter);
                                    PlasmaBallHits = true;
                                    break;
                                }
                            }
                            else {
                                NestedObjectsCounted++;
                            }
                        }

                        NestedObjectCounter++;
                    }

                    if (!PlasmaBallHits) {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// Every rocket whose center lies inside a plasma ball's radius is destroyed, with a cue
        /// and a small shock wave that grows from 80 to 160 pixels. Rocket hits do not change the
        /// ball, and the ball is always counted, so one ball can clear any number of rockets.
        /// </summary>
        public void ManagePlasmaBallsVSRocketsCollisions() {
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != PlasmaBalls.ActivePlasmaBalls) {
                CurrentPlasmaBall = PlasmaBalls.PlasmaBallList[ObjectCounter];

                if (CurrentPlasmaBall != null) {
                    NestedObjectCounter = 0;
                    NestedObjectsCounted = 0;

                    while (NestedObjectsCounted != Rockets.ActiveRockets) {
                        CurrentRocket = Rockets.RocketList[NestedObjectCounter];

                        if (CurrentRocket != null) {
                            if ((CurrentPlasmaBall.CurrentCenterPosition - CurrentRocket.CurrentCenterPosition).Length() <
                                (CurrentPlasmaBall.CurrentDiameter / 2)) {
                                soundBank.PlayCue("Explosion2");
                                ShockWaves.AddShockWave(CurrentRocket.CurrentCenterPosition, 80, 160, 1);

                                Rockets.KillRocket(NestedObjectCounter);
                            }
                            else {
                                NestedObjectsCounted++;
                            }
                        }

                        NestedObjectCounter++;
                    }

                    ObjectsCounted++;
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// A rocket hits the first alien ship whose center is closer than the ship's RealSizeY and
        /// removes RocketDamage (300) from its health. A ship pushed below zero explodes as a
        /// 140-pixel plasma explosion and is removed; otherwise a 100-pixel fuel explosion marks
        /// the hit at the rocket. The rocket is removed in both cases, the scan stops, and
        /// RocketHits keeps the rocket from being counted.
        /// </summary>
        public void ManageRocketsVSAlienShipsCollisions() {
            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Rockets.ActiveRockets) {
                CurrentRocket = Rockets.RocketList[ObjectCounter];

                if (CurrentRocket != null) {
                    bool RocketHits = false;

                    NestedObjectsCounted = 0;
                    NestedObjectCounter = 0;

                    while (NestedObjectsCounted != AlienShips.ActiveAlienShips) {
                        CurrentAlienShip = AlienShips.AlienShipList[NestedObjectCounter];

                        if (CurrentAlienShip != null) {
                            //alienships bounding box use length as measure without problems
                            if ((CurrentRocket.CurrentCenterPosition - CurrentAlienShip.CurrentCenterPosition).Length() < CurrentAlienShip.RealSizeY) {
                                soundBank.PlayCue("Explosion3");
                                CurrentAlienShip.Health -= RocketDamage;

                                if (UserPlasmaGun.Health < 0) {
                                    UserPlasmaGun.Health = 0;
                                }

                                if (CurrentAlienShip.Health < 0) {
                                    StartPlasmaExplosion(CurrentAlienShip.CurrentCenterPosition, 140, true);
                                    AlienShips.KillAlienShip(NestedObjectCounter);
                                }
                                else {
                                    StartFuelExplosion(CurrentRocket.CurrentCenterPosition, 100, false);
                                }

                                Rockets.KillRocket(ObjectCounter);
                                RocketHits = true;
                                break;
                            }

                            NestedObjectsCounted++;
                        }

                        NestedObjectCounter++;
                    }

                    if (!RocketHits) {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// A rocket hits the gun when it is closer than the gun's full Diameter, twice the reach
        /// used for bullets and alien ships. Each hit plays a cue, vibrates the gun, starts a
        /// 100-pixel fuel explosion and removes 300 health.
        /// </summary>
        public void ManageRocketsVSPlasmaGunCollisions() {
            if (!UserPlasmaGun.IsAlive) { //flag
                return;
            }

            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != Rockets.ActiveRockets) {
                CurrentRocket = Rockets.RocketList[ObjectCounter];

                if (CurrentRocket != null) {
                    if (UserPlasmaGun.IsAlive && (CurrentRocket.CurrentCenterPosition - UserPlasmaGun.CenterPosition).Length() < UserPlasmaGun.Diameter) {
                        soundBank.PlayCue("Explosion1");
                        UserPlasmaGun.Vibrate(20, 0.8f);
                        StartFuelExplosion(CurrentRocket.CurrentCenterPosition, 100, false);
                        UserPlasmaGun.Health -= Reality.RocketDamage;

                        // This is the same destruction sequence as for bullets, with a different
                        // explosion cue.
                        if (UserPlasmaGun.Health < 0) {
                            UserPlasmaGun.Health = 0;
                            UserPlasmaGun.PlasmaEnergy = 0;
                            soundBank.PlayCue("Explosion2");
                            UserPlasmaGun.Vibrate(100, 1);
                            StartPlasmaExplosion(UserPlasmaGun.CenterPosition, UserPlasmaGun.MaxPlasmaBallDiameter / 2, true);
                            ShockWaves.AddShockWave(UserPlasmaGun.CenterPosition, UserPlasmaGun.MaxPlasmaBallDiameter,
                                (ScreenDimensions.X), 2);
                            UserPlasmaGun.IsAlive = false;
                        }

                        // The rocket is removed, and not counted, whether or not the gun survived.
                        Rockets.KillRocket(ObjectCounter);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }

        /// <summary>
        /// An alien ship whose center is within Diameter/2 of the gun bursts into a shock wave,
        /// growing from RealSizeY to twice that, plus a plasma particle burst. It then gives a
        /// bonus by type and is removed. A type other than 1 or 2 still bursts and is removed but
        /// gives no bonus.
        /// </summary>
        public void ManageAlienShipsVSPlasmaGunCollisions() {
            if (!UserPlasmaGun.IsAlive) { //flag
                return;
            }

            ObjectCounter = 0;
            ObjectsCounted = 0;

            while (ObjectsCounted != AlienShips.ActiveAlienShips) {
                CurrentAlienShip = AlienShips.AlienShipList[ObjectCounter];

                if (CurrentAlienShip != null) {
                    if ((UserPlasmaGun.CenterPosition - CurrentAlienShip.CurrentCenterPosition).Length() < (UserPlasmaGun.Diameter / 2)) {
                        //AlienShip explodes when hitting plasma gun
                        ShockWaves.AddShockWave(CurrentAlienShip.CurrentCenterPosition, CurrentAlienShip.RealSizeY,
                            (2 * CurrentAlienShip.RealSizeY), 2);
                        StartNonDirectedParticleExplosion(CurrentAlienShip.CurrentCenterPosition, true);

                        switch (CurrentAlienShip.AlienShipType) {
                            case 1:
                                UserPlasmaGun.Vibrate(20, 0.1f);
                                soundBank.PlayCue("AlienMenu2p");
                                // Energy is added first and then capped. With MaxPlasmaEnergy M, a
                                // gun at M − 100 ends at M, not at M + 350.
                                UserPlasmaGun.PlasmaEnergy += AlienShipPlasmaEnergyIncrease;

                                if (UserPlasmaGun.PlasmaEnergy > UserControlledPlasmaGun.MaxPlasmaEnergy) {
                                    UserPlasmaGun.PlasmaEnergy = UserControlledPlasmaGun.MaxPlasmaEnergy;
                                }

                                break;

                            case 2:
                                soundBank.PlayCue("AlienMenu1p");
                                // Health is capped the same way at MaxHealth. Type 2 plays a cue
                                // but does not vibrate the gun.
                                UserPlasmaGun.Health += AlienShipHealthIncrease;

                                if (UserPlasmaGun.Health > UserControlledPlasmaGun.MaxHealth) {
                                    UserPlasmaGun.Health = UserControlledPlasmaGun.MaxHealth;
                                }
                                break;
                        }

                        // The ship is removed and not counted, and the scan moves on to the next
                        // slot for the remaining ships.
                        AlienShips.KillAlienShip(ObjectCounter);
                    }
                    else {
                        ObjectsCounted++;
                    }
                }

                ObjectCounter++;
            }
        }
    }
}
