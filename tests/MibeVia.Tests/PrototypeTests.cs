using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MibeVia._Core;
using MibeVia._Game._GameUtility;
using MibeVia._Game._Skills;
using MibeVia._Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MibeVia.Tests
{
    /// <summary>
    /// The skills prototype, run as Driver runs it, with controller one plugged into the game's
    /// own SDL as a virtual controller that the test moves one tick at a time.
    /// </summary>
    public class PrototypeTests
    {
        [Fact]
        public void The_pad_sets_angle_power_and_wind_and_A_fires_a_skill_that_moves()
        {
            G.GetSkillList().Clear();
            using (VincesTestWorld game = new VincesTestWorld())
            {
                game.IsFixedTimeStep = false;
                game.Components.Add(new Script(game, Steps()));
                game.Run();
            }
        }

        /// <summary>One step a tick, after the prototype's UpdateWorld.</summary>
        private IEnumerable<bool> Steps()
        {
            IntPtr pad = VirtualPad.Plug();
            for (int i = 0; i < 100 && !GamePad.GetState(PlayerIndex.One).IsConnected; i++)
                yield return true;
            Assert.True(GamePad.GetState(PlayerIndex.One).IsConnected);

            // Right stick up and left, left stick right: angle up, power down, wind up.
            VirtualPad.SDL_JoystickSetVirtualAxis(pad, 3, short.MinValue + 1);
            VirtualPad.SDL_JoystickSetVirtualAxis(pad, 2, short.MinValue + 1);
            VirtualPad.SDL_JoystickSetVirtualAxis(pad, 0, short.MaxValue);
            for (int i = 0; i < 20; i++)
                yield return true;
            for (int axis = 0; axis < 4; axis++)
                VirtualPad.SDL_JoystickSetVirtualAxis(pad, axis, 0);
            yield return true;
            float wind = Wind.GetWind();
            Assert.InRange(wind, 15, 25);

            VirtualPad.SDL_JoystickSetVirtualButton(pad, 0, 1);        // A
            yield return true;
            Skill skill = Assert.Single(G.GetSkillList(), s => s.getName() == "Earth Mole Launcher");
            // Fired at 45 + wind degrees with power 50 - wind; wind and gravity have had one tick.
            float angle = MathHelper.ToRadians(45 + wind), power = 50 - wind;
            Assert.InRange(skill.VelocityX - 0.1f * power * MathF.Cos(angle), 0, 0.05f);
            Assert.InRange(skill.VelocityY - 0.1f * power * MathF.Sin(angle), -0.25f, -0.01f);   // gravity pulled it down
            Vector2 firedAt = skill.Center;
            for (int i = 0; i < 5; i++)
                yield return true;
            Assert.True(skill.CenterX > firedAt.X && skill.CenterY > firedAt.Y);

            VirtualPad.SDL_JoystickSetVirtualButton(pad, 0, 0);
            VirtualPad.SDL_JoystickSetVirtualButton(pad, 4, 1);        // Back closes it
            for (int i = 0; i < 10; i++)
                yield return true;
            Assert.Fail("Back did not close the prototype");
        }

        private sealed class Script : GameComponent
        {
            private readonly IEnumerator<bool> steps;
            public Script(Game game, IEnumerable<bool> steps) : base(game) { this.steps = steps.GetEnumerator(); }
            public override void Update(GameTime gameTime) { steps.MoveNext(); }
        }

        /// <summary>A game controller attached to the SDL library that the game loaded.</summary>
        private static class VirtualPad
        {
            static VirtualPad()
            {
                string sdl = File.ReadLines("/proc/self/maps").Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    .Where(f => f.Length >= 6 && Path.GetFileName(f[5]).StartsWith("libSDL2-2.0.so")).Select(f => f[5]).First();
                NativeLibrary.SetDllImportResolver(typeof(VirtualPad).Assembly, (name, asm, path) => name == "SDL2" ? NativeLibrary.Load(sdl) : IntPtr.Zero);
            }

            /// <summary>Type game controller, 6 axes, 15 buttons in controller order.</summary>
            public static IntPtr Plug()
            {
                return SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            }

            [DllImport("SDL2")] private static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
            [DllImport("SDL2")] private static extern IntPtr SDL_JoystickOpen(int index);
            [DllImport("SDL2")] public static extern int SDL_JoystickSetVirtualAxis(IntPtr pad, int axis, short value);
            [DllImport("SDL2")] public static extern int SDL_JoystickSetVirtualButton(IntPtr pad, int button, byte value);
        }
    }
}
