/*
 * Plays the game after StartPlay and checks what frames do: turning the gun with the right stick,
 * charging and firing with the right trigger, ships arriving over the waves, and the hits of
 * bullets and plasma balls. Keys are held through PlayedGame, so each check sees the world between
 * two frames.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

namespace HumanInvasion_Particles.Tests
{
    public class PlayTests
    {
        [Fact]
        public void RightStickTurnsTheGunOneStepAFrameUpToPi()
        {
            PlayedGame.Run(game =>
            {
                game.StartPlay();
                UserControlledPlasmaGun gun = game.World.UserPlasmaGun;
                // The gun starts at π/2. Holding j pushes the right stick's X axis to its minimum,
                // and the angle grows.
                Assert.Equal(MathHelper.PiOver2, gun.CurrentRealAngle);
                game.Holding("j", () =>
                {
                    // The first turning frame depends on when the key reaches the window. So the
                    // test waits for it, then checks one frame's step of MaxAngleSpeed to four
                    // decimals.
                    game.FramesUntil(() => gun.CurrentRealAngle > MathHelper.PiOver2, "turn");
                    float before = gun.CurrentRealAngle;
                    game.Frames(1);
                    Assert.Equal(before + UserControlledPlasmaGun.MaxAngleSpeed, gun.CurrentRealAngle, 4);
                    // The angle must land exactly on MaxAngle and stay there over three more
                    // frames.
                    game.FramesUntil(() => gun.CurrentRealAngle == UserControlledPlasmaGun.MaxAngle, "stop at pi", 100);
                    game.Frames(3);
                    Assert.Equal(UserControlledPlasmaGun.MaxAngle, gun.CurrentRealAngle);
                });
                // l pushes the stick the other way and turns the gun back more than 0.1 below the
                // limit.
                game.Press("l", () => gun.CurrentRealAngle < UserControlledPlasmaGun.MaxAngle - 0.1f, "turn back");
            });
        }

        [Fact]
        public void HeldTriggerChargesAndReleaseFiresForTheBallsDiameter()
        {
            PlayedGame.Run(game =>
            {
                game.StartPlay();
                UserControlledPlasmaGun gun = game.World.UserPlasmaGun;
                game.Holding("f", () =>
                {
                    // Each charging frame grows the ball by DeltaPlasmaBallDiameter: one step on
                    // the first frame and 31 after 30 more. No ball leaves while the trigger is
                    // held.
                    game.FramesUntil(() => gun.IsCharging, "charge");
                    Assert.Equal(gun.MinPlasmaBallDiameter + gun.DeltaPlasmaBallDiameter, gun.CurrentPlasmaBallDiameter, 3);
                    game.Frames(30);
                    Assert.Equal(gun.MinPlasmaBallDiameter + 31 * gun.DeltaPlasmaBallDiameter, gun.CurrentPlasmaBallDiameter, 2);
                    Assert.Equal(0, game.World.PlasmaBalls.ActivePlasmaBalls);
                });
                // Letting f go fires the ball. This gives one active ball, plasma energy down by
                // its diameter truncated to int, a flash, and the gun's private IsVibrating field
                // set, read by reflection.
                game.FramesUntil(() => !gun.IsCharging, "shot");
                Assert.Equal(1, game.World.PlasmaBalls.ActivePlasmaBalls);
                Assert.Equal(UserControlledPlasmaGun.MaxPlasmaEnergy - (int)gun.CurrentPlasmaBallDiameter, gun.PlasmaEnergy);
                Assert.True(game.World.Flashes.ActiveFlashes > 0);
                Assert.True((bool)typeof(UserControlledPlasmaGun).GetField("IsVibrating", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gun));
            });
        }

        [Fact]
        public void WavesSpawnShipsAndHelpersThenMoveOn()
        {
            PlayedGame.Run(game =>
            {
                game.StartPlay();
                ActionManager waves = game.World.WaveManager;
                // A helper alien ship comes within 200 frames, while no human ship has arrived
                // yet. The human ships come only a frame after the wave 1 banner ends.
                game.FramesUntil(() => game.World.AlienShips.ActiveAlienShips > 0, "helper ship", 200);
                Assert.Equal(0, game.World.HumanShips.ActiveHumanShips);
                game.FramesUntil(() => !waves.NewWaveIncoming, "end of the wave 1 banner", 400);
                game.Frames(1);
                Assert.Equal(2, game.World.HumanShips.ActiveHumanShips);

                // With the time over and no ships left, wave 1 ends on the next frame. Wave 2 then
                // starts its banner, whose source row is 89 high and lies one row below wave 1's
                // at Y 0.
                waves.TimeCounter = ActionManager.WaveTime;
                game.World.HumanShips.Reset();
                game.Frames(1);
                Assert.Equal(2, waves.CurrentWave);
                Assert.True(waves.NewWaveIncoming);
                Assert.Equal(new Rectangle(0, 89, 510, 89), waves.WaveSourceRectangle);
            });
        }

        [Fact]
        public void BulletsHurtTheGunAndPlasmaBallsDestroyShipsAndRockets()
        {
            PlayedGame.Run(game =>
            {
                game.StartPlay();
                Reality world = game.World;
                UserControlledPlasmaGun gun = world.UserPlasmaGun;
                // One frame settles four things at once: the bullet 30 pixels above the gun's
                // centre, plus a human ship, a rocket 20 pixels to its right and a plasma ball 100
                // wide, all at the target.
                world.StartBullet(gun.CenterPosition - new Vector2(0, 30), 3 * MathHelper.PiOver2, 1);
                Vector2 target = new Vector2(480, 300);
                world.HumanShips.AddHumanShip(target, 72, 2, 0.5f, 1, 0, 1);
                world.Rockets.AddRocket(target + new Vector2(20, 0), 0, 50, 1);
                world.PlasmaBalls.AddPlasmaBall(target, 100, MathHelper.PiOver2, 0);
                game.Frames(1);

                // The gun loses BulletType1Damage, and ship and rocket are gone, leaving fires and
                // shock waves. The ball shrinks by PlasmaBallImpactDiameterDecrease just once.
                Assert.Equal(UserControlledPlasmaGun.MaxHealth - Reality.BulletType1Damage, gun.Health);
                Assert.Equal(0, world.HumanShips.ActiveHumanShips);
                Assert.Equal(0, world.Rockets.ActiveRockets);
                Assert.True(world.Fires.ActiveFires > 0);
                Assert.True(world.ShockWaves.ActiveShockWaves > 0);
                Assert.Equal(100 - Reality.PlasmaBallImpactDiameterDecrease, world.PlasmaBalls.PlasmaBallList[0].CurrentDiameter);
                // The health bar's width is checked after a second frame.
                game.Frames(1);
                Assert.Equal(97, gun.HealthRectangle.Width);
            });
        }
    }
}
