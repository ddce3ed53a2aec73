using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MibeVia._Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MibeVia._Utility;
using MibeVia._Global;
using XNACS1Lib;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("MibeVia.Tests.GameLast", "MibeVia.Tests")]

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
            TickUntil(() => G.cWorldState != G.eWorldState.SplashScreen, 3000);
            AfterSplash = G.cWorldState;
        }

        public void Tick(int ticks = 1)
        {
            for (int i = 0; i < ticks; i++)
                Game.RunOneFrame();
        }

        /// <summary>Ticks until the condition holds, at most the given number of times.</summary>
        public void TickUntil(Func<bool> condition, int most = 1000)
        {
            for (int i = 0; i < most && !condition(); i++)
                Tick();
        }

        /// <summary>The labels of what the screen draws now.</summary>
        public static List<string> Shown()
        {
            FieldInfo set = typeof(XNACS1LibDrawHelper).GetField("m_DrawSet", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((List<XNACS1Primitive>)set.GetValue(GameObject.sm_DrawHelper)).Where(p => p.Visible).Select(p => p.Label).ToList();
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

        /// <summary>An input state in which player one's button has just been pressed.</summary>
        public static InputState ButtonPress(Buttons button)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[0] = Pad(button);
            return input;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>
    /// The skills prototype runs its own game before the Game collection's: MonoGame's SDL crashes
    /// (in X11_GL_DeleteContext) when a game is made after another one was disposed.
    /// </summary>
    public class GameLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName == "Game");
        }
    }
}
