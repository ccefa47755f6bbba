using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace HumanInvasion_Particles.Tests
{
    /// <summary>
    /// Game1 run as the program runs it (its own Initialize, LoadContent, Update and Draw), with a
    /// test script on a thread of its own. The script sees the game between two frames and lets it
    /// run one frame at a time; keys reach the game's window, and so the pad stand-in, by xdotool.
    /// </summary>
    public class PlayedGame : Game1
    {
        readonly SemaphoreSlim GameTurn = new SemaphoreSlim(0);
        readonly SemaphoreSlim ScriptTurn = new SemaphoreSlim(0);
        readonly Action<PlayedGame> Script;
        Thread ScriptThread;
        Exception Failure;
        bool ScriptDone;
        bool Stopped;

        PlayedGame(Action<PlayedGame> script)
        {
            this.Script = script;
            this.IsFixedTimeStep = false;
        }

        public static void Run(Action<PlayedGame> script)
        {
            using (var game = new PlayedGame(script))
            {
                game.Run();
                game.Stopped = true;
                game.ScriptTurn.Release();
                game.ScriptThread.Join();
                if (game.Failure != null)
                {
                    ExceptionDispatchInfo.Capture(game.Failure).Throw();
                }
            }
        }

        internal GameControl Controller
        {
            get { return this.Get<GameControl>("GameController"); }
        }

        internal Reality World
        {
            get { return this.Get<Reality>("CurrentReality"); }
        }

        /// <summary>
        /// Lets the next game of the same process start: MonoGame closes OpenAL when a game is
        /// disposed and would not open it again, so it is left open, and the game's GL context,
        /// which ended with SDL, is not deleted a second time by the next game.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            FieldInfo soundState = typeof(SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic);
            object state = soundState.GetValue(null);
            soundState.SetValue(null, Enum.ToObject(soundState.FieldType, 0));
            base.Dispose(disposing);
            soundState.SetValue(null, state);
            ((System.Collections.IList)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
        }

        protected override void Update(GameTime gameTime)
        {
            if (this.ScriptThread == null)
            {
                this.ScriptThread = new Thread(this.RunScript);
                this.ScriptThread.Start();
            }
            if (!this.ScriptDone)
            {
                this.ScriptTurn.Release();
                this.GameTurn.Wait();
            }
            if (this.ScriptDone)
            {
                this.Exit();
                return;
            }
            base.Update(gameTime);
        }

        void RunScript()
        {
            try
            {
                this.ScriptTurn.Wait();
                this.Script(this);
            }
            catch (Exception e)
            {
                this.Failure = e;
            }
            finally
            {
                this.ScriptDone = true;
                this.GameTurn.Release();
            }
        }

        /// <summary>
        /// Runs the game for the given number of frames; false once the game has stopped by itself.
        /// </summary>
        public bool Frames(int count)
        {
            for (int i = 0; i < count && !this.Stopped; i++)
            {
                this.GameTurn.Release();
                Assert.True(this.ScriptTurn.Wait(TimeSpan.FromSeconds(30)), "the game did not finish a frame");
            }
            return !this.Stopped;
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after maxFrames.
        /// </summary>
        public void FramesUntil(Func<bool> condition, string what, int maxFrames = 600)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < maxFrames && this.Frames(1), "no " + what + " after " + maxFrames + " frames");
            }
        }

        /// <summary>
        /// Holds a key in the game's window until the condition holds, then lets it go.
        /// </summary>
        public void Press(string key, Func<bool> condition, string what)
        {
            this.Holding(key, () => this.FramesUntil(condition, what));
        }

        public void Hold(string key, int frames)
        {
            this.Holding(key, () => this.Frames(frames));
        }

        /// <summary>
        /// Holds a key in the game's window while the action runs, then lets it go.
        /// </summary>
        public void Holding(string key, Action whileHeld)
        {
            Xdotool("keydown " + key);
            try
            {
                whileHeld();
            }
            finally
            {
                this.LetGo(key);
            }
        }

        /// <summary>
        /// Runs the action with the game bought (not a trial), as only a test may make it.
        /// </summary>
        public static void AsFullVersion(Action action)
        {
            Guide.IsTrialMode = false;
            try
            {
                action();
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        /// <summary>
        /// Lets a key go and runs frames until the game has seen it up and the pad at rest (or the
        /// game has stopped).
        /// </summary>
        void LetGo(string key)
        {
            Xdotool("keyup " + key);
            for (int i = 0; !(PadAtRest() && Keyboard.GetState().GetPressedKeyCount() == 0) && this.Frames(1); i++)
            {
                Assert.True(i < 600, "no release of " + key);
            }
        }

        /// <summary>
        /// Skips the rest of the logo and claims the pad with Start: the main menu shows.
        /// </summary>
        internal GameControl ClaimPad()
        {
            this.Controller.TimeCounter = GameControl.LogoTime;
            this.FramesUntil(() => GamePad.GetState(PlayerIndex.One).IsConnected, "pad plugged in");
            this.Press("Return", () => this.Controller.HasGamePad, "claimed pad");
            return this.Controller;
        }

        /// <summary>
        /// Claims the pad and starts a game from the instructions screen.
        /// </summary>
        internal GameControl StartPlay()
        {
            this.ClaimPad();
            this.Press("space", () => this.Controller.CurrentMenu == GameControl.Menus.INSTRUCTIONS, "instructions");
            this.Press("space", () => this.Controller.GameMode, "game");
            return this.Controller;
        }

        static bool PadAtRest()
        {
            GamePadState state = GamePad.GetState(PlayerIndex.One);
            return state.Buttons == new GamePadButtons() && state.DPad == new GamePadDPad() &&
                state.ThumbSticks == new GamePadThumbSticks() && state.Triggers == new GamePadTriggers();
        }

        public static string Xdotool(string arguments)
        {
            var process = Process.Start(new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }
}
