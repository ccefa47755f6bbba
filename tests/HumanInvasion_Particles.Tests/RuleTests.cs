/*
 * Each test drives a real game inside PlayedGame.Run, mostly by setting model fields and calling
 * update or collision methods directly between frames, and sometimes by pressing keys and stepping
 * frames. OnStartedGame gives a world already in play. EndOfWave puts the wave manager at the
 * instant its timer expires, so the surrounding state alone decides the outcome. The tests share
 * that world, so each assertion depends on the state left by the lines before it.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace HumanInvasion_Particles.Tests
{
    /// <summary>
    /// The game's rules (wave end, input latches, shots, pickups, pools), on a game wired by
    /// Game1's own LoadContent and started by GameControl.StartGame, called between frames.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Runs the given rules on a started game. It forces GameMode on and MenuMode off after
        /// StartGame, so rule code gated on those flags runs whatever StartGame left them as.
        /// </summary>
        static void OnStartedGame(Action<Reality> rules)
        {
            PlayedGame.Run(game =>
            {
                game.World.GameController.StartGame();
                game.World.GameController.GameMode = true;
                game.World.GameController.MenuMode = false;
                rules(game.World);
            });
        }

        /// <summary>
        /// Sets the wave number, clears NewWaveIncoming and puts TimeCounter exactly at WaveTime,
        /// then runs a single Update. Whether that Update ends the wave depends on the ships,
        /// energy and version state the caller has set up.
        /// </summary>
        static void EndOfWave(Reality world, byte wave)
        {
            world.GameController.GameMode = true;
            world.GameController.MenuMode = false;
            world.WaveManager.CurrentWave = wave;
            world.WaveManager.NewWaveIncoming = false;
            world.WaveManager.TimeCounter = ActionManager.WaveTime;
            world.WaveManager.Update();
        }

        [Fact]
        public void WaveEndsWhenItsTimeIsUpAndNoEnemyIsLeftOrNoEnergy()
        {
            OnStartedGame(world =>
            {
                // One live human ship with energy available is expected to hold the wave open even
                // though time is up, with wave 3 kept and the counter left at WaveTime.
                world.HumanShips.AddHumanShip(new Vector2(480, 100), 72, 2, 0.5f, 1, 0, 1);
                EndOfWave(world, 3);
                Assert.Equal(3, world.WaveManager.CurrentWave);
                Assert.Equal(ActionManager.WaveTime, world.WaveManager.TimeCounter);

                // With no energy, the same expired update ends wave 3 anyway, even with the ship
                // still present. It moves to 4, flags the next wave and restarts the counter at 0.
                world.UserPlasmaGun.PlasmaEnergy = 0;
                EndOfWave(world, 3);
                Assert.Equal(4, world.WaveManager.CurrentWave);
                Assert.True(world.WaveManager.NewWaveIncoming);
                Assert.Equal(0u, world.WaveManager.TimeCounter);

                // Energy is restored and ships are cleared, but the counter is one short of
                // WaveTime. The first Update keeps wave 4 and the second ends it, giving 5.
                world.UserPlasmaGun.PlasmaEnergy = 1500;
                world.HumanShips.Reset();
                world.WaveManager.NewWaveIncoming = false;
                world.WaveManager.TimeCounter = ActionManager.WaveTime - 1;
                world.WaveManager.Update();
                Assert.Equal(4, world.WaveManager.CurrentWave);
                world.WaveManager.Update();
                Assert.Equal(5, world.WaveManager.CurrentWave);
            });
        }

        [Fact]
        public void TrialStopsAtWaveFiveOnlyAndCompletionNeedsALivingGunAtWaveTen()
        {
            OnStartedGame(world =>
            {
                // Ending wave 4 in the default (trial) version simply moves on to 5 with play
                // still running.
                EndOfWave(world, 4);
                Assert.Equal(5, world.WaveManager.CurrentWave);
                Assert.True(world.GameController.GameMode);

                // Ending wave 10 is expected to open GAMECOMPLETE, even outside the full version.
                EndOfWave(world, 10);
                Assert.Equal(GameControl.Menus.GAMECOMPLETE, world.GameController.CurrentMenu);

                // Ending wave 5 in trial opens TRIALCOMPLETE and also switches GameMode off.
                EndOfWave(world, 5);
                Assert.Equal(GameControl.Menus.TRIALCOMPLETE, world.GameController.CurrentMenu);
                Assert.False(world.GameController.GameMode);

                // Inside AsFullVersion, wave 5 is no longer a stopping point and play continues to
                // 6.
                PlayedGame.AsFullVersion(() =>
                {
                    EndOfWave(world, 5);
                    Assert.Equal(6, world.WaveManager.CurrentWave);
                    Assert.True(world.GameController.GameMode);

                    // The menu is preset to PAUSE so the assertion can detect that a dead gun
                    // prevents GAMECOMPLETE from being set at wave 10.
                    world.UserPlasmaGun.IsAlive = false;
                    world.GameController.CurrentMenu = GameControl.Menus.PAUSE;
                    EndOfWave(world, 10);
                    Assert.NotEqual(GameControl.Menus.GAMECOMPLETE, world.GameController.CurrentMenu);
                });
            });
        }

        [Fact]
        public void HeldInputsActOnceUntilLetGo()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.ClaimPad();
                game.Holding("Down", () =>
                {
                    // FramesUntil steps frames until the condition holds, naming the awaited state
                    // with the label.
                    game.FramesUntil(() => controller.CurrentArrowSelection == 1, "move down");
                    // Twenty more frames with Down still held must leave the selection at 1, so a
                    // held key moves the arrow only once.
                    game.Frames(20);
                    Assert.Equal(1, controller.CurrentArrowSelection);
                });
                game.Holding("space", () =>
                {
                    // Space on row 1 opens CREDITS. Holding it for 20 more frames must not advance
                    // past CREDITS.
                    game.FramesUntil(() => controller.CurrentMenu == GameControl.Menus.CREDITS, "credits");
                    game.Frames(20);
                    Assert.Equal(GameControl.Menus.CREDITS, controller.CurrentMenu);
                });
                // Once space is released, a fresh press moves on from CREDITS to PROMOTION.
                game.Press("space", () => controller.CurrentMenu == GameControl.Menus.PROMOTION, "promotion");
            });
        }

        [Fact]
        public void PauseMenuUpAndDownToggleBetweenItsTwoRows()
        {
            PlayedGame.Run(game =>
            {
                GameControl controller = game.StartPlay();
                game.Press("Return", () => controller.CurrentMenu == GameControl.Menus.PAUSE, "pause menu");
                // Keeps the arrow's Y on the resume row so the test can later check that the arrow
                // returns to exactly that spot.
                int resumeY = controller.ArrowDestinationRectangle.Y;
                game.Press("Up", () => controller.CurrentArrowSelection == 1, "main menu row");
                // The second row's arrow is centred on PauseOption2PositionY, measured from the
                // top of ScreenSafeZone.
                Assert.Equal(controller.ScreenSafeZone.Y + (int)controller.PauseOption2PositionY, controller.ArrowDestinationRectangle.Center.Y);
                // A second Up goes back to row 0 instead of stopping, so Up toggles between the
                // two rows.
                game.Press("Up", () => controller.CurrentArrowSelection == 0, "resume row");
                Assert.Equal(resumeY, controller.ArrowDestinationRectangle.Y);
                game.Press("space", () => controller.GameMode, "play");
            });
        }

        [Fact]
        public void ShotCostsTheBallsDiameterAndNeedsEnergyToCharge()
        {
            PlayedGame.Run(game =>
            {
                game.StartPlay();
                UserControlledPlasmaGun gun = game.World.UserPlasmaGun;
                // A non-whole diameter checks how the ball's size is turned into an energy cost,
                // with 1400 expected afterwards.
                gun.CurrentPlasmaBallDiameter = 100.9f;
                gun.Shoot();
                Assert.Equal(1400, gun.PlasmaEnergy);
                // With energy below the shot's cost, shooting is expected to leave exactly 0, not
                // a negative value.
                gun.PlasmaEnergy = 50;
                gun.Shoot();
                Assert.Equal(0, gun.PlasmaEnergy);

                gun.IsCharging = true;
                // Starting half a growth step below the cap means one charging Update overshoots
                // it, as the first assertion requires. The next Update must then leave the size
                // unchanged.
                gun.CurrentPlasmaBallDiameter = gun.MaxPlasmaBallDiameter - gun.DeltaPlasmaBallDiameter / 2;
                gun.Update();
                float grown = gun.CurrentPlasmaBallDiameter;
                Assert.True(grown > gun.MaxPlasmaBallDiameter);
                gun.Update();
                Assert.Equal(grown, gun.CurrentPlasmaBallDiameter);
                gun.IsCharging = false;

                // Holding the fire key for 20 frames and then letting go leaves the gun not
                // charging, with the active ball count checked afterwards.
                game.Hold("f", 20);
                Assert.False(gun.IsCharging);
                Assert.Equal(2, game.World.PlasmaBalls.ActivePlasmaBalls);
            });
        }

        [Fact]
        public void HelperShipsRestoreEnergyAndHealthUpToTheirCaps()
        {
            OnStartedGame(world =>
            {
                UserControlledPlasmaGun gun = world.UserPlasmaGun;
                // Sends a helper ship of the given type onto the gun's centre and runs the
                // collision pass. The ship must be used up in the process.
                Action<byte> reachGun = type =>
                {
                    world.AlienShips.AddAlienShip(gun.CenterPosition, 0, 50, type);
                    world.ManageAlienShipsVSPlasmaGunCollisions();
                    Assert.Equal(0, world.AlienShips.ActiveAlienShips);
                };
                gun.PlasmaEnergy = 1000;
                // Type 1 ships add AlienShipPlasmaEnergyIncrease. A second one, from a level
                // already raised once, must stop at MaxPlasmaEnergy.
                reachGun(1);
                Assert.Equal(1000 + Reality.AlienShipPlasmaEnergyIncrease, gun.PlasmaEnergy);
                reachGun(1);
                Assert.Equal(UserControlledPlasmaGun.MaxPlasmaEnergy, gun.PlasmaEnergy);
                gun.Health = 3000;
                // Type 2 ships raise health the same way, capped at MaxHealth. The last assertion
                // shows they leave energy unchanged.
                reachGun(2);
                Assert.Equal(3000 + Reality.AlienShipHealthIncrease, gun.Health);
                reachGun(2);
                Assert.Equal(UserControlledPlasmaGun.MaxHealth, gun.Health);
                Assert.Equal(UserControlledPlasmaGun.MaxPlasmaEnergy, gun.PlasmaEnergy);
            });
        }

        [Fact]
        public void FullPoolsIgnoreAddsAndResetEmptiesThem()
        {
            OnStartedGame(world =>
            {
                Vector2 at = new Vector2(480, 300);
                // Adds one more item than the pool's size, so the final add meets a full pool and
                // must be ignored. After Reset the count is 0 and a single add counts again.
                Action<int, Func<int>, Action, Action> check = (size, count, add, reset) =>
                {
                    for (int i = 0; i <= size; i++)
                    {
                        add();
                    }
                    Assert.Equal(size, count());
                    reset();
                    Assert.Equal(0, count());
                    add();
                    Assert.Equal(1, count());
                };
                check(BulletFramework.BulletListSize, () => world.Bullets.ActiveBullets,
                    () => world.Bullets.AddBullet(at, 0, 10, 10, 1, 1), world.Bullets.Reset);
                check(HumanShipFramework.HumanShipListSize, () => world.HumanShips.ActiveHumanShips,
                    () => world.HumanShips.AddHumanShip(at, 72, 2, 0.5f, 1, 0, 1), world.HumanShips.Reset);
                check(AlienShipFramework.AlienShipListSize, () => world.AlienShips.ActiveAlienShips,
                    () => world.AlienShips.AddAlienShip(at, 0, 50, 1), world.AlienShips.Reset);
                check(PlasmaBallFramework.PlasmaBallListSize, () => world.PlasmaBalls.ActivePlasmaBalls,
                    () => world.PlasmaBalls.AddPlasmaBall(at, 50, 0, 6), world.PlasmaBalls.Reset);
                check(RocketFramework.RocketListSize, () => world.Rockets.ActiveRockets,
                    () => world.Rockets.AddRocket(at, 0, 50, 1), world.Rockets.Reset);
                check(FlashFramework.FlashListSize, () => world.Flashes.ActiveFlashes,
                    () => world.Flashes.AddFlash(at, 50), world.Flashes.Reset);
                check(ShockWaveFramework.ShockWaveListSize, () => world.ShockWaves.ActiveShockWaves,
                    () => world.ShockWaves.AddShockWave(at, 50, 100, 1), world.ShockWaves.Reset);
                check(FireFramework.FireListSize, () => world.Fires.ActiveFires,
                    () => world.Fires.AddNonDirectedFire(at, 50, 1, 1, false, 1), world.Fires.Reset);
                check(SmokeFramework.SmokeListSize, () => world.Smokes.ActiveSmokes,
                    () => world.Smokes.AddNonDirectedSmoke(at, 50, 1, 1, false, 1), world.Smokes.Reset);
                check(NonDirectedParticleFramework.NonDirectedParticleListSize, () => world.NonDirectedParticles.ActiveNonDirectedParticles,
                    () => world.NonDirectedParticles.AddNonDirectedParticle(at, 0, 1, false, false, false, false, 10), world.NonDirectedParticles.Reset);
                // The directed-particle pool size comes from the instance, while every other pool
                // here uses a static size.
                check(world.DirectedParticles.DirectedParticleListSize, () => world.DirectedParticles.ActiveDirectedParticles,
                    () => world.DirectedParticles.AddDirectedParticle(at, 0, 1, false, false, false, 10), world.DirectedParticles.Reset);
            });
        }
    }
}
