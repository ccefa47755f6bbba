/*
 * Drives a real game through the ways play stops: pausing, a lost pad, the gun's death, the
 * trial's end after wave 5 and the full version's end after wave 10. Each test runs in
 * PlayedGame.Run, which steps the game one frame at a time, and keys held in the window reach the
 * game as pad input through the virtual pad. EndWave forces a wave's end from outside, and
 * AsFullVersion lifts trial mode only while its action runs.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace HumanInvasion_Particles.Tests
{
    public class EndTests
    {
        /// <summary>
        /// Resume is the pause menu's first row. The arrow's right edge meets the option column,
        /// and its vertical centre sits on that row, both measured from the safe zone's corner.
        /// </summary>
        static void AssertArrowBesideResume(GameControl controller)
        {
            Assert.Equal(GameControl.Menus.PAUSE, controller.CurrentMenu);
            Assert.True(controller.ArrowActive);
            Assert.Equal(controller.ScreenSafeZone.X + (int)controller.PauseOptionPositionX, controller.ArrowDestinationRectangle.Right);
            Assert.Equal(controller.ScreenSafeZone.Y + (int)controller.PauseOption1PositionY, controller.ArrowDestinationRectangle.Center.Y);
        }

        /// <summary>
        /// Ends wave 5 or 10 with no enemy left, as ActionManager sees it on the next frame.
        /// </summary>
        static void EndWave(PlayedGame game, byte wave)
        {
            ActionManager waves = game.World.WaveManager;
            // With the banner off and TimeCounter at WaveTime, the wave's time is over. Resetting
            // the human ships leaves no enemy, so the single frame below lets ActionManager end
            // the wave.
            waves.CurrentWave = wave;
            waves.NewWaveIncoming = false;
            waves.TimeCounter = ActionManager.WaveTime;
            game.World.HumanShips.Reset();
            game.Frames(1);
        }

        [Fact]
        public void StartPausesPlayAndBackResumes()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.StartPlay();
                // Return holds Start through the virtual pad; Press keeps it down until the pause
                // menu shows, then waits until key and pad are at rest.
                game.Press("Return", () => controller.CurrentMenu == GameControl.Menus.PAUSE, "pause menu");
                Assert.False(controller.GameMode);
                AssertArrowBesideResume(controller);
                game.Press("Escape", () => controller.GameMode, "play again");
                game.Press("Return", () => !controller.GameMode, "pause menu again");
                game.Press("Down", () => controller.CurrentArrowSelection == 1, "main menu row");
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.MAINMENU, "main menu");
            });
        }

        [Fact]
        public void LosingThePadPausesWithTheArrowBesideResume()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.StartPlay();
                // F12 makes the virtual pad unplug itself; while it is held, the game must notice
                // the lost pad and pause on resume.
                game.Holding("F12", () =>
                {
                    game.FramesUntil(() => !controller.HasGamePad, "lost pad");
                    AssertArrowBesideResume(controller);
                    Assert.False(controller.GameMode);
                });
                game.FramesUntil(() => GamePad.GetState(PlayerIndex.One).IsConnected, "pad plugged in again");
                game.Press("Return", () => controller.HasGamePad, "claimed pad");
                AssertArrowBesideResume(controller);
            });
        }

        [Fact]
        public void DeathShowsGameIncompleteAfterUserDeathTime()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.StartPlay();
                UserControlledPlasmaGun gun = game.World.UserPlasmaGun;
                // With health at 10, the bullet fired 30 pixels above the gun's centre kills it
                // within one frame, and its plasma energy drops to 0.
                gun.Health = 10;
                game.World.StartBullet(gun.CenterPosition - new Vector2(0, 30), 3 * MathHelper.PiOver2, 1);
                game.Frames(1);
                Assert.False(gun.IsAlive);
                Assert.Equal(0, gun.PlasmaEnergy);
                // The incomplete screen comes exactly UserDeathTime frames after the hit frame.
                // Play still runs after UserDeathTime - 1 of them, and the menu shows on the next.
                game.Frames(GameControl.UserDeathTime - 1);
                Assert.True(controller.GameMode);
                game.Frames(1);
                Assert.Equal(GameControl.Menus.GAMEINCOMPLETE, controller.CurrentMenu);
                Assert.True(controller.MenuMode);
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.MAINMENU, "main menu");
            });
        }

        [Fact]
        public void TrialStopsAfterWaveFiveAndAsksTheSignInService()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.StartPlay();
                EndWave(game, 5);
                Assert.Equal(GameControl.Menus.TRIALCOMPLETE, controller.CurrentMenu);
                Assert.False(controller.GameMode);

                // ShowSignIn only prints, so the request is seen in captured console output. The
                // old writer goes back in finally, even if the press times out.
                TextWriter console = Console.Out;
                var output = new StringWriter();
                Console.SetOut(output);
                try
                {
                    game.Press("space", () => output.ToString().Contains("sign-in"), "sign-in request");
                }
                finally
                {
                    Console.SetOut(console);
                }
                // Nobody signs in, so the trial screen stays until Escape leads to the main menu.
                Assert.Equal(GameControl.Menus.TRIALCOMPLETE, controller.CurrentMenu);
                game.Press("Escape", () => controller.CurrentMenu == GameControl.Menus.MAINMENU, "main menu");
            });
        }

        [Fact]
        public void TrialScreenHandsOverToThePauseMenuOnceBought()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.StartPlay();
                EndWave(game, 5);
                Assert.Equal(GameControl.Menus.TRIALCOMPLETE, controller.CurrentMenu);
                // The game counts as bought for one frame only, and that frame takes it from the
                // trial screen to the pause menu.
                PlayedGame.AsFullVersion(() => game.Frames(1));
                AssertArrowBesideResume(controller);
            });
        }

        [Fact]
        public void FullVersionCompletesAfterWaveTen()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.StartPlay();
                // Wave 10 ends as a full version and gives the game-complete screen.
                PlayedGame.AsFullVersion(() => EndWave(game, 10));
                Assert.Equal(GameControl.Menus.GAMECOMPLETE, controller.CurrentMenu);
                Assert.False(controller.GameMode);
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.MAINMENU, "main menu");
            });
        }
    }
}
