/*
 * Runs the game loop for a particle-effects shooter on XNA. Initialize sets a full-screen back
 * buffer and records the viewport and its title-safe area. LoadContent, which base.Initialize
 * calls, loads the XACT audio and every texture and builds one framework object per kind of game
 * object from its sprite sizes. It then links the gun, wave manager, controller and frameworks
 * through a single Reality object. Each Update lets GameControl read the game pad and, while
 * GameMode is set, moves everything and then runs the Reality collision passes. Draw picks one
 * screen by a fixed priority and, in game mode, walks each framework's slot list to draw its live
 * objects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace HumanInvasion_Particles
{
    /// <summary>
    /// Holds every loaded asset and subsystem as a field, so LoadContent must finish before Update
    /// or Draw touches any of them; XNA keeps that order by calling LoadContent from
    /// base.Initialize.
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Shared hub created in LoadContent. Every framework, the gun, the wave manager and the
        /// controller hold it, and it is also set as a static on PlasmaBall, HumanShip, Rocket and
        /// AlienShip. Update calls its collision methods only after all objects have moved.
        /// </summary>
        Reality CurrentReality;
        /// <summary>
        /// Viewport size read back after ApplyChanges in Initialize, so it holds what the device
        /// gave rather than the requested 960 by 720. It is passed on to the gun, wave manager,
        /// controller and Reality.
        /// </summary>
        Point ScreenDimensions;
        /// <summary>
        /// Title-safe part of the viewport. Draw stretches the logo, the press-start image and
        /// every menu image to fill exactly this rectangle.
        /// </summary>
        Rectangle ScreenSafeZone;
        /// <summary>
        /// Set in Initialize to a third of the width and a twentieth of the height, for example
        /// (320, 36) on a 960 by 720 viewport.
        /// </summary>
        Vector2 ScorePosition;
        /// <summary>
        /// Starts at (0, 0) and covers the whole viewport; the game-mode background texture is
        /// stretched to it.
        /// </summary>
        Rectangle BackgroundRectangle;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// XACT objects: the wave bank and sound bank are both bound to this engine, and the engine
        /// is updated once per frame in Update whatever the mode.
        /// </summary>
        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;

        /// <summary>
        /// Sprite fields are filled in LoadContent; the asset each one loads is fixed there, and
        /// Draw depends on that pairing.
        /// </summary>
        Texture2D BackgroundSprite;
        Texture2D PlasmaGunSprite;

        /// <summary>
        /// Chosen by each Fire's SpriteType, 1 or 2; any other value draws nothing.
        /// </summary>
        Texture2D FireSprite1;
        Texture2D FireSprite2;

        /// <summary>
        /// Chosen by each Smoke's SpriteType, 1 or 2; any other value draws nothing.
        /// </summary>
        Texture2D SmokeSprite1;
        Texture2D SmokeSprite2;

        /// <summary>
        /// The non-directed sprite is drawn unrotated; the directed one is drawn rotated about an
        /// origin supplied by its framework.
        /// </summary>
        Texture2D NonDirectedParticleSprite;
        Texture2D DirectedParticleSprite;

        /// <summary>
        /// Indexed by Flash.SpriteType 1 to 7 in Draw. Types 1 to 6 are drawn with rotation, origin
        /// and source rectangle, type 7 with only a rectangle and colour.
        /// </summary>
        Texture2D FlashSprite1;
        Texture2D FlashSprite2;
        Texture2D FlashSprite3;
        Texture2D FlashSprite4;
        Texture2D FlashSprite5;
        Texture2D FlashSprite6;
        Texture2D FlashSprite7;

        /// <summary>
        /// Picked by ShockWave.SpriteType 1 or 2 and drawn unrotated with the framework's tint.
        /// </summary>
        Texture2D ShockWaveSprite1;
        Texture2D ShockWaveSprite2;

        /// <summary>
        /// Picked by Bullet.SpriteType 1 to 3.
        /// </summary>
        Texture2D BulletSprite1;
        Texture2D BulletSprite2;
        Texture2D BulletSprite3;

        Texture2D PlasmaBallSprite;

        /// <summary>
        /// Rocket SpriteType 1 draws the first, 2 the second; both are drawn with no tint.
        /// </summary>
        Texture2D DirectedRocketSprite;
        Texture2D HomingRocketSprite;

        /// <summary>
        /// Picked by HumanShip.SpriteType 1 to 6, in this order.
        /// </summary>
        Texture2D HumanShipSprite1;
        Texture2D HumanShipSprite2;
        Texture2D HumanShipSprite3;
        Texture2D HumanShipSprite4;
        Texture2D HumanShipSprite5;
        Texture2D HumanShipSprite6;

        /// <summary>
        /// Picked by AlienShipType 1 or 2 and drawn with a destination rectangle only.
        /// </summary>
        Texture2D AlienShipSprite1;
        Texture2D AlienShipSprite2;

        /// <summary>
        /// HUD and banner textures, drawn last in game mode. The bar rectangles come from the gun.
        /// WavesSheetSprite is drawn through a source rectangle from the wave manager, so only part
        /// of the sheet shows at a time.
        /// </summary>
        Texture2D PlasmaEnergyBarSprite;
        Texture2D PlasmaEnergySprite;
        Texture2D HealthBarSprite;
        Texture2D HealthSprite;
        Texture2D WavesSheetSprite;

        /// <summary>
        /// Menu images, one per GameControl.Menus value handled in Draw. The menu background is
        /// drawn first at a rectangle the controller supplies.
        /// </summary>
        Texture2D MenuBackgroundSprite;
        Texture2D LogoSprite;
        Texture2D ArrowSprite;
        Texture2D MainMenuSprite;
        Texture2D InstructionsSprite;
        Texture2D CreditsSprite;
        Texture2D PromotionSprite;
        Texture2D PauseSprite;
        Texture2D TrialFinishedSprite;
        Texture2D GameUnfinishedSprite;
        Texture2D GameFinishedSprite;
        Texture2D PressStartSprite;

        /// <summary>
        /// Fetched by name from the sound bank and started once at the end of LoadContent; nothing
        /// here stops or restarts it.
        /// </summary>
        Cue Track1;

        /// <summary>
        /// Built in LoadContent from the screen size and safe zone. GameController's flags decide
        /// which screen Draw shows and whether Update runs the game world.
        /// </summary>
        UserControlledPlasmaGun UserPlasmaGun;
        ActionManager WaveManager;
        GameControl GameController;

        /// <summary>
        /// One framework per kind of object. Each exposes a slot list, an active count,
        /// GetDrawingProperties and a set of Drawing fields, which Draw reads right after asking
        /// for one slot.
        /// </summary>
        FlashFramework Flashes;
        PlasmaBallFramework PlasmaBalls;
        SmokeFramework Smokes;
        FireFramework Fires;
        NonDirectedParticleFramework NonDirectedParticles;
        DirectedParticleFramework DirectedParticles;
        HumanShipFramework HumanShips;
        AlienShipFramework AlienShips;
        ShockWaveFramework ShockWaves;
        BulletFramework Bullets;
        RocketFramework Rockets;

        /// <summary>
        /// Cursor pair shared by every slot walk in Draw. ObjectCounter is the slot index and
        /// ObjectsCounted the filled slots met so far; each walk resets both before it starts.
        /// </summary>
        int ObjectCounter;
        int ObjectsCounted;

        /// <summary>
        /// Scratch references to the slot being drawn. Each walk overwrites its own field on every
        /// step, and nothing reads them outside Draw.
        /// </summary>
        Flash CurrentFlash;
        ShockWave CurrentShockWave;
        PlasmaBall CurrentPlasmaBall;
        Bullet CurrentBullet;
        Fire CurrentFire;
        Smoke CurrentSmoke;
        NonDirectedParticle CurrentNonDirectedParticle;
        DirectedParticle CurrentDirectedParticle;
        HumanShip CurrentHumanShip;
        AlienShip CurrentAlienShip;
        Rocket CurrentRocket;

        /// <summary>
        /// Registered as a component in Initialize, so the base Game updates it along with the
        /// game.
        /// </summary>
        GamerServicesComponent GamerServices;

        /// <summary>
        /// The GraphicsDeviceManager is created in the constructor so the base Game finds it when
        /// it builds the device. Content.Load paths in LoadContent are relative to the Content root
        /// set here.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            ScreenDimensions = new Point();
            ScreenSafeZone = new Rectangle();

            // Requests full screen at 960 by 720; ApplyChanges applies it now, so the viewport
            // read below already reflects the new mode.
            graphics.IsFullScreen = true;
            graphics.PreferredBackBufferWidth = 960;
            graphics.PreferredBackBufferHeight = 720;
            graphics.ApplyChanges();

            // The width and height are read back instead of reusing 960 and 720, since the device
            // may not grant exactly the requested mode.
            ScreenDimensions.X = graphics.GraphicsDevice.Viewport.Width;
            ScreenDimensions.Y = graphics.GraphicsDevice.Viewport.Height;

            // Everything placed in the safe zone stays inside the part of the screen the platform
            // reports as visible.
            ScreenSafeZone = graphics.GraphicsDevice.Viewport.TitleSafeArea;

            BackgroundRectangle = new Rectangle(0, 0, ScreenDimensions.X, ScreenDimensions.Y);
            // Both divisions are integer divisions done before the Vector2 conversion, so a width
            // of 1000 gives 333, not 333.33.
            ScorePosition = new Vector2(ScreenDimensions.X / 3, ScreenDimensions.Y / 20);

            // Added before base.Initialize so the base call initializes it along with any other
            // registered components.
            GamerServices = new GamerServicesComponent(this);
            Components.Add(GamerServices);

            // base.Initialize also calls LoadContent, so ScreenDimensions and ScreenSafeZone are
            // already set when LoadContent passes them to the subsystems.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // The wave and sound banks are both created from this engine, so it must exist first.
            // These are file paths, not content-pipeline names, which is why they carry the
            // Content folder prefix.
            audioEngine = new AudioEngine(@"Content\Audio\GameAudio.xgs");
            waveBank = new WaveBank(audioEngine, @"Content\Audio\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content\Audio\Sound Bank.xsb");

            // Every texture loads before any framework is built, because the constructors below
            // read the textures' widths and heights.
            BackgroundSprite = Content.Load<Texture2D>(@"Sprites\Background4");
            PlasmaGunSprite = Content.Load<Texture2D>(@"Sprites\PlasmaGun");

            FireSprite1 = Content.Load<Texture2D>(@"Sprites\Fire1");
            FireSprite2 = Content.Load<Texture2D>(@"Sprites\Fire2");

            SmokeSprite1 = Content.Load<Texture2D>(@"Sprites\Smoke1");
            SmokeSprite2 = Content.Load<Texture2D>(@"Sprites\Smoke2");

            NonDirectedParticleSprite = Content.Load<Texture2D>(@"Sprites\NonDirectedParticle3");
            DirectedParticleSprite = Content.Load<Texture2D>(@"Sprites\DirectedParticle4");

            FlashSprite1 = Content.Load<Texture2D>(@"Sprites\Flash1");
            FlashSprite2 = Content.Load<Texture2D>(@"Sprites\Flash2");
            FlashSprite3 = Content.Load<Texture2D>(@"Sprites\Flash3");
            FlashSprite4 = Content.Load<Texture2D>(@"Sprites\Flash4");
            FlashSprite5 = Content.Load<Texture2D>(@"Sprites\Flash5");
            FlashSprite6 = Content.Load<Texture2D>(@"Sprites\Flash6");
            FlashSprite7 = Content.Load<Texture2D>(@"Sprites\Flash7");

            ShockWaveSprite1 = Content.Load<Texture2D>(@"Sprites\ShockWave1");
            ShockWaveSprite2 = Content.Load<Texture2D>(@"Sprites\ShockWave4");

            BulletSprite1 = Content.Load<Texture2D>(@"Sprites\Bullet1");
            BulletSprite2 = Content.Load<Texture2D>(@"Sprites\Bullet2");
            BulletSprite3 = Content.Load<Texture2D>(@"Sprites\Bullet3");

            PlasmaBallSprite = Content.Load<Texture2D>(@"Sprites\PlasmaBall7");

            DirectedRocketSprite = Content.Load<Texture2D>(@"Sprites\DirectedMisile");
            HomingRocketSprite = Content.Load<Texture2D>(@"Sprites\HomingMisile");

            HumanShipSprite1 = Content.Load<Texture2D>(@"Sprites\HumanShip1");
            HumanShipSprite2 = Content.Load<Texture2D>(@"Sprites\HumanShip2");
            HumanShipSprite3 = Content.Load<Texture2D>(@"Sprites\HumanShip3");
            HumanShipSprite4 = Content.Load<Texture2D>(@"Sprites\HumanShip4");
            HumanShipSprite5 = Content.Load<Texture2D>(@"Sprites\HumanShip5");
            HumanShipSprite6 = Content.Load<Texture2D>(@"Sprites\HumanShip6");

            AlienShipSprite1 = Content.Load<Texture2D>(@"Sprites\AlienShip1");
            AlienShipSprite2 = Content.Load<Texture2D>(@"Sprites\AlienShip2");

            PlasmaEnergyBarSprite = Content.Load<Texture2D>(@"Sprites\PlasmaEnergyBar");
            PlasmaEnergySprite = Content.Load<Texture2D>(@"Sprites\PlasmaEnergy");
            HealthBarSprite = Content.Load<Texture2D>(@"Sprites\HealthBar");
            HealthSprite = Content.Load<Texture2D>(@"Sprites\Health");
            WavesSheetSprite = Content.Load<Texture2D>(@"Sprites\WavesSheet");

            MenuBackgroundSprite = Content.Load<Texture2D>(@"Sprites\Menu\BackgroundInterface");
            LogoSprite = Content.Load<Texture2D>(@"Sprites\Menu\Logo");
            ArrowSprite = Content.Load<Texture2D>(@"Sprites\Menu\Arrow");
            MainMenuSprite = Content.Load<Texture2D>(@"Sprites\Menu\MainMenu");
            InstructionsSprite = Content.Load<Texture2D>(@"Sprites\Menu\Instructions");
            CreditsSprite = Content.Load<Texture2D>(@"Sprites\Menu\Credits");
            PromotionSprite = Content.Load<Texture2D>(@"Sprites\Menu\Promotion");
            PauseSprite = Content.Load<Texture2D>(@"Sprites\Menu\Pause");
            TrialFinishedSprite = Content.Load<Texture2D>(@"Sprites\Menu\TrialEnd");
            GameUnfinishedSprite = Content.Load<Texture2D>(@"Sprites\Menu\GameIncomplete");
            GameFinishedSprite = Content.Load<Texture2D>(@"Sprites\Menu\GameComplete");
            PressStartSprite = Content.Load<Texture2D>(@"Sprites\Menu\PressStart");

            // The cue is looked up by its sound-bank name and started at once, so the music plays
            // from the first frame whether a menu or the game is showing.
            Track1 = soundBank.GetCue("Track");
            Track1.Play();

            // The gun gets its texture size as a Point. This and every framework constructor below
            // must stay after the texture loads.
            UserPlasmaGun = new UserControlledPlasmaGun(ScreenDimensions, ScreenSafeZone,
                new Point(PlasmaGunSprite.Width, PlasmaGunSprite.Height));
            WaveManager = new ActionManager(ScreenDimensions, ScreenSafeZone);
            GameController = new GameControl(ScreenDimensions, ScreenSafeZone);

            // Seven sizes, one per flash sprite, passed in the same order as the FlashSprite
            // fields, which is also the order of Flash.SpriteType 1 to 7.
            Flashes = new FlashFramework(
                new Point(FlashSprite1.Width, FlashSprite1.Height),
                new Point(FlashSprite2.Width, FlashSprite2.Height),
                new Point(FlashSprite3.Width, FlashSprite3.Height),
                new Point(FlashSprite4.Width, FlashSprite4.Height),
                new Point(FlashSprite5.Width, FlashSprite5.Height),
                new Point(FlashSprite6.Width, FlashSprite6.Height),
                new Point(FlashSprite7.Width, FlashSprite7.Height));
            
            PlasmaBalls = new PlasmaBallFramework(new Point(PlasmaBallSprite.Width, PlasmaBallSprite.Height));
            Smokes = new SmokeFramework(
                new Point(SmokeSprite1.Width, SmokeSprite1.Height),
                new Point(SmokeSprite2.Width, SmokeSprite2.Height));

            Fires = new FireFramework(
                new Point(FireSprite1.Width, FireSprite1.Height),
                new Point(FireSprite2.Width, FireSprite2.Height));

            // Six sizes in SpriteType order, matching the switch in Draw.
            HumanShips = new HumanShipFramework(
                new Point(HumanShipSprite1.Width, HumanShipSprite1.Height),
                new Point(HumanShipSprite2.Width, HumanShipSprite2.Height),
                new Point(HumanShipSprite3.Width, HumanShipSprite3.Height),
                new Point(HumanShipSprite4.Width, HumanShipSprite4.Height),
                new Point(HumanShipSprite5.Width, HumanShipSprite5.Height),
                new Point(HumanShipSprite6.Width, HumanShipSprite6.Height));

            AlienShips = new AlienShipFramework(
                new Point(AlienShipSprite1.Width, AlienShipSprite1.Height),
                new Point(AlienShipSprite2.Width, AlienShipSprite2.Height));

            ShockWaves = new ShockWaveFramework(
                new Point(ShockWaveSprite1.Width, ShockWaveSprite1.Height),
                new Point(ShockWaveSprite2.Width, ShockWaveSprite2.Height));

            Bullets = new BulletFramework(
                new Point(BulletSprite1.Width, BulletSprite1.Height),
                new Point(BulletSprite2.Width, BulletSprite2.Height),
                new Point(BulletSprite3.Width, BulletSprite3.Height));

            Rockets = new RocketFramework(
                new Point(DirectedRocketSprite.Width, DirectedRocketSprite.Height),
                new Point(HomingRocketSprite.Width, HomingRocketSprite.Height));

            // This framework is built without any sprite size, unlike the others.
            NonDirectedParticles = new NonDirectedParticleFramework();
            DirectedParticles = new DirectedParticleFramework(
                new Point(DirectedParticleSprite.Width, DirectedParticleSprite.Height));

            // Reality is given the sound bank so code that holds only Reality can also reach the
            // cues.
            CurrentReality = new Reality(ScreenDimensions, ScreenSafeZone);
            CurrentReality.soundBank = soundBank;

            // These are static assignments: each PlasmaBall, HumanShip, Rocket and AlienShip
            // reaches this one Reality through its class, not through a per-instance field.
            PlasmaBall.CurrentReality = CurrentReality;
            HumanShip.CurrentReality = CurrentReality;
            Rocket.CurrentReality = CurrentReality;
            AlienShip.CurrentReality = CurrentReality;

            // Reality keeps a reference to every subsystem, so its collision methods and anything
            // holding Reality can reach all of them.
            CurrentReality.GameController = GameController;
            CurrentReality.WaveManager = WaveManager;
            CurrentReality.UserPlasmaGun = UserPlasmaGun;
            CurrentReality.Flashes = Flashes;
            CurrentReality.PlasmaBalls = PlasmaBalls;
            CurrentReality.Fires = Fires;
            CurrentReality.Smokes = Smokes;
            CurrentReality.HumanShips = HumanShips;
            CurrentReality.AlienShips = AlienShips;
            CurrentReality.ShockWaves = ShockWaves;
            CurrentReality.Bullets = Bullets;
            CurrentReality.Rockets = Rockets;
            CurrentReality.NonDirectedParticles = NonDirectedParticles;
            CurrentReality.DirectedParticles = DirectedParticles;

            // Back-references close the loop, so each subsystem can reach the others through
            // Reality. All of this wiring is done before the first Update runs.
            GameController.CurrentReality = CurrentReality;
            WaveManager.CurrentReality = CurrentReality;
            UserPlasmaGun.CurrentReality = CurrentReality;
            Flashes.CurrentReality = CurrentReality;
            PlasmaBalls.CurrentReality = CurrentReality;
            Fires.CurrentReality = CurrentReality;
            Smokes.CurrentReality = CurrentReality;
            HumanShips.CurrentReality = CurrentReality;
            AlienShips.CurrentReality = CurrentReality;
            ShockWaves.CurrentReality = CurrentReality;
            Bullets.CurrentReality = CurrentReality;
            Rockets.CurrentReality = CurrentReality;
            NonDirectedParticles.CurrentReality = CurrentReality;
            DirectedParticles.CurrentReality = CurrentReality;
        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Advances one frame: controller input always, the game world only in game mode, then the
        /// controller's own update and the audio engine.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Quit is tested before this frame's input is read, so a quit raised during one frame
            // exits at the start of the next. Exit only requests the end, so the rest of this
            // Update still runs.
            if (GameController.Quit) { this.Exit(); }
            GameController.ManageGamePadInput();

            // While GameMode is false, as in the menus, nothing in the game world moves or
            // collides; only the controller and audio keep updating.
            if (GameController.GameMode)
            {
                // Pad input reaches the gun only while it is alive, but the gun's own update still
                // runs every game frame.
                if (UserPlasmaGun.IsAlive)                  { UserPlasmaGun.ManageInputGamePad(); }
                UserPlasmaGun.Update();
                // Every framework moves before any collision test, so the collision passes below
                // all see positions from this same frame.
                WaveManager.Update();
                HumanShips.Update();
                AlienShips.Update();
                Flashes.Update();
                ShockWaves.Update();
                Fires.Update();
                Smokes.Update();
                NonDirectedParticles.Update();
                DirectedParticles.Update();
                Bullets.Update();
                Rockets.Update();
                PlasmaBalls.Update();

                // Collision passes run in a fixed order. Wall checks for particles, projectiles
                // and ships come first, then hits on the gun, then hits on alien ships, and last
                // plasma balls against human ships and rockets.
                CurrentReality.ManageParticlesVSWallCollisions();
                CurrentReality.ManageProjectilesVSWallCollisions();
                CurrentReality.ManageShipsVSWallCollisions();
                CurrentReality.ManageBulletsVSPlasmaGunCollisions();
                CurrentReality.ManageRocketsVSPlasmaGunCollisions();
                CurrentReality.ManageAlienShipsVSPlasmaGunCollisions();
                CurrentReality.ManageBulletsVSAlienShipsCollisions();
                CurrentReality.ManageRocketsVSAlienShipsCollisions();
                CurrentReality.ManagePlasmaBallsVSHumanShipsCollisions();
                CurrentReality.ManagePlasmaBallsVSRocketsCollisions();
            }

            // Runs in every mode and after the simulation, so any screen change it makes shows
            // from the next Draw.
            GameController.Update();

            // XACT needs the engine updated every frame for cues to keep playing.
            audioEngine.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// Chooses one screen to draw per frame; in game mode it draws the world back to front,
        /// then the HUD.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // A single Begin with default settings draws sprites in call order, so each later Draw
            // call appears on top of earlier ones.
            spriteBatch.Begin();
            // Screens go by priority. The logo comes first, then the press-start image while
            // HasGamePad is false, then the menus, then the game. If none applies, nothing is
            // drawn between Begin and End.
            if (GameController.CurrentMenu == GameControl.Menus.LOGO)
            {
                spriteBatch.Draw(MenuBackgroundSprite, GameController.MenuBackgroundDestinationRectangle, Color.White);
                spriteBatch.Draw(LogoSprite, ScreenSafeZone, Color.White);
            }
            else if (!GameController.HasGamePad)
            {
                // Shown whenever HasGamePad is false and the logo is not up, even if MenuMode or
                // GameMode is also set.
                spriteBatch.Draw(MenuBackgroundSprite, GameController.MenuBackgroundDestinationRectangle, Color.White);
                spriteBatch.Draw(PressStartSprite, ScreenSafeZone, Color.White);
            }
            else if (GameController.MenuMode)
            {
                spriteBatch.Draw(MenuBackgroundSprite, GameController.MenuBackgroundDestinationRectangle, Color.White);

                // Menu values without a case here leave only the menu background; LOGO never
                // reaches this switch because it is handled above.
                switch(GameController.CurrentMenu)
                {
                    case GameControl.Menus.MAINMENU:
                        spriteBatch.Draw(MainMenuSprite, ScreenSafeZone, Color.White);
                        break;
                    case GameControl.Menus.CREDITS:
                        spriteBatch.Draw(CreditsSprite, ScreenSafeZone, Color.White);
                        break;
                     case GameControl.Menus.PROMOTION:
                        spriteBatch.Draw(PromotionSprite, ScreenSafeZone, Color.White);
                        break;
                    case GameControl.Menus.INSTRUCTIONS:
                        spriteBatch.Draw(InstructionsSprite, ScreenSafeZone, Color.White);
                        break;
                    case GameControl.Menus.PAUSE:
                        spriteBatch.Draw(PauseSprite, ScreenSafeZone, Color.White);
                        break;
                    case GameControl.Menus.GAMEINCOMPLETE:
                        spriteBatch.Draw(GameUnfinishedSprite, ScreenSafeZone, Color.White);
                        break;
                    case GameControl.Menus.TRIALCOMPLETE:
                        spriteBatch.Draw(TrialFinishedSprite, ScreenSafeZone, Color.White);
                        break;
                    case GameControl.Menus.GAMECOMPLETE:
                        spriteBatch.Draw(GameFinishedSprite, ScreenSafeZone, Color.White);
                        break;
                        
                }

                // The arrow is drawn after the menu image so it sits on top of it, at a rectangle
                // the controller supplies.
                if (GameController.ArrowActive)             { spriteBatch.Draw(ArrowSprite, GameController.ArrowDestinationRectangle, Color.White); }
            }
            else if (GameController.GameMode)
            {
                // The layers go background, gun, ships and projectiles, then particles, smoke,
                // fire, flashes and shock waves, then the wave banner and bars. Each group covers
                // the ones drawn before it.
                spriteBatch.Draw(BackgroundSprite, BackgroundRectangle, Color.White);

                if (UserPlasmaGun.IsAlive)
                {
                    // Refreshes the gun's Drawing fields just before they are read, so the gun's
                    // on-screen pose is computed here in Draw.
                    UserPlasmaGun.UpdateDrawingProperties();
                    spriteBatch.Draw(PlasmaGunSprite, UserPlasmaGun.DrawingDestinationRectangle,
                       UserPlasmaGun.DrawingSourceRectangle, Color.White, UserPlasmaGun.DrawingRotation,
                       UserPlasmaGun.DrawingOrigin, SpriteEffects.None, 0);

                    // The charging ball is drawn after the gun so it shows over it, in the colour
                    // the gun supplies.
                    if (UserPlasmaGun.IsCharging)
                    {
                        spriteBatch.Draw(PlasmaBallSprite, UserPlasmaGun.PlasmaBallDrawingDestinationRectangle, UserPlasmaGun.PlasmaBallDrawingColor);
                    }
                }

                // Slots can be null, so the walk counts only filled slots and stops once it has
                // met ActiveHumanShips of them. With slots [A, null, B] and a count of 2 it visits
                // indices 0, 1 and 2 and stops. It relies on the count matching the filled slots;
                // a count of 0 draws nothing.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != HumanShips.ActiveHumanShips)
                {
                    CurrentHumanShip = HumanShips.HumanShipList[ObjectCounter];
                    if (CurrentHumanShip != null)
                    {
                        // Asks for slot ObjectCounter's drawing data; the Drawing fields read
                        // below are shared by all slots, so they must be used before the next slot
                        // is asked for.
                        HumanShips.GetDrawingProperties(ObjectCounter);

                        // A SpriteType outside 1 to 6 draws nothing but the slot still counts
                        // toward ObjectsCounted, so the walk still ends.
                        switch (CurrentHumanShip.SpriteType)
                        {
                            case 1:
                                spriteBatch.Draw(HumanShipSprite1, HumanShips.DrawingDestinationRectangle,
                                    HumanShips.DrawingSourceRectangle, HumanShips.DrawingColor,
                                    HumanShips.DrawingRotation, HumanShips.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 2:
                                spriteBatch.Draw(HumanShipSprite2, HumanShips.DrawingDestinationRectangle,
                                    HumanShips.DrawingSourceRectangle, HumanShips.DrawingColor,
                                    HumanShips.DrawingRotation, HumanShips.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 3:
                                spriteBatch.Draw(HumanShipSprite3, HumanShips.DrawingDestinationRectangle,
                                    HumanShips.DrawingSourceRectangle, HumanShips.DrawingColor,
                                    HumanShips.DrawingRotation, HumanShips.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 4:
                                spriteBatch.Draw(HumanShipSprite4, HumanShips.DrawingDestinationRectangle,
                                    HumanShips.DrawingSourceRectangle, HumanShips.DrawingColor,
                                    HumanShips.DrawingRotation, HumanShips.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 5:
                                spriteBatch.Draw(HumanShipSprite5, HumanShips.DrawingDestinationRectangle,
                                    HumanShips.DrawingSourceRectangle, HumanShips.DrawingColor,
                                    HumanShips.DrawingRotation, HumanShips.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 6:
                                spriteBatch.Draw(HumanShipSprite6, HumanShips.DrawingDestinationRectangle,
                                    HumanShips.DrawingSourceRectangle, HumanShips.DrawingColor,
                                    HumanShips.DrawingRotation, HumanShips.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                        }
                        ObjectsCounted++;
                    }
                    ObjectCounter++;
                }

                // Same slot walk as for human ships. Rockets use the framework's rectangle,
                // rotation and origin but are always drawn with White, not a framework colour.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != Rockets.ActiveRockets)
                {
                    CurrentRocket = Rockets.RocketList[ObjectCounter];
                    if (CurrentRocket != null)
                    {
                        Rockets.GetDrawingProperties(ObjectCounter);

                        switch(CurrentRocket.SpriteType)
                        {
                            case 1: 
                                spriteBatch.Draw(DirectedRocketSprite, Rockets.DrawingDestinationRectangle,
                                    Rockets.DrawingSourceRectangle, Color.White,
                                    Rockets.DrawingRotation, Rockets.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 2:
                                spriteBatch.Draw(HomingRocketSprite, Rockets.DrawingDestinationRectangle,
                                   Rockets.DrawingSourceRectangle, Color.White,
                                   Rockets.DrawingRotation, Rockets.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                        }
                        ObjectsCounted++;
                    }
                    ObjectCounter++;
                }

                // Same slot walk; bullets are tinted and rotated by the framework's Drawing
                // fields, with SpriteType 1 to 3 picking the texture.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != Bullets.ActiveBullets)
                {
                    CurrentBullet = Bullets.BulletList[ObjectCounter];
                    if (CurrentBullet != null)
                    {
                        Bullets.GetDrawingProperties(ObjectCounter);

                        switch (CurrentBullet.SpriteType)
                        {
                            case 1:
                                spriteBatch.Draw(BulletSprite1, Bullets.DrawingDestinationRectangle,
                                   Bullets.DrawingSourceRectangle, Bullets.DrawingColor,
                                   Bullets.DrawingRotation, Bullets.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 2:
                                spriteBatch.Draw(BulletSprite2, Bullets.DrawingDestinationRectangle,
                                   Bullets.DrawingSourceRectangle, Bullets.DrawingColor,
                                   Bullets.DrawingRotation, Bullets.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 3:
                                spriteBatch.Draw(BulletSprite3, Bullets.DrawingDestinationRectangle,
                                   Bullets.DrawingSourceRectangle, Bullets.DrawingColor,
                                   Bullets.DrawingRotation, Bullets.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                        }
                        ObjectsCounted++;
                    }
                    ObjectCounter++;
                }

                // Same slot walk; plasma balls use only the destination rectangle, with no
                // rotation and no tint.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != PlasmaBalls.ActivePlasmaBalls)
                {
                    CurrentPlasmaBall = PlasmaBalls.PlasmaBallList[ObjectCounter];
                    if (CurrentPlasmaBall != null)
                    {
                        PlasmaBalls.GetDrawingProperties(ObjectCounter);
                        spriteBatch.Draw(PlasmaBallSprite, PlasmaBalls.DrawingDestinationRectangle, Color.White);
                        ObjectsCounted++;
                    }
                    ObjectCounter++;
                }

                // Same slot walk; alien ships are picked by AlienShipType rather than SpriteType
                // and drawn unrotated and untinted.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != AlienShips.ActiveAlienShips)
                {
                    CurrentAlienShip = AlienShips.AlienShipList[ObjectCounter];
                    if (CurrentAlienShip != null)
                    {
                        AlienShips.GetDrawingProperties(ObjectCounter);

                        switch(CurrentAlienShip.AlienShipType)
                        {
                            case 1:
                                spriteBatch.Draw(AlienShipSprite1, AlienShips.DrawingDestinationRectangle, Color.White);
                                break;
                            case 2:
                                spriteBatch.Draw(AlienShipSprite2, AlienShips.DrawingDestinationRectangle, Color.White);
                                break;
                        }
                        ObjectsCounted++;
                    }

                    ObjectCounter++;
                }

                // Same slot walk. Both kinds share one texture: plasma particles are tinted
                // LawnGreen, the rest drawn with White, which leaves the texture's own colours.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != NonDirectedParticles.ActiveNonDirectedParticles)
                {
                    CurrentNonDirectedParticle = NonDirectedParticles.NonDirectedParticleList[ObjectCounter];
                    if (CurrentNonDirectedParticle != null)
                    {
                        NonDirectedParticles.GetDrawingProperties(ObjectCounter);

                        if (CurrentNonDirectedParticle.IsPlasmaParticle)
                        {
                            spriteBatch.Draw(NonDirectedParticleSprite, NonDirectedParticles.DrawingDestinationRectangle, Color.LawnGreen);
                        }
                        else
                        {
                            spriteBatch.Draw(NonDirectedParticleSprite, NonDirectedParticles.DrawingDestinationRectangle, Color.White);
                        }
                        ObjectsCounted++;
                    }

                    ObjectCounter++;
                }

                // Same slot walk and colour rule as above, but drawn with the framework's source
                // rectangle, rotation and origin.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != DirectedParticles.ActiveDirectedParticles)
                {
                    CurrentDirectedParticle = DirectedParticles.DirectedParticleList[ObjectCounter];
                    if (CurrentDirectedParticle != null)
                    {
                        DirectedParticles.GetDrawingProperties(ObjectCounter);

                        if (CurrentDirectedParticle.IsPlasmaParticle)
                        {
                            spriteBatch.Draw(DirectedParticleSprite,DirectedParticles.DrawingDestinationRectangle, 
                                DirectedParticles.DrawingSourceRectangle, Color.LawnGreen,
                                DirectedParticles.DrawingRotation, DirectedParticles.DrawingOrigin, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.Draw(DirectedParticleSprite, DirectedParticles.DrawingDestinationRectangle,
                                DirectedParticles.DrawingSourceRectangle, Color.White,
                                DirectedParticles.DrawingRotation, DirectedParticles.DrawingOrigin, SpriteEffects.None, 0);
                        }
                        ObjectsCounted++;
                    }

                    ObjectCounter++;
                }

                // Unlike the null-checked walks, this one tests IsActive, so every slot it visits
                // must hold a Smoke object. Inactive smokes are skipped and not counted, and the
                // walk stops after ActiveSmokes active ones.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != Smokes.ActiveSmokes)
                {
                    CurrentSmoke = Smokes.SmokeList[ObjectCounter];
                    if (CurrentSmoke.IsActive)
                    {
                        Smokes.GetDrawingProperties(ObjectCounter);

                        switch (CurrentSmoke.SpriteType)
                        {
                            case 1: 
                                spriteBatch.Draw(SmokeSprite1, Smokes.DrawingDestinationRectangle,
                                    Smokes.DrawingSourceRectangle, Smokes.DrawingColor,
                                    Smokes.DrawingRotation, Smokes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 2:
                                spriteBatch.Draw(SmokeSprite2, Smokes.DrawingDestinationRectangle,
                                   Smokes.DrawingSourceRectangle, Smokes.DrawingColor,
                                   Smokes.DrawingRotation, Smokes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                        }
                        ObjectsCounted++;
                    }

                    ObjectCounter++;
                }

                // Same IsActive walk as for smoke, so every visited FireList slot must hold a
                // Fire; type 1 or 2 picks the texture.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != Fires.ActiveFires)
                {
                    CurrentFire = Fires.FireList[ObjectCounter];
                    if (CurrentFire.IsActive)
                    {
                        Fires.GetDrawingProperties(ObjectCounter);

                        switch (CurrentFire.SpriteType)
                        {
                            case 1:
                                spriteBatch.Draw(FireSprite1, Fires.DrawingDestinationRectangle,
                                    Fires.DrawingSourceRectangle, Fires.DrawingColor,
                                    Fires.DrawingRotation, Fires.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 2:
                                spriteBatch.Draw(FireSprite2, Fires.DrawingDestinationRectangle,
                                   Fires.DrawingSourceRectangle, Fires.DrawingColor,
                                   Fires.DrawingRotation, Fires.DrawingOrigin, SpriteEffects.None, 0);
                                break;   
                        }
                        ObjectsCounted++;
                    }
                    ObjectCounter++;
                }

                // Same null-checked walk; flash types 1 to 6 use the full rotated overload, type 7
                // only the rectangle and the framework's colour.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != Flashes.ActiveFlashes)
                {
                    CurrentFlash = Flashes.FlashList[ObjectCounter];
                    if (CurrentFlash != null)
                    {
                        Flashes.GetDrawingProperties(ObjectCounter);

                        switch(CurrentFlash.SpriteType)
                        {
                            case 1:
                                spriteBatch.Draw(FlashSprite1, Flashes.DrawingDestinationRectangle,
                                    Flashes.DrawingSourceRectangle, Flashes.DrawingColor,
                                    Flashes.DrawingRotation, Flashes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 2:
                                spriteBatch.Draw(FlashSprite2, Flashes.DrawingDestinationRectangle,
                                   Flashes.DrawingSourceRectangle, Flashes.DrawingColor,
                                   Flashes.DrawingRotation, Flashes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 3:
                                spriteBatch.Draw(FlashSprite3, Flashes.DrawingDestinationRectangle,
                                   Flashes.DrawingSourceRectangle, Flashes.DrawingColor,
                                   Flashes.DrawingRotation, Flashes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 4:
                                spriteBatch.Draw(FlashSprite4, Flashes.DrawingDestinationRectangle,
                                   Flashes.DrawingSourceRectangle, Flashes.DrawingColor,
                                   Flashes.DrawingRotation, Flashes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 5:
                                spriteBatch.Draw(FlashSprite5, Flashes.DrawingDestinationRectangle,
                                   Flashes.DrawingSourceRectangle, Flashes.DrawingColor,
                                   Flashes.DrawingRotation, Flashes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 6:
                                spriteBatch.Draw(FlashSprite6, Flashes.DrawingDestinationRectangle,
                                   Flashes.DrawingSourceRectangle, Flashes.DrawingColor,
                                   Flashes.DrawingRotation, Flashes.DrawingOrigin, SpriteEffects.None, 0);
                                break;
                            case 7:
                                spriteBatch.Draw(FlashSprite7, Flashes.DrawingDestinationRectangle, Flashes.DrawingColor);
                                break;
                        }
                        ObjectsCounted++;
                    }
                    ObjectCounter++;
                }
                
                // Same null-checked walk; both shock-wave types are drawn unrotated at the
                // framework's rectangle with its tint.
                ObjectCounter = 0;
                ObjectsCounted = 0;
                while (ObjectsCounted != ShockWaves.ActiveShockWaves)
                {
                    CurrentShockWave = ShockWaves.ShockWaveList[ObjectCounter];
                    if (CurrentShockWave != null)
                    {
                        ShockWaves.GetDrawingProperties(ObjectCounter);

                        switch (CurrentShockWave.SpriteType)
                        {
                            case 1:
                                spriteBatch.Draw(ShockWaveSprite1, ShockWaves.DrawingDestinationRectangle, ShockWaves.DrawingColor);
                                break;
                            case 2:
                                spriteBatch.Draw(ShockWaveSprite2, ShockWaves.DrawingDestinationRectangle, ShockWaves.DrawingColor);
                                break;
                        }
                        ObjectsCounted++;
                    }
                    ObjectCounter++;
                }

                // The banner is a part of the waves sheet picked by WaveSourceRectangle, drawn
                // only while the wave manager reports an incoming wave.
                if (WaveManager.NewWaveIncoming)
                {
                    spriteBatch.Draw(WavesSheetSprite, 
                        WaveManager.WaveDestinationRectangle, 
                        WaveManager.WaveSourceRectangle, 
                        Color.White);
                }

                // The bars are drawn last, over everything, and outside the IsAlive test, so they
                // still show after the gun dies. Each frame is drawn before its fill so the fill
                // appears on top.
                spriteBatch.Draw(PlasmaEnergyBarSprite, UserPlasmaGun.PlasmaEnergyBarRectangle, Color.White);
                spriteBatch.Draw(PlasmaEnergySprite, UserPlasmaGun.PlasmaEnergyRectangle, Color.White);
                spriteBatch.Draw(HealthBarSprite, UserPlasmaGun.HealthBarRectangle, Color.White);
                spriteBatch.Draw(HealthSprite, UserPlasmaGun.HealthRectangle, Color.White);
            }
            // End sends the batched sprites to the device; base.Draw then lets any drawable
            // components draw.
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
