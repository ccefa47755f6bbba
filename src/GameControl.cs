/*
 * Runs the game's screen flow as a state machine over the Menus values and the GameMode and
 * MenuMode flags, driven each frame by gamepad and keyboard input and by the frame timers in
 * Update. The input handlers read the device state and act only on the first frame a button or
 * direction is held, using the ButtonPressed and ArrowMoving latches. When they act, they switch
 * CurrentMenu, play a sound cue through CurrentReality and move the selection arrow through
 * UpdateArrowRectangle. Starting a run goes through StartGame, which resets the world held by
 * CurrentReality. The constructor does not set CurrentReality, so it must be assigned before
 * StartGame or the input handlers run. The menu option positions start as fractions of the safe
 * zone and the constructor turns them into pixels once.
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
    /// The screen size is baked into pixel fields at construction, so a changed resolution needs a
    /// new instance.
    /// </summary>
    class GameControl
    {
        /// <summary>
        /// Screens the controller can show. Update moves LOGO on to MAINMENU by timer and enters
        /// GAMEINCOMPLETE after the player's death; the other transitions shown here come from the
        /// input handlers.
        /// </summary>
        public enum Menus
        {
            LOGO,
            MAINMENU,
            CREDITS,
            PROMOTION,
            INSTRUCTIONS,
            PAUSE,
            GAMEINCOMPLETE,
            TRIALCOMPLETE,
            GAMECOMPLETE
        }
        /// <summary>
        /// Counted in Update calls, so 180 equals three seconds only when Update runs 60 times a
        /// second.
        /// </summary>
        public const int UserDeathTime = 180; //3 seconds to display points and fade
        /// <summary>
        /// Counted with the same TimeCounter as the death delay.
        /// </summary>
        public const int LogoTime = 180; // 3 seconds
        /// <summary>
        /// Fraction of the safe zone used for both arrow width and height, so the arrow's shape
        /// follows the zone's: a 1000x600 zone gives a 200x120 arrow.
        /// </summary>
        public const float ArrowSizePercentageH = .2f;
        /// <summary>
        /// Not set by the constructor; must be assigned before StartGame or any input handler runs.
        /// </summary>
        public Reality CurrentReality;

        public Point ScreenDimensions;
        public Rectangle ScreenSafeZone;
        /// <summary>
        /// Becomes true only when GetControlIndex sees Start or A on a connected pad. It falls back
        /// to false when that pad disconnects, which makes ManageGamePadInput search again.
        /// </summary>
        public bool HasGamePad;
        /// <summary>
        /// Only meaningful while HasGamePad is true.
        /// </summary>
        public PlayerIndex GamePadIndex;
        public GamePadState CurrentGamePadState;
        public KeyboardState CurrentKeyboardState;
        /// <summary>
        /// Edge latch for confirm, back and pause presses. It is set on the frame an action fires
        /// and cleared only on a frame with none of the watched buttons down, so a held button
        /// triggers once. The gamepad handler, the keyboard handler and the pad search all share
        /// it.
        /// </summary>
        public bool ButtonPressed;
        /// <summary>
        /// Same latch for up and down navigation, so a held stick or key moves the arrow one step,
        /// not one step per frame.
        /// </summary>
        public bool ArrowMoving;
        /// <summary>
        /// Frame counter shared by the logo timer and the post-death timer in Update. StartGame and
        /// the logo transition reset it to 0.
        /// </summary>
        public int TimeCounter;

        /// <summary>
        /// Every transition in this class sets GameMode and MenuMode together as opposites; Update
        /// checks GameMode first.
        /// </summary>
        public bool GameMode;
        public bool MenuMode;
        /// <summary>
        /// Only set by the main-menu quit option; nothing here reads it, so the caller must poll
        /// it.
        /// </summary>
        public bool Quit;

        public Menus CurrentMenu;
        /// <summary>
        /// Turned on whenever MAINMENU or PAUSE is entered and off for screens without selectable
        /// options.
        /// </summary>
        public bool ArrowActive;
        /// <summary>
        /// Index of the highlighted option: 0 to 2 on MAINMENU and 0 to 1 on PAUSE. It is reset to
        /// 0 on entering either menu.
        /// </summary>
        public byte CurrentArrowSelection;
        /// <summary>
        /// These seven position fields start as fractions of the safe zone and become pixel offsets
        /// in the constructor. The X value marks where the arrow's right edge goes, and each Y is
        /// the row the arrow is centered on.
        /// </summary>
        public float MainMenuOptionPositionX = .222f;
        public float MainMenuOption1PositionY = .3657f;
        public float MainMenuOption2PositionY = .587f;
        public float MainMenuOption3PositionY = .797f;
        public float PauseOptionPositionX = .31f;
        public float PauseOption1PositionY = .383f;
        public float PauseOption2PositionY = .658f;
        /// <summary>
        /// Width and height are fixed at construction; only X and Y change later, in
        /// UpdateArrowRectangle.
        /// </summary>
        public Rectangle ArrowDestinationRectangle;
        /// <summary>
        /// Covers the full screen, not just the safe zone.
        /// </summary>
        public Rectangle MenuBackgroundDestinationRectangle;


        /// <summary>
        /// Takes the full screen size and the title-safe region. The safe zone alone sets the arrow
        /// size and the option positions.
        /// </summary>
        public GameControl(Point ScreenDimensions, Rectangle ScreenSafeZone)
        {
            this.ScreenDimensions = ScreenDimensions;
            this.ScreenSafeZone = ScreenSafeZone;
            // Each size is truncated toward zero: a 1152x648 zone gives 230.4 and 129.6, so the
            // arrow is 230x129.
            this.ArrowDestinationRectangle = new Rectangle(0, 0, (int)(ScreenSafeZone.Width * ArrowSizePercentageH), (int)(ScreenSafeZone.Height * ArrowSizePercentageH));
            this.MenuBackgroundDestinationRectangle = new Rectangle(0, 0, ScreenDimensions.X, ScreenDimensions.Y);

            this.HasGamePad = false;

            // Scales each fraction to pixels in place, e.g. 0.222 of a 1000-pixel-wide zone
            // becomes 222. These lines must run exactly once per instance or the positions would
            // be scaled twice.
            this.MainMenuOptionPositionX *= ScreenSafeZone.Width;
            this.MainMenuOption1PositionY *= ScreenSafeZone.Height;
            this.MainMenuOption2PositionY *= ScreenSafeZone.Height;
            this.MainMenuOption3PositionY *= ScreenSafeZone.Height;

            this.PauseOptionPositionX *= ScreenSafeZone.Width;
            this.PauseOption1PositionY *= ScreenSafeZone.Height;
            this.PauseOption2PositionY *= ScreenSafeZone.Height;
            
            // Starts on the logo screen with no arrow; Update counts the logo time up from
            // TimeCounter's default of 0.
            this.MenuMode = true;
            this.GameMode = false;
            this.CurrentMenu = Menus.LOGO;
            this.ArrowActive = false;
            this.CurrentArrowSelection = 0;
            this.Quit = false;
        }

        /// <summary>
        /// Prepares a new run. It calls Reset on each world collection, refills the player's gun
        /// and rewinds the wave manager to wave 1. The INSTRUCTIONS confirm calls it before
        /// GameMode is turned on.
        /// </summary>
        public void StartGame()
        {
            this.CurrentReality.AlienShips.Reset();
            this.CurrentReality.Bullets.Reset();
            this.CurrentReality.Fires.Reset();
            this.CurrentReality.Flashes.Reset();
            this.CurrentReality.HumanShips.Reset();
            this.CurrentReality.PlasmaBalls.Reset();
            this.CurrentReality.Rockets.Reset();
            this.CurrentReality.ShockWaves.Reset();
            this.CurrentReality.Smokes.Reset();
            this.CurrentReality.NonDirectedParticles.Reset();
            this.CurrentReality.DirectedParticles.Reset();
            // Clears the shared counter so the post-death delay in Update starts from 0.
            this.TimeCounter = 0;

            this.CurrentReality.UserPlasmaGun.PlasmaEnergy = UserControlledPlasmaGun.MaxPlasmaEnergy;
            this.CurrentReality.UserPlasmaGun.Health = UserControlledPlasmaGun.MaxHealth;
            this.CurrentReality.UserPlasmaGun.IsCharging = false;
            this.CurrentReality.UserPlasmaGun.IsAlive = true;

            // UpdateDrawingProperties is called last so that it runs after the wave number,
            // counter and incoming flag are set.
            this.CurrentReality.WaveManager.CurrentWave = 1;
            this.CurrentReality.WaveManager.TimeCounter = 300;
            this.CurrentReality.WaveManager.NewWaveIncoming = true;
            this.CurrentReality.WaveManager.UpdateDrawingProperties();
        }

        /// <summary>
        /// Searches pads One through Four in order for one that is connected and has Start or A
        /// down, and claims the first match as the controlling pad. On a match ButtonPressed is
        /// left true, so the same held button is not taken as a confirm on the next frame; with no
        /// match it ends false. If two pads press at once, the lower index wins.
        /// </summary>
        public void GetControlIndex()
        {
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; ++i)
            {
                // The state is overwritten for each pad, so after a failed search it holds pad
                // Four's state.
                this.CurrentGamePadState = GamePad.GetState(i);
                if (this.CurrentGamePadState.IsConnected && (this.CurrentGamePadState.IsButtonDown(Buttons.Start) || this.CurrentGamePadState.IsButtonDown(Buttons.A)))
                {
                    // The confirm cue gives feedback for the claiming press.
                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                    this.ButtonPressed = true;
                    this.GamePadIndex = i;
                    this.HasGamePad = true;
                    break;
                }
                else
                {
                    this.ButtonPressed = false;
                }
            }
        }

        /// <summary>
        /// Per-frame gamepad handler. With no claimed pad it only searches for one; with a pad it
        /// either watches for pause during play or drives the current menu. The logo screen returns
        /// before the search, so a pad can only be claimed once another screen is showing.
        /// </summary>
        public void ManageGamePadInput()
        {
            if (this.CurrentMenu == Menus.LOGO) { return; }
            if (this.HasGamePad)
            {
                // Only the claimed pad is read; other pads are ignored while a claim holds.
                this.CurrentGamePadState = GamePad.GetState(this.GamePadIndex);

                // A disconnect only drops the claim and leaves the mode alone. The next frame
                // falls through to GetControlIndex, so any pad can take over.
                if (!this.CurrentGamePadState.IsConnected)
                {
                    this.HasGamePad = false;
                }
                else if (this.GameMode)
                {
                    // During play only Start is watched; a frame without it clears the latch.
                    if (this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                    {
                        if (!this.ButtonPressed) 
                        {
                            this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                            // Stops rumble on the claimed pad so it does not carry on into the
                            // pause menu.
                            GamePad.SetVibration(GamePadIndex, 0, 0); //force vibration to stop

                            this.ButtonPressed = true;
                            this.GameMode = false;
                            this.MenuMode = true;
                            this.ArrowActive = true;
                            this.CurrentArrowSelection = 0;
                            this.CurrentMenu = Menus.PAUSE;
                            // Must come after the CurrentMenu change, because UpdateArrowRectangle
                            // picks its layout by CurrentMenu.
                            this.UpdateArrowRectangle();
                        }
                    }
                    else
                    {
                        this.ButtonPressed = false;
                    }
                }
                else
                {
                    switch (this.CurrentMenu)
                    {

                        case Menus.MAINMENU:
                            {
                                // Any upward tilt on either stick counts, however small, as does
                                // D-pad up. Up is tested first, so it wins when one input points
                                // up and another down.
                                if (this.CurrentGamePadState.ThumbSticks.Right.Y > 0 || this.CurrentGamePadState.ThumbSticks.Left.Y > 0 || this.CurrentGamePadState.IsButtonDown(Buttons.DPadUp))
                                {
                                    if (!this.ArrowMoving)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu2p");

                                        this.ArrowMoving = true;
                                        // Adding 2 mod 3 steps up with wrap: 0 goes to 2, 2 to 1
                                        // and 1 to 0.
                                        this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 2) % 3);
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else if (this.CurrentGamePadState.ThumbSticks.Right.Y < 0 || this.CurrentGamePadState.ThumbSticks.Left.Y < 0 || this.CurrentGamePadState.IsButtonDown(Buttons.DPadDown))
                                {
                                    if (!this.ArrowMoving)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu2p");

                                        this.ArrowMoving = true;
                                        // Steps down with wrap: 0 to 1, 1 to 2 and 2 back to 0.
                                        this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 1) % 3);
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else
                                {
                                    // Releasing every direction re-arms navigation for the next
                                    // press.
                                    this.ArrowMoving = false;
                                }

                                // Confirm is checked after navigation, so a move and a confirm in
                                // the same frame act on the new selection.
                                if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        // 0 opens the instructions and 1 the credits. 2 only
                                        // raises Quit for the caller and leaves the screen and
                                        // arrow as they are.
                                        switch (this.CurrentArrowSelection)
                                        {
                                            case 0:
                                                this.ArrowActive = false;
                                                this.CurrentMenu = Menus.INSTRUCTIONS;
                                                break;
                                            case 1:
                                                this.ArrowActive = false;
                                                this.CurrentMenu = Menus.CREDITS;
                                                break;
                                            case 2:
                                                this.Quit = true;
                                                break;
                                        }
                                    }
                                }
                                else if (this.CurrentGamePadState.IsButtonDown(Buttons.B) || this.CurrentGamePadState.IsButtonDown(Buttons.Back))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        this.ArrowActive = false;
                                        // Back returns to the logo screen, and Update's timer
                                        // brings the main menu back once TimeCounter equals
                                        // LogoTime.
                                        this.CurrentMenu = Menus.LOGO;
                                    }
                                }
                                else
                                {
                                    // Cleared only when neither confirm nor back is down, so
                                    // sliding from A to B while one is held fires nothing.
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                        // Credits and promotion form a loop: confirm on credits goes to promotion,
                        // and promotion goes on to the main menu or back to credits.
                        case Menus.CREDITS:
                            {
                                if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        this.CurrentMenu = Menus.PROMOTION;
                                    }
                                }
                                else
                                {
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                        case Menus.PROMOTION:
                            {
                                if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        // Each return to the main menu re-arms the arrow at option
                                        // 0 and moves it into place.
                                        this.ArrowActive = true;
                                        this.CurrentArrowSelection = 0;
                                        this.CurrentMenu = Menus.MAINMENU;
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else if (this.CurrentGamePadState.IsButtonDown(Buttons.B) || this.CurrentGamePadState.IsButtonDown(Buttons.Back))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        this.ArrowActive = false;
                                        this.CurrentMenu = Menus.CREDITS;
                                    }
                                }
                                else
                                {
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                        // The instructions screen is the way into play: confirm starts a new run.
                        case Menus.INSTRUCTIONS:
                            {
                                if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        // StartGame runs before the mode flags flip, so the world
                                        // is reset before the first game frame.
                                        this.StartGame();
                                        this.MenuMode = false;
                                        this.GameMode = true;
                                    }
                                }
                                else if (this.CurrentGamePadState.IsButtonDown(Buttons.B) || this.CurrentGamePadState.IsButtonDown(Buttons.Back))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        this.ArrowActive = true;
                                        this.CurrentArrowSelection = 0;
                                        this.CurrentMenu = Menus.MAINMENU;
                                    }
                                }
                                else
                                {
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                        // The pause menu has two options, so up and down both toggle the selection
                        // with (n+1) mod 2: 0 becomes 1 and 1 becomes 0.
                        case Menus.PAUSE:
                            {
                                if (this.CurrentGamePadState.ThumbSticks.Right.Y > 0 || this.CurrentGamePadState.ThumbSticks.Left.Y > 0 || this.CurrentGamePadState.IsButtonDown(Buttons.DPadUp))
                                {
                                    if (!this.ArrowMoving)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu2p");
                                        this.ArrowMoving = true;
                                        this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 1) % 2);
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else if (this.CurrentGamePadState.ThumbSticks.Right.Y < 0 || this.CurrentGamePadState.ThumbSticks.Left.Y < 0 || this.CurrentGamePadState.IsButtonDown(Buttons.DPadDown))
                                {
                                    if (!this.ArrowMoving)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu2p");
                                        this.ArrowMoving = true;
                                        this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 1) % 2);
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else
                                {
                                    this.ArrowMoving = false;
                                }

                                if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        // 0 resumes play without calling StartGame, so the run
                                        // goes on from where it paused. 1 leaves for the main
                                        // menu, and a later start from the instructions resets the
                                        // world.
                                        switch (this.CurrentArrowSelection)
                                        {
                                            case 0:
                                                this.GameMode = true;
                                                this.MenuMode = false;
                                                break;
                                            case 1:
                                                this.ArrowActive = true;
                                                this.CurrentArrowSelection = 0;
                                                this.CurrentMenu = Menus.MAINMENU;
                                                this.UpdateArrowRectangle();
                                                break;
                                        }
                                    }
                                }
                                else if (this.CurrentGamePadState.IsButtonDown(Buttons.B) || this.CurrentGamePadState.IsButtonDown(Buttons.Back))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        // Back also resumes the paused run, the same as option 0.
                                        this.GameMode = true;
                                        this.MenuMode = false;
                                    }
                                }
                                else
                                {
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                        // Entered from Update after the player's death; confirm returns to the
                        // main menu.
                        case Menus.GAMEINCOMPLETE:
                            {
                                if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        this.CurrentArrowSelection = 0;
                                        this.ArrowActive = true;
                                        this.CurrentMenu = Menus.MAINMENU;
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else
                                {
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                        // The trial test runs every frame before any button is read. Once the game
                        // is no longer a trial, the pause menu is set up through
                        // CurrentReality.GameController instead of through the fields of this
                        // instance.
                        case Menus.TRIALCOMPLETE:
                            {
                                if (!Guide.IsTrialMode)
                                {
                                    this.CurrentReality.GameController.GameMode = false;
                                    this.CurrentReality.GameController.MenuMode = true;
                                    this.CurrentReality.GameController.ArrowActive = true;
                                    this.CurrentReality.GameController.CurrentArrowSelection = 0;
                                    this.CurrentReality.GameController.CurrentMenu = Menus.PAUSE;
                                    this.CurrentReality.GameController.UpdateArrowRectangle();
                                }
                                else if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        // Looks up the profile signed in on the claimed pad; a
                                        // null result means nobody is signed in there.
                                        SignedInGamer Gamer = SignedInGamer.SignedInGamers[this.GamePadIndex];
                                        // A profile allowed to buy content is sent to the
                                        // Marketplace. Otherwise the sign-in guide opens with one
                                        // pane, limited to online profiles.
                                        if (Gamer != null && Gamer.Privileges.AllowPurchaseContent)
                                        {
                                            Guide.ShowMarketplace(this.GamePadIndex);
                                        }
                                        else
                                        {
                                            Guide.ShowSignIn(1, true);
                                        }
                                    }
                                }
                                else if (this.CurrentGamePadState.IsButtonDown(Buttons.B) || this.CurrentGamePadState.IsButtonDown(Buttons.Back))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        // Back leaves the purchase offer and returns to the main
                                        // menu.
                                        this.ButtonPressed = true;
                                        this.CurrentArrowSelection = 0;
                                        this.ArrowActive = true;
                                        this.CurrentMenu = Menus.MAINMENU;
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else
                                {
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                        // Confirm returns to the main menu, the same as on GAMEINCOMPLETE.
                        case Menus.GAMECOMPLETE:
                            {
                                if (this.CurrentGamePadState.IsButtonDown(Buttons.A) || this.CurrentGamePadState.IsButtonDown(Buttons.Start))
                                {
                                    if (!this.ButtonPressed)
                                    {
                                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                        this.ButtonPressed = true;
                                        this.CurrentArrowSelection = 0;
                                        this.ArrowActive = true;
                                        this.CurrentMenu = Menus.MAINMENU;
                                        this.UpdateArrowRectangle();
                                    }
                                }
                                else
                                {
                                    this.ButtonPressed = false;
                                }
                                break;
                            }
                    }
                }
            }
            else
            {
                // Without a claimed pad the search runs again. Menu handling resumes on a later
                // frame once a pad is claimed.
                this.GetControlIndex();
            }
        }

        /// <summary>
        /// Keyboard version of ManageGamePadInput. Escape pauses during play; on menus Up and Down
        /// move the arrow, Enter confirms and Escape goes back where a screen supports it. It has
        /// no LOGO check and no device search, and it shares the ButtonPressed and ArrowMoving
        /// latches with the gamepad path, so both sources feed one press state.
        /// </summary>
        public void ManageKeyboardInput()
        {
            this.CurrentKeyboardState = Keyboard.GetState();

            
            // During play only Escape is watched.
            if (this.GameMode)
            {
                if (this.CurrentKeyboardState.IsKeyDown(Keys.Escape))
                {
                    if (!this.ButtonPressed)
                    {
                        this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                        this.ButtonPressed = true;
                        this.GameMode = false;
                        this.MenuMode = true;
                        this.ArrowActive = true;
                        this.CurrentArrowSelection = 0;
                        this.CurrentMenu = Menus.PAUSE;
                        this.UpdateArrowRectangle();
                    }
                }
                else
                {
                    this.ButtonPressed = false;
                }
                
            }
            else
            {
                // LOGO has no case, so keys do nothing on the logo screen.
                switch (this.CurrentMenu)
                {
                    case Menus.MAINMENU:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Up))
                            {
                                if (!this.ArrowMoving)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu2p");
                                    this.ArrowMoving = true;
                                    // Same wrap as on the pad: Up from 0 selects 2.
                                    this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 2) % 3);
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else if (this.CurrentKeyboardState.IsKeyDown(Keys.Down))
                            {
                                if (!this.ArrowMoving)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu2p");
                                    this.ArrowMoving = true;
                                    this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 1) % 3);
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else
                            {
                                this.ArrowMoving = false;
                            }

                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    // Same option mapping as the gamepad main menu.
                                    switch (this.CurrentArrowSelection)
                                    {
                                        case 0:
                                            this.ArrowActive = false;
                                            this.CurrentMenu = Menus.INSTRUCTIONS;
                                            break;
                                        case 1:
                                            this.ArrowActive = false;
                                            this.CurrentMenu = Menus.CREDITS;
                                            break;
                                        case 2:
                                            this.Quit = true;
                                            break;
                                        
                                    }
                                }
                            }
                            else if (this.CurrentKeyboardState.IsKeyDown(Keys.Escape))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.ArrowActive = false;
                                    // Escape on the main menu goes back to the logo screen.
                                    this.CurrentMenu = Menus.LOGO;
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                    // Credits has no back key here; Enter moves on to PROMOTION.
                    case Menus.CREDITS:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.CurrentMenu = Menus.PROMOTION;
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                    // Unlike the pad path, promotion has no back key here; Enter returns to the
                    // main menu.
                    case Menus.PROMOTION:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.ArrowActive = true;
                                    this.CurrentArrowSelection = 0;
                                    this.CurrentMenu = Menus.MAINMENU;
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                    // Enter starts a new run through StartGame before switching modes; Escape
                    // returns to the main menu.
                    case Menus.INSTRUCTIONS:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.StartGame();
                                    this.MenuMode = false;
                                    this.GameMode = true;
                                }
                            }
                            else if (this.CurrentKeyboardState.IsKeyDown(Keys.Escape))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.ArrowActive = true;
                                    this.CurrentArrowSelection = 0;
                                    this.CurrentMenu = Menus.MAINMENU;
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                    // Two options, so Up and Down both toggle the selection between 0 and 1.
                    case Menus.PAUSE:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Up))
                            {
                                if (!this.ArrowMoving)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu2p");
                                    this.ArrowMoving = true;
                                    this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 1) % 2);
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else if (this.CurrentKeyboardState.IsKeyDown(Keys.Down))
                            {
                                if (!this.ArrowMoving)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu2p");
                                    this.ArrowMoving = true;
                                    this.CurrentArrowSelection = (byte)((this.CurrentArrowSelection + 1) % 2);
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else
                            {
                                this.ArrowMoving = false;
                            }

                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    // 0 resumes the paused run; 1 leaves for the main menu without
                                    // resetting the world.
                                    switch (this.CurrentArrowSelection)
                                    {
                                        case 0:
                                            this.GameMode = true;
                                            this.MenuMode = false;
                                            break;
                                        case 1:
                                            this.ArrowActive = true;
                                            this.CurrentArrowSelection = 0;
                                            this.CurrentMenu = Menus.MAINMENU;
                                            this.UpdateArrowRectangle();
                                            break;
                                    }
                                }
                            }
                            else if (this.CurrentKeyboardState.IsKeyDown(Keys.Escape))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    // Escape on the pause menu resumes play.
                                    this.GameMode = true;
                                    this.MenuMode = false;
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                    case Menus.GAMEINCOMPLETE:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.CurrentArrowSelection = 0;
                                    this.ArrowActive = true;
                                    this.CurrentMenu = Menus.MAINMENU;
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                    // Enter only returns to the main menu; the trial test, Marketplace and sign-in
                    // are reached from the pad path.
                    case Menus.TRIALCOMPLETE:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.CurrentArrowSelection = 0;
                                    this.ArrowActive = true;
                                    this.CurrentMenu = Menus.MAINMENU;
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                    // Enter returns to the main menu, the same as on the other end screens.
                    case Menus.GAMECOMPLETE:
                        {
                            if (this.CurrentKeyboardState.IsKeyDown(Keys.Enter))
                            {
                                if (!this.ButtonPressed)
                                {
                                    this.CurrentReality.soundBank.PlayCue("AlienMenu1p");
                                    this.ButtonPressed = true;
                                    this.CurrentArrowSelection = 0;
                                    this.ArrowActive = true;
                                    this.CurrentMenu = Menus.MAINMENU;
                                    this.UpdateArrowRectangle();
                                }
                            }
                            else
                            {
                                this.ButtonPressed = false;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Per-frame timers. During play, once the gun is dead, TimeCounter counts frames up to
        /// UserDeathTime and then shows GAMEINCOMPLETE. On the logo screen it counts up to LogoTime
        /// and then opens the main menu. The other menus have no timer.
        /// </summary>
        public void Update()
        {
            if (this.GameMode)
            {
                if (this.CurrentReality.UserPlasmaGun.IsAlive)
                {
                }
                else
                {
                    // Equality test on a counter that climbs from 0, as set by StartGame. After
                    // 180 increments the 181st Update after death switches screens, and the
                    // counter then stays at 180.
                    if (this.TimeCounter == UserDeathTime)
                    {
                        this.GameMode = false;
                        this.MenuMode = true;
                        // The arrow is off because the game-over screen only takes confirm.
                        this.ArrowActive = false;
                        this.CurrentMenu = Menus.GAMEINCOMPLETE;
                    }
                    else
                    {
                        this.TimeCounter++;
                    }
                }
            }
            else if (this.MenuMode)
            {
                if (this.CurrentMenu == Menus.LOGO)
                {
                    // Same equality test: counting up from 0 takes 180 increments, and the 181st
                    // Update switches to the main menu.
                    if (this.TimeCounter == LogoTime)
                    {
                        this.CurrentMenu = Menus.MAINMENU;
                        this.ArrowActive = true;
                        this.CurrentArrowSelection = 0;
                        this.UpdateArrowRectangle();
                        // Reset here so the next timed phase starts its count from 0.
                        this.TimeCounter = 0;
                    }
                    else
                    {
                        this.TimeCounter++;
                    }
                    
                }
            }
        }

        /// <summary>
        /// Places the arrow to the left of the selected option, with its right edge at the option's
        /// X and its vertical center on the option's Y, both offset by the safe zone's origin. Call
        /// it after changing CurrentMenu or CurrentArrowSelection; on any other menu it leaves the
        /// rectangle unchanged.
        /// </summary>
        public void UpdateArrowRectangle()
        {
            if (this.CurrentMenu == Menus.MAINMENU)
            {
                // Example with a 1152x648 safe zone at (64,36): 0.222*1152 = 255.7, cast to 255,
                // minus the 230-pixel arrow width gives 25, so X becomes 89.
                this.ArrowDestinationRectangle.X = this.ScreenSafeZone.X + (int)this.MainMenuOptionPositionX - this.ArrowDestinationRectangle.Width;
                // A selection outside 0 to 2 leaves Y unchanged.
                switch (this.CurrentArrowSelection)
                {
                    case 0:
                        // Same example: 0.3657*648 = 236.97, cast to 236, minus half of 129 (64 by
                        // integer division) gives 172, so Y becomes 208.
                        this.ArrowDestinationRectangle.Y = this.ScreenSafeZone.Y + (int)this.MainMenuOption1PositionY - this.ArrowDestinationRectangle.Height / 2;
                        break;
                    case 1:
                        this.ArrowDestinationRectangle.Y = this.ScreenSafeZone.Y + (int)this.MainMenuOption2PositionY - this.ArrowDestinationRectangle.Height / 2;
                        break;
                    case 2:
                        this.ArrowDestinationRectangle.Y = this.ScreenSafeZone.Y + (int)this.MainMenuOption3PositionY - this.ArrowDestinationRectangle.Height / 2;
                        break;
                }
            }
            else if (this.CurrentMenu == Menus.PAUSE)
            {
                // The pause layout uses the same right-edge and centering rule with the pause
                // fractions.
                this.ArrowDestinationRectangle.X = this.ScreenSafeZone.X + (int)this.PauseOptionPositionX - this.ArrowDestinationRectangle.Width;
                switch (this.CurrentArrowSelection)
                {
                    case 0:
                        this.ArrowDestinationRectangle.Y = this.ScreenSafeZone.Y + (int)this.PauseOption1PositionY - this.ArrowDestinationRectangle.Height / 2;
                        break;
                    case 1:
                        this.ArrowDestinationRectangle.Y = this.ScreenSafeZone.Y + (int)this.PauseOption2PositionY - this.ArrowDestinationRectangle.Height / 2;
                        break;
                }
            }
            
        }
    }
}
