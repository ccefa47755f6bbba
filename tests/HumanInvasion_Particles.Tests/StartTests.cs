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
                var controller = game.Get<GameControl>("GameController");
                Assert.True(game.Get<Microsoft.Xna.Framework.Audio.Cue>("Track1").IsPlaying);
                game.Frames(GameControl.LogoTime);
                Assert.Equal(GameControl.Menus.LOGO, controller.CurrentMenu);
                game.Frames(1);
                Assert.Equal(GameControl.Menus.MAINMENU, controller.CurrentMenu);
                Assert.False(controller.HasGamePad);
            });
        }
    }
}
