using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib.XNACS1Lib.GamePadSupport;

namespace XNACS1Lib
{
    /// <summary>
    /// The game: a subclass builds its world in InitializeWorld and changes it in UpdateWorld,
    /// which runs World.TicksInASecond times a second. After each UpdateWorld, unless the world
    /// is paused, travelling objects move by their velocity and drawn ones step their animation.
    /// </summary>
    public class XNACS1Base : Game
    {
        private static XNACS1Base sm_Game;
        private static Random sm_Random = new Random();
        private static TextureManager sm_Textures;
        private static AudioManager sm_Audio;
        private static XNACS1OrthogonalCamera sm_Camera;
        private static Vector2 sm_WindowSize;
        private static string sm_Status;

        private GraphicsDeviceManager m_Graphics;

        public static XNACS1GamePad GamePad { get; } = new XNACS1GamePad();
        public static XNACS1OrthogonalCamera OrthoCamera0 { get { return sm_Camera; } }

        public XNACS1Base()
        {
            sm_Game = this;
            m_Graphics = new GraphicsDeviceManager(this);
            sm_WindowSize = new Vector2(m_Graphics.PreferredBackBufferWidth, m_Graphics.PreferredBackBufferHeight);
            Content.RootDirectory = ResourceTable.ContentFolder;
            IsFixedTimeStep = true;
            TargetElapsedTime = TimeSpan.FromSeconds(1.0 / World.TicksInASecond);
        }

        protected virtual void InitializeWorld() { }
        protected virtual void UpdateWorld() { }

        protected override void Initialize()
        {
            base.Initialize();
            sm_Textures = new TextureManager(Content);
            sm_Audio = new AudioManager(Content);
            SpriteFont font = null;
            if (File.Exists(Path.Combine(AppContext.BaseDirectory, ResourceTable.ContentFolder, "Fonts", "Label.xnb")))
                font = Content.Load<SpriteFont>("Fonts/Label");
            // Primitives tell the helper when they are made, so it comes before any world.
            GameObject.SetDrawHelper(new XNACS1LibDrawHelper(GraphicsDevice, sm_Textures, font));
            World.SetWorldCoordinate(Vector2.Zero, 100);
            InitializeWorld();
        }

        protected override void Update(GameTime gameTime)
        {
            GamePad.Update();
            UpdateWorld();
            if (!World.Paused)
                GameObject.sm_DrawHelper.TravelAndAnimate();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            GameObject.sm_DrawHelper.DrawAll(sm_Camera, World.BackgroundTexture, sm_Status);
            base.Draw(gameTime);
        }

        /// <summary>
        /// Sets full screen and the window's size in pixels; a call that changes nothing does
        /// nothing. The last argument is not used.
        /// </summary>
        public static void SetAppWindowPixelDimension(bool fullScreen, int widthInPixel, int heightInPixel, int unused)
        {
            GraphicsDeviceManager g = sm_Game.m_Graphics;
            if (g.IsFullScreen == fullScreen && g.PreferredBackBufferWidth == widthInPixel && g.PreferredBackBufferHeight == heightInPixel)
                return;
            g.IsFullScreen = fullScreen;
            g.PreferredBackBufferWidth = widthInPixel;
            g.PreferredBackBufferHeight = heightInPixel;
            g.ApplyChanges();
            sm_WindowSize = new Vector2(widthInPixel, heightInPixel);
            World.SetWorldCoordinate(World.WorldMin, World.WorldDimension.X);
        }

        /// <summary>The library draws one view, through OrthoCamera0.</summary>
        public static void SetNumCameraViews(int n) { }

        public static void PlayACue(string cueName)
        {
            if (sm_Audio != null)
                sm_Audio.PlayCue(cueName);
        }

        /// <summary>Loops the named sound at the given volume; null stops it.</summary>
        public static void PlayBackgroundAudio(string audioName, float level)
        {
            if (sm_Audio != null)
                sm_Audio.PlayBackground(audioName, level);
        }

        public static void EchoToBottomStatus(string msg)
        {
            sm_Status = msg;
        }

        /// <summary>A random whole number from min to max, both included.</summary>
        public static int RandomInt(int min, int max)
        {
            return sm_Random.Next(min, max + 1);
        }

        /// <summary>
        /// The world's coordinates: a rectangle whose height follows the window's shape.
        /// </summary>
        public static class World
        {
            private static Vector2 sm_Min, sm_Max;

            public static int TicksInASecond { get { return 40; } }
            public static bool Paused { get; set; }
            public static Vector2 WorldMin { get { return sm_Min; } }
            public static Vector2 WorldMax { get { return sm_Max; } }
            public static Vector2 WorldDimension { get { return sm_Max - sm_Min; } }
            internal static string BackgroundTexture { get; private set; }

            /// <summary>
            /// The world starts at min and is width wide, and the drawing camera shows all of it.
            /// </summary>
            public static void SetWorldCoordinate(Vector2 min, float width)
            {
                sm_Min = min;
                sm_Max = min + new Vector2(width, width * sm_WindowSize.Y / sm_WindowSize.X);
                sm_Camera = new XNACS1OrthogonalCamera(sm_Min, sm_Max, sm_WindowSize);
            }

            /// <summary>Draws the named texture behind everything; null clears it.</summary>
            public static void SetBackgroundTexture(string texture)
            {
                BackgroundTexture = texture;
            }

            public static void RemoveAllFromDrawSet()
            {
                GameObject.sm_DrawHelper.RemoveAllFromDrawSet();
            }

            /// <summary>
            /// Moves a primitive that reaches past an edge of the world back inside, and tells
            /// which edge it reached: left, right, bottom and top are tested in that order.
            /// </summary>
            public static BoundCollideStatus ClampAtWorldBound(XNACS1Primitive p)
            {
                Vector2 half = (p.MaxBound - p.MinBound) / 2;
                if (p.MinBound.X < sm_Min.X) { p.CenterX = sm_Min.X + half.X; return BoundCollideStatus.CollideLeft; }
                if (p.MaxBound.X > sm_Max.X) { p.CenterX = sm_Max.X - half.X; return BoundCollideStatus.CollideRight; }
                if (p.MinBound.Y < sm_Min.Y) { p.CenterY = sm_Min.Y + half.Y; return BoundCollideStatus.CollideBottom; }
                if (p.MaxBound.Y > sm_Max.Y) { p.CenterY = sm_Max.Y - half.Y; return BoundCollideStatus.CollideTop; }
                return BoundCollideStatus.InsideBound;
            }
        }
    }
}
