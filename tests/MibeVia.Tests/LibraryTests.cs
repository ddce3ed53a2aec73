/*
 * Checks the XNACS1Lib behaviour the game builds on: shape collision and relative position,
 * sprite-sheet frame stepping, world size and edge clamping, pausing, draw order and texture
 * lookup by name. Shapes and sprites are built and called directly; tests that need the world to
 * run switch G to the credits screen and step the fixture. PixelAt draws the whole draw set into
 * an offscreen target and reads one pixel back, so draw order and visibility are checked by
 * colour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MibeVia._Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNACS1Lib;
using Xunit;

namespace MibeVia.Tests
{
    /// <summary>
    /// Same collection as the game tests, so these run one after another with them on the shared
    /// game state.
    /// </summary>
    [Collection("Game")]
    public class LibraryTests
    {
        private readonly GameFixture fx;
        public LibraryTests(GameFixture fixture) { fx = fixture; }

        [Fact]
        public void Circles_and_rectangles_collide_when_their_shapes_meet()
        {
            XNACS1Circle a = new XNACS1Circle(new Vector2(0, 0), 2);
            XNACS1Rectangle r = new XNACS1Rectangle(new Vector2(10, 0), 4, 4);     // x 8..12, y -2..2
            // Radii 2 and 2 with centres 4 apart touch exactly; at 4.1 apart a 0.1 gap is left.
            Assert.True(a.Collided(new XNACS1Circle(new Vector2(4, 0), 2)));       // touching
            Assert.False(a.Collided(new XNACS1Circle(new Vector2(4.1f, 0), 2)));
            // Radius 1 at x 7 reaches x 8, the rectangle's left edge.
            XNACS1Circle atEdge = new XNACS1Circle(new Vector2(7, 0), 1);
            Assert.True(atEdge.Collided(r));
            Assert.True(r.Collided(atEdge));
            // Inside the rectangle's bounding square, but off its corner.
            Assert.False(new XNACS1Circle(new Vector2(7, 3), 1.2f).Collided(r));
            // The 2×2 box at (13, 3) spans x 12..14 and y 2..4, sharing only the corner (12, 2),
            // which counts; at x 15 it spans 14..16, clear of 12.
            Assert.True(r.Collided(new XNACS1Rectangle(new Vector2(13, 3), 2, 2)));
            Assert.False(r.Collided(new XNACS1Rectangle(new Vector2(15, 0), 2, 2)));
        }

        [Fact]
        public void Above_LeftOf_and_RightOf_compare_centers()
        {
            XNACS1Rectangle block = new XNACS1Rectangle(new Vector2(0, 0), 10, 10);
            // The circle's bottom, y 5, touches the block's top, yet the comparisons go by
            // centres: (4, 6) against (0, 0).
            XNACS1Circle onTop = new XNACS1Circle(new Vector2(4, 6), 1);
            Assert.False(block.Above(onTop));
            Assert.True(onTop.Above(block));
            Assert.True(block.LeftOf(onTop));
            Assert.False(block.RightOf(onTop));
            Assert.True(onTop.RightOf(block));
        }

        [Fact]
        public void Sprite_frames_count_across_rows_and_step_after_their_ticks()
        {
            XNACS1Rectangle s = new XNACS1Rectangle();
            s.SetTextureSpriteSheet("Explode", 10, 2, 0);
            // From frame (0, 0) to (5, 1) with 10 frames per row gives indices 0 to 15, each held
            // for 2 updates.
            s.SetTextureSpriteAnimationFrames(0, 0, 5, 1, 2);
            s.UseSpriteSheetAnimation = true;
            List<int> seen = new List<int>();
            for (int i = 0; i < 32; i++)
            {
                s.UpdateAnimation();
                seen.Add(s.CurrentSpriteSheetFrameX);
            }
            // Update i shows frame (i + 1) / 2, so i 29 shows 15 and i 31 would be 16, which wraps
            // to 0.
            Assert.Equal(new[] { 0, 1, 1, 2 }, seen.Take(4));
            Assert.Equal(15, seen[29]);
            Assert.Equal(0, seen[31]);

            s.UseSpriteSheetAnimation = false;
            s.UpdateAnimation();
            s.UpdateAnimation();
            // With animation off, updates leave the frame where it was.
            Assert.Equal(0, s.CurrentSpriteSheetFrameX);

            s.SetTextureSpriteAnimationFrames(1, 0, 3, 0, 1, SpriteSheetAnimationMode.AnimateBackward);
            s.UseSpriteSheetAnimation = true;
            // A backward range starts at its end frame, 3, as soon as it is set, before any
            // update.
            List<int> back = new List<int> { s.CurrentSpriteSheetFrameX };
            for (int i = 0; i < 3; i++) { s.UpdateAnimation(); back.Add(s.CurrentSpriteSheetFrameX); }
            Assert.Equal(new[] { 3, 2, 1, 3 }, back);
        }

        [Fact]
        public void World_height_follows_the_window_and_clamping_reports_the_edge()
        {
            // The height is 600 × 1050 / 1680 = 375, the aspect of the 1680×1050 target PixelAt
            // renders into.
            XNACS1Base.World.SetWorldCoordinate(new Vector2(-300, 0), 600);
            Assert.Equal(new Vector2(300, 375), XNACS1Base.World.WorldMax);
            Assert.Equal(new Vector2(600, 375), XNACS1Base.World.WorldDimension);
            Assert.Equal(new Vector2(-300, 0), XNACS1Base.OrthoCamera0.ViewMin);
            Assert.Equal(new Vector2(300, 375), XNACS1Base.OrthoCamera0.ViewMax);

            XNACS1Circle c = new XNACS1Circle(new Vector2(-299, -1), 5);   // past left and bottom
            // Each call reports and fixes one edge: left first, moving x to -300 + 5; the second
            // call reports the bottom and moves y to 0 + 5.
            Assert.Equal(BoundCollideStatus.CollideLeft, XNACS1Base.World.ClampAtWorldBound(c));
            Assert.Equal(-295, c.CenterX);
            Assert.Equal(BoundCollideStatus.CollideBottom, XNACS1Base.World.ClampAtWorldBound(c));
            Assert.Equal(5, c.CenterY);
            c.Center = new Vector2(298, 100);
            // 298 plus radius 5 passes the right edge at 300.
            Assert.Equal(BoundCollideStatus.CollideRight, XNACS1Base.World.ClampAtWorldBound(c));
            c.Center = new Vector2(0, 373);
            Assert.Equal(BoundCollideStatus.CollideTop, XNACS1Base.World.ClampAtWorldBound(c));
            // 373 plus 5 passes the top at 375, so y is clamped to 375 − 5 = 370.
            Assert.Equal(370, c.CenterY);
            Assert.Equal(BoundCollideStatus.InsideBound, XNACS1Base.World.ClampAtWorldBound(c));
        }

        [Fact]
        public void A_paused_world_neither_moves_nor_animates()
        {
            G.ChangeScreen(G.eWorldState.CreditScreen);
            XNACS1Circle p = new XNACS1Circle(Vector2.Zero, 1);
            p.Velocity = new Vector2(1, 0);
            p.ShouldTravel = true;
            p.SetTextureSpriteSheet("Ball", 4, 1, 0);
            p.SetTextureSpriteAnimationFrames(0, 0, 3, 0, 1);
            p.UseSpriteSheetAnimation = true;

            // Paused, one tick must leave both the position and the frame.
            XNACS1Base.World.Paused = true;
            fx.Tick();
            Assert.Equal(0, p.CenterX);
            Assert.Equal(0, p.CurrentSpriteSheetFrameX);

            XNACS1Base.World.Paused = false;
            fx.Tick();
            // Unpaused, one tick moves x by the velocity of 1 and steps one frame, since each
            // frame lasts one tick.
            Assert.Equal(1, p.CenterX);
            Assert.Equal(1, p.CurrentSpriteSheetFrameX);
            // Travel is switched off so the circle does not keep moving in later ticks.
            p.ShouldTravel = false;
        }

        [Fact]
        public void The_last_of_the_draw_set_is_drawn_on_top_and_invisible_ones_are_skipped()
        {
            G.ChangeScreen(G.eWorldState.CreditScreen);
            // The draw set is emptied so only the two rectangles made below are drawn.
            XNACS1Base.World.RemoveAllFromDrawSet();
            Vector2 at = XNACS1Base.World.WorldMin + XNACS1Base.World.WorldDimension / 2;
            XNACS1Rectangle red = new XNACS1Rectangle(at, 50, 50);
            red.Color = Color.Red;
            XNACS1Rectangle blue = new XNACS1Rectangle(at, 50, 50);
            blue.Color = Color.Blue;
            // Blue was created last, so it is drawn on top.
            Assert.Equal(Color.Blue, PixelAt(at));
            red.TopOfAutoDrawSet();
            Assert.Equal(Color.Red, PixelAt(at));
            red.Visible = false;
            Assert.Equal(Color.Blue, PixelAt(at));
        }

        private Color PixelAt(Vector2 world)
        {
            // Draws everything into a black 1680×1050 target, maps the world point to pixels with
            // the camera's WorldToPixel, and reads that one pixel.
            GraphicsDevice gd = fx.Game.GraphicsDevice;
            using (RenderTarget2D rt = new RenderTarget2D(gd, 1680, 1050))
            {
                gd.SetRenderTarget(rt);
                gd.Clear(Color.Black);
                GameObject.sm_DrawHelper.DrawAll(XNACS1Base.OrthoCamera0, null, null);
                // The target is unbound before GetData reads from it.
                gd.SetRenderTarget(null);
                Vector2 px = Vector2.Transform(world, XNACS1Base.OrthoCamera0.WorldToPixel);
                Color[] c = new Color[1];
                rt.GetData(0, new Rectangle((int)px.X, (int)px.Y, 1, 1), c, 0, 1);
                return c[0];
            }
        }

        [Fact]
        public void Resources_are_found_by_file_and_indexed_in_the_order_found()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Content", "Textures");
            Directory.CreateDirectory(dir);
            // Empty files are enough, since only their names are looked up.
            File.WriteAllText(Path.Combine(dir, "first.xnb"), "");
            File.WriteAllText(Path.Combine(dir, "second.xnb"), "");
            TextureManager table = new TextureManager(null);
            Assert.Null(table.FindResourceFile("missing"));
            Assert.Equal(-1, table.FindResourceIndex("missing"));
            // The path found is relative to Content and has no extension.
            Assert.Equal(Path.Combine("Textures", "second"), table.FindResourceFile("second"));
            table.FindResourceFile("first");
            table.FindResourceFile("second");
            // Indices follow the order of lookups, not of files: second was found first, so it
            // gets 0 and first 1; repeat lookups and the missed name take no index.
            Assert.Equal(0, table.FindResourceIndex("second"));
            Assert.Equal(1, table.FindResourceIndex("first"));
        }
    }
}
