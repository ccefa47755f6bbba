/*
 * Checks what happens in the first frames of a run: the music cue playing, the logo lasting
 * exactly LogoTime frames before the main menu, and no gamepad being detected. A second test asks
 * xdotool for the game window, found by this process's id, and compares its geometry with the
 * display's.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace HumanInvasion_Particles.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoShowsForLogoTimeFramesWhileTheMusicPlays()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.Controller;
                Assert.True(game.Get<Cue>("Track1").IsPlaying);
                // After LogoTime frames the logo is still showing, and one more frame switches to
                // MAINMENU.
                game.Frames(GameControl.LogoTime);
                Assert.Equal(GameControl.Menus.LOGO, controller.CurrentMenu);
                game.Frames(1);
                Assert.Equal(GameControl.Menus.MAINMENU, controller.CurrentMenu);
                Assert.False(controller.HasGamePad);
            });
        }

        [Fact]
        public void FullScreenWindowCoversTheDisplay()
        {
            PlayedGame.Run(game =>
            {
                game.Frames(2);
                // The window id is read by process id, then its shell-style geometry is checked
                // for origin 0,0 and a size equal to the display's width and height.
                string window = PlayedGame.Xdotool("search --pid " + Process.GetCurrentProcess().Id).Trim();
                string geometry = PlayedGame.Xdotool("getwindowgeometry --shell " + window);
                string[] display = PlayedGame.Xdotool("getdisplaygeometry").Split(' ');
                Assert.Contains("X=0\n", geometry);
                Assert.Contains("Y=0\n", geometry);
                Assert.Contains("WIDTH=" + display[0].Trim() + "\n", geometry);
                Assert.Contains("HEIGHT=" + display[1].Trim() + "\n", geometry);
            });
        }
    }
}
