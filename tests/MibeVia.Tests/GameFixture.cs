using System;
using MibeVia._Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MibeVia._Utility;
using MibeVia._Global;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MibeVia.Tests
{
    /// <summary>
    /// The game itself, started once in a real window (under Xvfb on CI) and stepped one tick at
    /// a time. Its splash screen is loaded, as when a player starts it.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public World Game { get; } = new World();
        /// <summary>The screen the splash screen handed on to by itself.</summary>
        public G.eWorldState AfterSplash { get; }

        public GameFixture()
        {
            Game.IsFixedTimeStep = false;
            Game.RunOneFrame();
            for (int i = 0; i < 3000 && G.cWorldState == G.eWorldState.SplashScreen; i++)
                Tick();
            AfterSplash = G.cWorldState;
        }

        public void Tick(int ticks = 1)
        {
            for (int i = 0; i < ticks; i++)
                Game.RunOneFrame();
        }

        public static GamePadState Pad(Buttons buttons = 0)
        {
            return new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(buttons), new GamePadDPad());
        }

        /// <summary>An input state in which the key has just been pressed.</summary>
        public static InputState KeyPress(Keys key)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(key);
            return input;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
