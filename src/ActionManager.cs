/*
 * Runs the wave schedule of play, one tick per Update call. TimeCounter counts ticks inside two
 * alternating phases: an incoming phase while NewWaveIncoming is true, ending at IncomingTime, and
 * a fighting phase ending at WaveTime. During fighting, human enemies picked at random from the
 * current wave's roster are created through AddHumanEnemy at that wave's spawn interval. Alien
 * helper ships come through AddAlienShip in both phases. Both helpers write into collections held
 * by CurrentReality, which the constructor leaves unset, so it must be assigned before the first
 * Update. Advancing a wave calls UpdateDrawingProperties to move the banner to that wave's row.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;  



namespace HumanInvasion_Particles  
{
    	
    /// <summary>
    /// All tuning sits in compile-time constants and per-wave roster arrays, and each wave from 1
    /// to 10 has its own case in both switches of Update, so adding a wave means adding constants,
    /// a roster and two cases.
    /// </summary>
    class ActionManager
    {
        /// <summary>
        /// Speed tiers shared by the enemy types, passed to AddHumanShip as the absolute movement
        /// speed.
        /// </summary>
        private const float SlowSpeed = 2.0f;
        private const float MediumSpeed = 2.5f;
        private const float FastSpeed = 3.0f;
        /// <summary>
        /// Aggressiveness tiers from 0.4 to 1.0, passed to AddHumanShip as its aggressiveness
        /// argument.
        /// </summary>
        private const float LowAggressiveness = 0.4f;
        private const float MediumAggressiveness = 0.7f;
        private const float HighAggressiveness = 1.0f;
        //Parameters of the Human Enemies
        /*1*/private const byte Enemy1Ship = 1;
        /// <summary>
        /// Every enemy type from 1 to 10 is a group of five constants: sprite, speed, bullet type,
        /// rocket type and aggressiveness. AddHumanEnemy passes them to AddHumanShip in the order
        /// speed, aggressiveness, bullet, rocket, sprite, so the sprite value becomes the ship's
        /// SpriteType.
        /// </summary>
        private const float Enemy1Speed = SlowSpeed;
        private const byte Enemy1Bullet = 1;
        private const byte Enemy1Rocket = 0;
        private const float Enemy1Aggressiveness = MediumAggressiveness;
        /*2*/private const byte Enemy2Ship = 2;
        private const float Enemy2Speed = MediumSpeed;
        private const byte Enemy2Bullet = 1;
        private const byte Enemy2Rocket = 0;
        private const float Enemy2Aggressiveness = LowAggressiveness;
        /*3*/private const byte Enemy3Ship = 3;
        private const float Enemy3Speed = FastSpeed;
        private const byte Enemy3Bullet = 1;
        private const byte Enemy3Rocket = 0;
        private const float Enemy3Aggressiveness = MediumAggressiveness;
        /*4*/private const byte Enemy4Ship = 4;
        private const float Enemy4Speed = MediumSpeed;
        private const byte Enemy4Bullet = 3;
        private const byte Enemy4Rocket = 0;
        private const float Enemy4Aggressiveness = MediumAggressiveness;
        /*5*/private const byte Enemy5Ship = 2;
        /// <summary>
        /// Type 5 draws with sprite 2 like type 2 but differs in speed, rocket and aggressiveness;
        /// types 7, 8 and 10 likewise reuse sprites 3, 1 and 5, so the sprite number alone does not
        /// tell enemy types apart.
        /// </summary>
        private const float Enemy5Speed = SlowSpeed;
        private const byte Enemy5Bullet = 1;
        private const byte Enemy5Rocket = 1;
        private const float Enemy5Aggressiveness = HighAggressiveness;
        /*6*/private const byte Enemy6Ship = 5;
        private const float Enemy6Speed = FastSpeed;
        private const byte Enemy6Bullet = 1;
        private const byte Enemy6Rocket = 2;
        private const float Enemy6Aggressiveness = HighAggressiveness;
        /*7*/private const byte Enemy7Ship = 3;
        private const float Enemy7Speed = FastSpeed;
        private const byte Enemy7Bullet = 2;
        private const byte Enemy7Rocket = 0;
        private const float Enemy7Aggressiveness = MediumAggressiveness;
        /*8*/private const byte Enemy8Ship = 1;
        private const float Enemy8Speed = SlowSpeed;
        private const byte Enemy8Bullet = 2;
        private const byte Enemy8Rocket = 0;
        private const float Enemy8Aggressiveness = MediumAggressiveness;
        /*9*/private const byte Enemy9Ship = 6;
        /// <summary>
        /// Type 9 uses sprite 6, the highest sprite value here;
        /// HumanShipFramework.GetDrawingProperties has cases for sprite types 1 to 6 only, so a new
        /// sprite value needs a case there as well.
        /// </summary>
        private const float Enemy9Speed = SlowSpeed;
        private const byte Enemy9Bullet = 3;
        private const byte Enemy9Rocket = 2;
        private const float Enemy9Aggressiveness = HighAggressiveness;
        /*10*/private const byte Enemy10Ship = 5;
        private const float Enemy10Speed = FastSpeed;
        private const byte Enemy10Bullet = 3;
        private const byte Enemy10Rocket = 1;
        private const float Enemy10Aggressiveness = HighAggressiveness;


        //Parameters of the Game 
        public const uint WaveTime = 4320;
        /// <summary>
        /// Update counts TimeCounter up to this value, and on the tick it equals it, resets it to 0
        /// and ends the incoming phase; starting from 0 the phase takes 601 calls. WaveTime above
        /// plays the same role for the fighting phase, 4320 ticks.
        /// </summary>
        public const uint IncomingTime = 600; //Time that the message of a new wave incoming says
        //Parameters of the Wave 1
        const uint Wave1SpawnTime = 182; // Time in ticks that it takes to spawn enemies
        /// <summary>
        /// Each time the spawn interval comes round, up to this many enemies are added one after
        /// another; each addition is checked against the cap, so with cap 4 and 3 ships active only
        /// one of the two is added.
        /// </summary>
        const byte Wave1EnemiesPerSpawn = 2;
        /// <summary>
        /// Cap on ActiveHumanShips, counted over every enemy type, including ships still alive from
        /// earlier waves. Spawning is tried at TimeCounter 0, 182, 364 and so on, so a 4320-tick
        /// fighting phase gives 24 spawn tries.
        /// </summary>
        const byte Wave1MaxEnemies = 4;
        //Time between help spawn
        const uint Wave1HelpTime = 400;
        /// <summary>
        /// Cap on active alien ships for this wave; with a help time of 400 a helper is tried at
        /// counter values 0, 400, 800 and so on, at most one per try.
        /// </summary>
        const uint Wave1MaxHelp = 4;
        //Parameters of the Wave 2
        const uint Wave2SpawnTime = 182; // Time in ticks that it takes to spawn enemies
        const byte Wave2EnemiesPerSpawn = 2;
        const byte Wave2MaxEnemies = 4;

        //Time between help spawn
        const uint Wave2HelpTime = 400;
        const uint Wave2MaxHelp = 4;
        //Parameters of the Wave 3
        const uint Wave3SpawnTime = 202; // Time in ticks that it takes to spawn enemies
        /// <summary>
        /// Waves 3 and 4 use a slower 202-tick interval, so a full fighting phase offers 22 spawn
        /// tries (0 to 4242) instead of 24, balanced by three enemies per try.
        /// </summary>
        const byte Wave3EnemiesPerSpawn = 3;
        const byte Wave3MaxEnemies = 5;

        //Time between help spawn
        const uint Wave3HelpTime = 400;
        const uint Wave3MaxHelp = 4;
        //Parameters of the Wave 4
        const uint Wave4SpawnTime = 202; // Time in ticks that it takes to spawn enemies
        const byte Wave4EnemiesPerSpawn = 3;
        const byte Wave4MaxEnemies = 6;

        //Time between help spawn
        const uint Wave4HelpTime = 400;
        const uint Wave4MaxHelp = 4;
        //Parameters of the Wave 5
        const uint Wave5SpawnTime = 182; // Time in ticks that it takes to spawn enemies
        const byte Wave5EnemiesPerSpawn = 2;
        const byte Wave5MaxEnemies = 6;

        //Time between help spawn
        const uint Wave5HelpTime = 400;
        const uint Wave5MaxHelp = 4;
        //Parameters of the Wave 6
        const uint Wave6SpawnTime = 182; // Time in ticks that it takes to spawn enemies
        const byte Wave6EnemiesPerSpawn = 2;
        const byte Wave6MaxEnemies = 5;

        //Time between help spawn
        const uint Wave6HelpTime = 300;
        const uint Wave6MaxHelp = 4;
        //Parameters of the Wave 7
        const uint Wave7SpawnTime = 202; // Time in ticks that it takes to spawn enemies
        const byte Wave7EnemiesPerSpawn = 3;
        const byte Wave7MaxEnemies = 5;

        //Time between help spawn
        const uint Wave7HelpTime = 400;
        const uint Wave7MaxHelp = 4;
        //Parameters of the Wave 8
        const uint Wave8SpawnTime = 182; // Time in ticks that it takes to spawn enemies
        const byte Wave8EnemiesPerSpawn = 3;
        const byte Wave8MaxEnemies = 6;

        //Time between help spawn
        const uint Wave8HelpTime = 400;
        const uint Wave8MaxHelp = 4;
        //Parameters of the Wave 9
        const uint Wave9SpawnTime = 182; // Time in ticks that it takes to spawn enemies
        const byte Wave9EnemiesPerSpawn = 3;
        const byte Wave9MaxEnemies = 6;

        //Time between help spawn
        const uint Wave9HelpTime = 250;
        /// <summary>
        /// Wave 9 has the shortest help interval, 250 ticks, giving 18 tries over a full 4320-tick
        /// fighting phase (0 to 4250).
        /// </summary>
        const uint Wave9MaxHelp = 4;
        //Parameters of the Wave 10
        const uint Wave10SpawnTime = 182; // Time in ticks that it takes to spawn enemies
        const byte Wave10EnemiesPerSpawn = 3;
        /// <summary>
        /// Wave 10 has the largest cap, seven human ships at once.
        /// </summary>
        const byte Wave10MaxEnemies = 7;

        //Time between help spawn
        const uint Wave10HelpTime = 350;
        const uint Wave10MaxHelp = 4;

        /// <summary>
        /// Screen size in pixels; spawn positions and ship sizes are taken as fractions of it.
        /// </summary>
        public Point ScreenDimensions;
        /// <summary>
        /// Region the wave banner is placed in; read only when building the banner's destination
        /// rectangle.
        /// </summary>
        public Rectangle ScreenSafeZone;
        /// <summary>
        /// Shared game state holding the ship collections, random generator, plasma gun and game
        /// controller. Nothing in this class assigns it, so it must be set from outside before
        /// Update, AddHumanEnemy or AddAlienShip runs.
        /// </summary>
        public Reality CurrentReality;
        /// <summary>
        /// True during the banner phase between waves; human enemies are not spawned while it is
        /// set, but alien helpers still are.
        /// </summary>
        public bool NewWaveIncoming;
        /// <summary>
        /// Ticks elapsed in the current phase; set back to 0 at each phase change, and held at
        /// WaveTime while a finished wave waits for its end condition.
        /// </summary>
        public uint TimeCounter;
        /// <summary>
        /// Wave number that selects the constants in Update's switches and the banner row; the
        /// switches have cases for 1 to 10, so any other value spawns nothing.
        /// </summary>
        public byte CurrentWave;
        /// <summary>
        /// Rosters of enemy type numbers, matched against the cases of AddHumanEnemy. Update picks
        /// one entry uniformly with Random.Next(Length), so for wave 4 each of types 2, 3 and 4
        /// comes up a third of the time; a repeated entry would raise its share.
        /// </summary>
        byte[] Wave1Enemies = { 1 };
        byte[] Wave2Enemies = { 1, 2 };
        byte[] Wave3Enemies = { 1, 3 };
        byte[] Wave4Enemies = { 2, 3, 4 };
        byte[] Wave5Enemies = { 3, 4, 5 };
        byte[] Wave6Enemies = { 5, 6 };
        byte[] Wave7Enemies = { 5, 6, 7 };
        byte[] Wave8Enemies = { 7, 8 };
        byte[] Wave9Enemies = { 2, 6, 9 };
        byte[] Wave10Enemies = { 4, 9, 10 };

        /// <summary>
        /// One banner per wave sits in a vertical strip of 510 by 89 pixel cells; wave n uses the
        /// cell starting at y = (n - 1) * 89, so wave 3 reads from y = 178.
        /// </summary>
        const int SourceRectangleWidth = 510;
        const int SourceRectangleHeight = 89;
        /// <summary>
        /// Set once in the constructor from the safe zone: half its width and a seventh of its
        /// height, by integer division, so a 1152 by 648 zone gives 576 by 92.
        /// </summary>
        int DestinationRectangleWidth;
        int DestinationRectangleHeight;

        public Rectangle WaveSourceRectangle;  //Represents a rectangle in the Texture2D Wave
        public Rectangle WaveDestinationRectangle; //Rectangle for the drawing of the Wave in the MenuBackground


        /// <summary>
        /// Starts at wave 1 in the incoming phase with TimeCounter already at 300, so the first
        /// banner phase is shorter than later ones, which count from 0.
        /// </summary>
        public ActionManager(Point ScreenDimensions, Rectangle ScreenSafeZone)
        {
            this.ScreenDimensions = ScreenDimensions;
            this.ScreenSafeZone = ScreenSafeZone;
            DestinationRectangleWidth = ScreenSafeZone.Width / 2;
            DestinationRectangleHeight = ScreenSafeZone.Height / 7;

            WaveSourceRectangle = new Rectangle();
            WaveDestinationRectangle = new Rectangle();  
            CurrentWave = 1;

            TimeCounter = 300;
            NewWaveIncoming = true;

            // Called last because it reads CurrentWave and the destination size set above; this
            // leaves both banner rectangles filled before the first draw.
            UpdateDrawingProperties();

        }

        /// <summary>
        /// Spawns one enemy of the given type at a random X along the top edge (Y = 0), with a
        /// height that is a fixed fraction of the screen height. Types outside 1 to 10 match no
        /// case and add nothing, and AddHumanShip itself drops the ship when its 25-slot list is
        /// full.
        /// </summary>
        public void AddHumanEnemy(byte HumanEnemyType)
        {
            // NextDouble lies in [0, 1), so X ranges over [0, screen width); on a 1280-wide screen
            // a draw of 0.25 gives X = 320.
            Vector2 StartPosition = new Vector2((float)(CurrentReality.RandomObject.NextDouble() * ScreenDimensions.X), 0);
            float RealSizeY = ScreenDimensions.Y * Reality.HumanShipSizeYPercentageY;

            switch (HumanEnemyType)
            {
                case 1:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy1Speed, Enemy1Aggressiveness, Enemy1Bullet, Enemy1Rocket, Enemy1Ship);
                        break;
                    }
                case 2:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy2Speed, Enemy2Aggressiveness, Enemy2Bullet, Enemy2Rocket, Enemy2Ship);
                        break;
                    }
                case 3:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy3Speed, Enemy3Aggressiveness, Enemy3Bullet, Enemy3Rocket, Enemy3Ship);

                        break;
                    }
                case 4:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy4Speed, Enemy4Aggressiveness, Enemy4Bullet, Enemy4Rocket, Enemy4Ship);

                        break;
                    }
                case 5:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy5Speed, Enemy5Aggressiveness, Enemy5Bullet, Enemy5Rocket, Enemy5Ship);

                        break;
                    }
                case 6:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy6Speed, Enemy6Aggressiveness, Enemy6Bullet, Enemy6Rocket, Enemy6Ship);

                        break;
                    }
                case 7:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy7Speed, Enemy7Aggressiveness, Enemy7Bullet, Enemy7Rocket, Enemy7Ship);

                        break;
                    }
                case 8:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy8Speed, Enemy8Aggressiveness, Enemy8Bullet, Enemy8Rocket, Enemy8Ship);

                        break;
                    }
                case 9:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy9Speed, Enemy9Aggressiveness, Enemy9Bullet, Enemy9Rocket, Enemy9Ship);

                        break;
                    }
                case 10:
                    {
                        CurrentReality.HumanShips.AddHumanShip(StartPosition, RealSizeY, Enemy10Speed, Enemy10Aggressiveness, Enemy10Bullet, Enemy10Rocket, Enemy10Ship);

                        break;
                    }
            }
        }

        /// <summary>
        /// Spawns a helper ship of the given type at the left or right screen edge, chosen with
        /// equal odds, heading horizontally inward. Angles follow AlienShip's speed convention,
        /// cosine for X and negated sine for Y, so 0 moves right and PI moves left on screen.
        /// </summary>
        public void AddAlienShip(byte AlienShipType)
        {
            Vector2 CurrentAlienCenterPosition = new Vector2();
            float CurrentRealMovementAngle=0f;
            // Next(100) yields 0 to 99, fifty even and fifty odd values, so each side is picked
            // with probability one half.
            switch (CurrentReality.RandomObject.Next(100) % 2)
            {
                case 0:
                    {
                        CurrentAlienCenterPosition.X = 0;
                        // Y falls in the lower third of the screen. Both 2 * Y / 3 and Y / 3 are
                        // integer divisions done before the double is added: a 720-high screen
                        // gives 480 plus [0, 240), while 710 gives 473 plus [0, 236).
                        CurrentAlienCenterPosition.Y = (float)(2*ScreenDimensions.Y / 3 + CurrentReality.RandomObject.NextDouble() * (ScreenDimensions.Y/3));
                        CurrentRealMovementAngle = 0;
                        break;
                    }
                case 1:
                    {
                        CurrentAlienCenterPosition.X = ScreenDimensions.X;
                        CurrentAlienCenterPosition.Y = (float)(2*ScreenDimensions.Y / 3 + CurrentReality.RandomObject.NextDouble() * (ScreenDimensions.Y/3));
                        CurrentRealMovementAngle = (float)Math.PI;
                        break;
                    }
            }
            // Ship height as a fixed fraction of screen height, the same scheme as the human ships
            // but with its own ratio.
            float RealSizeY = ScreenDimensions.Y * Reality.AlienShipSizeYPercentageY;
            CurrentReality.AlienShips.AddAlienShip(CurrentAlienCenterPosition, CurrentRealMovementAngle, RealSizeY, AlienShipType);
        }

        /// <summary>
        /// Recomputes both banner rectangles from CurrentWave; it must run whenever the wave
        /// changes, as Update does after incrementing. The destination is centred horizontally
        /// inside the safe zone at its top edge.
        /// </summary>
        public void UpdateDrawingProperties()
        {
            WaveSourceRectangle.X = 0;
            WaveSourceRectangle.Y = (CurrentWave-1)*SourceRectangleHeight;
            WaveSourceRectangle.Width = SourceRectangleWidth;
            WaveSourceRectangle.Height = SourceRectangleHeight;

            // Centring example: a safe zone at X = 64 with width 1152 and a banner width of 576
            // gives X = 64 + 288 = 352.
            WaveDestinationRectangle.X = ScreenSafeZone.X + (ScreenSafeZone.Width - DestinationRectangleWidth)/2;
            WaveDestinationRectangle.Y = ScreenSafeZone.Y;
            WaveDestinationRectangle.Width = DestinationRectangleWidth;
            WaveDestinationRectangle.Height = DestinationRectangleHeight;

        }

        /// <summary>
        /// Advances the game by one tick in three steps whose order matters: human spawning, helper
        /// spawning, then the counter and phase update. Because the counter moves last, the spawn
        /// checks see the value left by the previous tick, so the first fighting tick, with
        /// TimeCounter just reset to 0, passes the interval test, since 0 is a multiple of every
        /// interval.
        /// </summary>
        public void Update()
        {
            
            // Adding in the standard Wave
         
            if (NewWaveIncoming)
            {
                //Nothing must be done...
            }
            else
            {
                // Every case has the same shape and differs only in the wave's constants and
                // roster.
                switch (CurrentWave)
                {
                    case 1:
                        {
                            // The outer cap test skips the interval check and the whole burst when
                            // the wave is already at its limit.
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave1MaxEnemies)
                            {
                                // Interval test on the counter. While a finished wave is held at
                                // WaveTime the counter is not a multiple of the interval (4320 %
                                // 182 = 134), so no further enemies appear then.
                                if (TimeCounter % Wave1SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave1EnemiesPerSpawn; i++)
                                    {
                                        // Re-read on each pass because AddHumanEnemy raises
                                        // ActiveHumanShips through AddHumanShip; this keeps a
                                        // burst of 2 with 3 of 4 ships active down to one
                                        // addition.
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave1MaxEnemies)
                                        {
                                            // Random.Next(Length) returns an index from 0 to
                                            // Length - 1, so every pick stays within the roster.
                                            AddHumanEnemy(Wave1Enemies[CurrentReality.RandomObject.Next(Wave1Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave2MaxEnemies)
                            {
                                if (TimeCounter % Wave2SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave2EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave2MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave2Enemies[CurrentReality.RandomObject.Next(Wave2Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 3:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave3MaxEnemies)
                            {
                                if (TimeCounter % Wave3SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave3EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave3MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave3Enemies[CurrentReality.RandomObject.Next(Wave3Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 4:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave4MaxEnemies)
                            {
                                if (TimeCounter % Wave4SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave4EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave4MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave4Enemies[CurrentReality.RandomObject.Next(Wave4Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 5:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave5MaxEnemies)
                            {
                                if (TimeCounter % Wave5SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave5EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave5MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave5Enemies[CurrentReality.RandomObject.Next(Wave5Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 6:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave6MaxEnemies)
                            {
                                if (TimeCounter % Wave6SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave6EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave6MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave6Enemies[CurrentReality.RandomObject.Next(Wave6Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 7:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave7MaxEnemies)
                            {
                                if (TimeCounter % Wave7SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave7EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave7MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave7Enemies[CurrentReality.RandomObject.Next(Wave7Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 8:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave8MaxEnemies)
                            {
                                if (TimeCounter % Wave8SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave8EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave8MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave8Enemies[CurrentReality.RandomObject.Next(Wave8Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 9:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave9MaxEnemies)
                            {
                                if (TimeCounter % Wave9SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave9EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave9MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave9Enemies[CurrentReality.RandomObject.Next(Wave9Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                    case 10:
                        {
                            if (CurrentReality.HumanShips.ActiveHumanShips < Wave10MaxEnemies)
                            {
                                if (TimeCounter % Wave10SpawnTime == 0)
                                {
                                    for (int i = 1; i <= Wave10EnemiesPerSpawn; i++)
                                    {
                                        if (CurrentReality.HumanShips.ActiveHumanShips < Wave10MaxEnemies)
                                        {
                                            AddHumanEnemy(Wave10Enemies[CurrentReality.RandomObject.Next(Wave10Enemies.Length)]);
                                        }
                                    }
                                }
                            }
                            break;

                        }
                }
            }

            // Helper ships are handled outside the NewWaveIncoming test, so they also arrive
            // during the banner phase: counting 0 to 600 there meets the 400-tick interval at 0
            // and 400. As with enemies, at most one helper comes per try, and none once
            // ActiveAlienShips reaches the wave's cap.
            switch (CurrentWave)
            {
                case 1:  //Wave 1 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave1MaxHelp)
                        {
                            if (TimeCounter % Wave1HelpTime == 0)
                            {
                                // Next(2) returns 0 or 1, so alien types 1 and 2 are equally
                                // likely in every wave; the wave number does not change the
                                // choice.
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;


                    }
                case 2: //Wave 2 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave2MaxHelp)
                        {
                            if (TimeCounter % Wave2HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 3: //Wave 3 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave3MaxHelp)
                        {
                            if (TimeCounter % Wave3HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 4: //Wave 4 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave4MaxHelp)
                        {
                            if (TimeCounter % Wave4HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 5: //Wave 5 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave5MaxHelp)
                        {
                            if (TimeCounter % Wave5HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 6: //Wave 6 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave6MaxHelp)
                        {
                            if (TimeCounter % Wave6HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 7: //Wave 7 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave7MaxHelp)
                        {
                            if (TimeCounter % Wave7HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 8: //Wave 8 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave8MaxHelp)
                        {
                            if (TimeCounter % Wave8HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 9: //Wave 9 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave9MaxHelp)
                        {
                            if (TimeCounter % Wave9HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }
                case 10: //Wave 10 of the Game
                    {
                        if (CurrentReality.AlienShips.ActiveAlienShips < Wave10MaxHelp)
                        {
                            if (TimeCounter % Wave10HelpTime == 0)
                            {
                                switch (CurrentReality.RandomObject.Next(2))
                                {
                                    case 0:
                                        {
                                            AddAlienShip(1);
                                            break;
                                        }
                                    case 1:
                                        {
                                            AddAlienShip(2);
                                            break;
                                        }
                                }
                            }
                        }
                        break;
                    }

            }

            if (NewWaveIncoming)
                { 
                    if (TimeCounter == IncomingTime)
                    {
                        TimeCounter = 0;
                        NewWaveIncoming = false;
                    }
                    else
                    {
                        TimeCounter++;
                    }
                }
            else
            {
                // Once the fighting phase reaches WaveTime, the counter stops moving until the end
                // condition holds. No interval used here divides 4320 (remainders 134, 78, 320,
                // 120, 70 and 120 for 182, 202, 400, 300, 250 and 350), so no new ships of either
                // kind spawn while the wave is held open.
                if (TimeCounter == WaveTime)
                {
                    // The wave closes when no human ships remain or the plasma gun's energy is
                    // exactly 0; otherwise the empty else leaves the counter at WaveTime, and this
                    // test repeats on the next tick.
                    if (CurrentReality.HumanShips.ActiveHumanShips == 0 || CurrentReality.UserPlasmaGun.PlasmaEnergy==0)
                    {
                        // In trial mode, finishing wave 5 switches the game controller from play
                        // to the trial-complete menu, with CurrentWave and TimeCounter left as
                        // they are. Guide.IsTrialMode is the XNA GamerServices trial flag.
                        if (CurrentWave == 5 && Guide.IsTrialMode)
                        {
                            CurrentReality.GameController.GameMode = false;
                            CurrentReality.GameController.MenuMode = true;
                            CurrentReality.GameController.CurrentMenu = GameControl.Menus.TRIALCOMPLETE;
                            CurrentReality.GameController.ArrowActive = false;

                        }
                        else if (CurrentWave == 10 && CurrentReality.UserPlasmaGun.IsAlive==true)
                        {
                            // Finishing wave 10 while the plasma gun is still alive ends play with
                            // the game-complete menu instead of advancing the wave.
                            CurrentReality.GameController.GameMode = false;
                            CurrentReality.GameController.MenuMode = true;
                            CurrentReality.GameController.ArrowActive = false;
                            CurrentReality.GameController.CurrentMenu = GameControl.Menus.GAMECOMPLETE;

                        }
                        else
                        {
                            // Otherwise the next wave starts in its incoming phase. CurrentWave is
                            // raised before UpdateDrawingProperties so that the banner shows the
                            // new wave's row; finishing wave 2, for example, moves the source to y
                            // = 178.
                            CurrentWave++;
                            TimeCounter = 0;
                            NewWaveIncoming = true;
                            UpdateDrawingProperties();
                        }                
                    }
                    else
                    { 
                    }
                }
                else
                {
                    TimeCounter++;
                }
            }
        }
    }
}
