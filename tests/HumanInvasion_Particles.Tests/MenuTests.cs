/*
 * Checks the menus reached once the pad is claimed: the arrow's rows and wrapping, quitting, going
 * back to the logo, the credits and promotion screens, and the instructions screen that starts a
 * fresh game. ClaimPad skips the rest of the logo and holds Start until the game owns pad one, so
 * each test begins on the main menu with the arrow on row 0.
 */
using Xunit;

namespace HumanInvasion_Particles.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartOnAPadClaimsIt()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.ClaimPad();
                Assert.Equal(Microsoft.Xna.Framework.PlayerIndex.One, controller.GamePadIndex);
                Assert.Equal(GameControl.Menus.MAINMENU, controller.CurrentMenu);
                Assert.True(controller.ArrowActive);
                Assert.Equal(0, controller.CurrentArrowSelection);
            });
        }

        [Fact]
        public void ArrowWrapsOverTheThreeRowsBesideEachRow()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.ClaimPad();
                int[] rowY = new int[3];
                // The arrow's centre is recorded on each row as it is reached, then compared with
                // the menu's option positions.
                rowY[0] = controller.ArrowDestinationRectangle.Center.Y;
                game.Press("Down", () => controller.CurrentArrowSelection == 1, "move down");
                rowY[1] = controller.ArrowDestinationRectangle.Center.Y;
                // s pushes the left stick's Y axis to its maximum, which moves the arrow down just
                // as the D-pad does.
                game.Press("s", () => controller.CurrentArrowSelection == 2, "move down by the left stick");
                rowY[2] = controller.ArrowDestinationRectangle.Center.Y;
                // Down from the last row wraps to row 0.
                game.Press("Down", () => controller.CurrentArrowSelection == 0, "wrap to the top");
                // i pushes the right stick's Y axis to its minimum. From row 0 that wraps up to
                // the last row, where the arrow must sit exactly where it did before.
                game.Press("i", () => controller.CurrentArrowSelection == 2, "wrap to the bottom by the right stick");
                Assert.Equal(rowY[2], controller.ArrowDestinationRectangle.Center.Y);
                // Each row centre is the safe zone's top plus that option's Y, and the arrow's
                // right edge meets the option column.
                Assert.Equal(controller.ScreenSafeZone.Y + (int)controller.MainMenuOption1PositionY, rowY[0]);
                Assert.Equal(controller.ScreenSafeZone.Y + (int)controller.MainMenuOption2PositionY, rowY[1]);
                Assert.Equal(controller.ScreenSafeZone.Y + (int)controller.MainMenuOption3PositionY, rowY[2]);
                Assert.Equal(controller.ScreenSafeZone.X + (int)controller.MainMenuOptionPositionX, controller.ArrowDestinationRectangle.Right);
            });
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.ClaimPad();
                // Up from row 0 wraps to row 2, the quit row.
                game.Press("Up", () => controller.CurrentArrowSelection == 2, "quit row");
                game.Press("space", () => controller.Quit, "quit");
                // The game must have exited within two frames; after that, Frames reports false.
                Assert.False(game.Frames(2));
            });
        }

        [Fact]
        public void BackOnTheMainMenuShowsTheLogoAgain()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.ClaimPad();
                // Going back from the main menu returns to the logo, where no arrow shows.
                game.Press("Escape", () => controller.CurrentMenu == GameControl.Menus.LOGO, "logo");
                Assert.False(controller.ArrowActive);
                // The logo gives way to the main menu by itself within LogoTime + 1 frames.
                game.FramesUntil(() => controller.CurrentMenu == GameControl.Menus.MAINMENU, "main menu", GameControl.LogoTime + 1);
            });
        }

        [Fact]
        public void CreditsLeadThroughPromotionToTheMainMenu()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.ClaimPad();
                game.Press("Down", () => controller.CurrentArrowSelection == 1, "credits row");
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.CREDITS, "credits");
                // Return on the credits leads to the promotion screen, and BackSpace returns from
                // it to the credits.
                game.Press("Return", () => controller.CurrentMenu == GameControl.Menus.PROMOTION, "promotion");
                game.Press("BackSpace", () => controller.CurrentMenu == GameControl.Menus.CREDITS, "credits again");
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.PROMOTION, "promotion again");
                // Leaving the promotion screen lands on the main menu, with the arrow reset to row
                // 0.
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.MAINMENU, "main menu");
                Assert.True(controller.ArrowActive);
                Assert.Equal(0, controller.CurrentArrowSelection);
            });
        }

        [Fact]
        public void InstructionsStartAFreshGameOrGoBack()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.ClaimPad();
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.INSTRUCTIONS, "instructions");
                game.Press("Escape", () => controller.CurrentMenu == GameControl.Menus.MAINMENU, "main menu");
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.INSTRUCTIONS, "instructions again");

                // The world is left in a played state (low energy and health, wave 7, a bullet and
                // a human ship), so the start below must be seen to reset it.
                Reality world = game.World;
                world.UserPlasmaGun.PlasmaEnergy = 10;
                world.UserPlasmaGun.Health = 20;
                world.WaveManager.CurrentWave = 7;
                world.StartBullet(new Microsoft.Xna.Framework.Vector2(100, 100), 0, 1);
                world.HumanShips.AddHumanShip(new Microsoft.Xna.Framework.Vector2(100, 0), 72, 2, 0.5f, 1, 0, 1);
                game.Press("space", () => controller.GameMode, "game");

                // Starting from the instructions restores full energy and health, restarts at wave
                // 1 with its banner pending and its banner row at Y 0, and leaves no human ship.
                Assert.False(controller.MenuMode);
                Assert.Equal(1500, world.UserPlasmaGun.PlasmaEnergy);
                Assert.Equal(3500, world.UserPlasmaGun.Health);
                Assert.True(world.UserPlasmaGun.IsAlive);
                Assert.Equal(1, world.WaveManager.CurrentWave);
                Assert.True(world.WaveManager.NewWaveIncoming);
                Assert.Equal(0, world.WaveManager.WaveSourceRectangle.Y);
                Assert.Equal(0, world.HumanShips.ActiveHumanShips);
            });
        }
    }
}
