/*
 * Builds one of several stages: a constructor picks a stage, LoadMap sets its background and calls
 * the matching generator, and the generator fills G.ListOfBlocks with DestructibleBlock platforms
 * and creates decorative XNACS1Rectangle layers. Each Update call moves those layers by a small
 * fixed step and wraps each one back to a start position, so the motion loops. The layer arrays
 * exist only for stages whose generator creates them. Update touches only the arrays the current
 * stage created, so the cases in LoadMap and Update must stay paired. The sky, earth and desert
 * stages create nothing, and Update does nothing for them.
 */
using MibeVia._Global;
using MibeVia._Game._MapObjects;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNACS1Lib;

using System;
using System.Collections.Generic;
using System.Linq;

namespace MibeVia._Game._Maps
{
    public class Map
    {
        /// <summary>
        /// The enum's order fixes the integer codes used by Map(int): SkyMap is 0, LavaMap 1,
        /// WaterMap 2, EarthMap 3, DesertMap 4 and DefaultMap 5.
        /// </summary>
        public enum CurrentMap
        {
            SkyMap,
            LavaMap,
            WaterMap,
            EarthMap,
            DesertMap,
            DefaultMap
        }

        /// <summary>
        /// Set once at construction; LoadMap and Update both switch on it.
        /// </summary>
        private CurrentMap mCurrentMap;

        /// <summary>
        /// Two rows of two 600-wide tiles: indices 0 and 1 sit at height 40 and indices 2 and 3 at
        /// height 10. UpdateFrontLayer relies on this index split to give each row its speed.
        /// </summary>
        private XNACS1Rectangle[] frontLayers;

        /// <summary>
        /// Created only by the lava stage, and UpdateSmoke runs only for that stage, so the array
        /// is not read before it is filled.
        /// </summary>
        private XNACS1Rectangle[] smoke;

        /// <summary>
        /// Full-height backdrop created by the lava and water stages; Update does not move it.
        /// </summary>
        private XNACS1Rectangle layer2;

        /// <summary>
        /// Three columns of three stacked segments, created only by the water stage.
        /// </summary>
        private XNACS1Rectangle[] waterfall;

        public Map() // Default Map
        {
            mCurrentMap = CurrentMap.DefaultMap;
            LoadMap(mCurrentMap);
        }

        public Map(int map)
        {
            // The cast accepts any int, so 1 selects LavaMap. A value outside 0 to 5 matches no
            // case in LoadMap or Update, which means no blocks or layers are created and Update
            // does nothing.
            mCurrentMap = (Map.CurrentMap)map;
            LoadMap(mCurrentMap);
        }

        /// <summary>
        /// Only the stages with animated layers do work here; the other cases are empty.
        /// </summary>
        public void Update()
        {
            switch (mCurrentMap)
            {
            case CurrentMap.DefaultMap:
                UpdateFrontLayer();
                break;
            case CurrentMap.SkyMap:
                break;
            case CurrentMap.LavaMap:
                UpdateFrontLayer();
                UpdateSmoke();
                break;
            case CurrentMap.WaterMap:
                UpdateFrontLayer();
                UpdateWaterFalls();
                break;
            case CurrentMap.EarthMap:
                break;
            case CurrentMap.DesertMap:
                break;
            }
        }

        /// <summary>
        /// Only the default and lava stages set a background texture here; the other cases call
        /// their generator without setting one.
        /// </summary>
        private void LoadMap(CurrentMap mCurrentMap)
        {
            switch (mCurrentMap)
            {
            case CurrentMap.DefaultMap:
                XNACS1Base.World.SetBackgroundTexture("skybg3");
                GenerateDefaultMap();
                break;
            case CurrentMap.SkyMap:
                GenerateSkyMap();
                break;
            case CurrentMap.LavaMap:
                XNACS1Base.World.SetBackgroundTexture("firebg1");
                GenerateLavaMap();
                break;
            case CurrentMap.WaterMap:
                GenerateWaterMap();
                break;
            case CurrentMap.EarthMap:
                GenerateEarthMap();
                break;
            case CurrentMap.DesertMap:
                GenerateDesertMap();
                break;
            }
        }

        /// <summary>
        /// Builds a platform layout mirrored left to right: two wide 250 by 30 ledges at height
        /// 100, four tall narrow columns near x 0, and six 70 by 20 platforms in two tiers at
        /// heights 155 and 205.
        /// </summary>
        private void GenerateDefaultMap()
        {
            List<DestructibleBlock> blocks = new List<DestructibleBlock>();
            // Every default block passes 0 as the last argument, while the lava stage uses 2 and 5
            // and the water stage uses 1.
            blocks.Add(new DestructibleBlock(new Vector2(-145f, 100f), 250f, 30f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(145f, 100f), 250f, 30f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(5f, 170f), 10f, 170f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(-5f, 170f), 10f, 170f, 0d, 0));

            blocks.Add(new DestructibleBlock(new Vector2(15f, 155f), 10f, 140f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(-15f, 155f), 10f, 140f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(-155f, 155f), 70f, 20f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(-75f, 205f), 70f, 20f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(-235f, 205f), 70f, 20f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(155f, 155f), 70f, 20f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(75f, 205f), 70f, 20f, 0d, 0));
            blocks.Add(new DestructibleBlock(new Vector2(235f, 205f), 70f, 20f, 0d, 0));

            // Assigning the new list replaces the one G.ListOfBlocks held before, so afterwards
            // only this stage's blocks are in it.
            G.ListOfBlocks = blocks;

            // Each row has tiles at x 0 and x 600, one width apart, so the row spans 1200 units
            // before it wraps.
            frontLayers = new XNACS1Rectangle[4];
            frontLayers[0] = new XNACS1Rectangle(new Vector2(0, 40), 600, 120, "frontclouldlayer");
            frontLayers[1] = new XNACS1Rectangle(new Vector2(600, 40), 600, 120, "frontclouldlayer2");
            frontLayers[2] = new XNACS1Rectangle(new Vector2(0, 10), 600, 120, "frontclouldlayer2");
            frontLayers[3] = new XNACS1Rectangle(new Vector2(600, 10), 600, 120, "frontclouldlayer");
        }

        private void GenerateSkyMap()
        {
        }

        private void GenerateLavaMap()
        {
            // Five puffs at x -5 are stacked 30 units apart, from y 250 to 370, with sizes between
            // 55 and 65.
            smoke = new XNACS1Rectangle[5];
            int locationY = 250;
            int locationX = -5;
            smoke[0] = new XNACS1Rectangle(new Vector2(locationX, locationY), 60, 60, "smoke");
            smoke[1] = new XNACS1Rectangle(new Vector2(locationX, locationY + 30), 65, 65, "smoke");
            smoke[2] = new XNACS1Rectangle(new Vector2(locationX, locationY + 60), 55, 55, "smoke");
            smoke[3] = new XNACS1Rectangle(new Vector2(locationX, locationY + 90), 62, 62, "smoke");
            smoke[4] = new XNACS1Rectangle(new Vector2(locationX, locationY + 120), 58, 58, "smoke");

            // Centred at half the world height with a height equal to that height, so it covers y
            // 0 to WorldMax.Y across x -300 to 300.
            layer2 = new XNACS1Rectangle(new Vector2(0, XNACS1Base.World.WorldMax.Y/2f), 600, XNACS1Base.World.WorldMax.Y, "firebg2");

            List<DestructibleBlock> blocks = new List<DestructibleBlock>();

            // Most blocks come in pairs at the same x: one with last argument 2, and one with last
            // argument 5 placed 15 or 10 units above it. The two 20 by 40 blocks at x ±60 are the
            // only unpaired ones.
            blocks.Add(new DestructibleBlock(new Vector2(-155f, 95f), 260f, 20f, 0d, 2));
            blocks.Add(new DestructibleBlock(new Vector2(155f, 95f), 260f, 20f, 0d, 2));
            blocks.Add(new DestructibleBlock(new Vector2(-155f, 110f), 260f, 10f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(155f, 110f), 260f, 10f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(0f, 200f), 300f, 10f, 0d, 2));
            blocks.Add(new DestructibleBlock(new Vector2(0f, 210f), 300f, 10f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(-220f, 240f), 130f, 10f, 0d, 2));
            blocks.Add(new DestructibleBlock(new Vector2(-220f, 250f), 130f, 10f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(-220f, 160f), 130f, 10f, 0d, 2));
            blocks.Add(new DestructibleBlock(new Vector2(-220f, 170f), 130f, 10f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(220f, 240f), 130f, 10f, 0d, 2));
            blocks.Add(new DestructibleBlock(new Vector2(220f, 250f), 130f, 10f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(220f, 160f), 130f, 10f, 0d, 2));
            blocks.Add(new DestructibleBlock(new Vector2(220f, 170f), 130f, 10f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(-60f, 235f), 20f, 40f, 0d, 5));
            blocks.Add(new DestructibleBlock(new Vector2(60f, 235f), 20f, 40f, 0d, 5));

            G.ListOfBlocks = blocks;

            frontLayers = new XNACS1Rectangle[4];
            frontLayers[0] = new XNACS1Rectangle(new Vector2(0, 40), 600, 120, "frontlavalayer");
            frontLayers[1] = new XNACS1Rectangle(new Vector2(600, 40), 600, 120, "frontlavalayer2");
            frontLayers[2] = new XNACS1Rectangle(new Vector2(0, 10), 600, 120, "frontlavalayer2");
            frontLayers[3] = new XNACS1Rectangle(new Vector2(600, 10), 600, 120, "frontlavalayer");
        }

        private void GenerateWaterMap()
        {
            // Each column, at x -5, -120 and 180, holds three 160-tall segments centred at y 150,
            // 310 and 470, so the segments touch end to end.
            waterfall = new XNACS1Rectangle[9];
            int locationY = 150;
            int locationX = -5;
            waterfall[0] = new XNACS1Rectangle(new Vector2(locationX, locationY), 60, 160, "flow2");
            waterfall[1] = new XNACS1Rectangle(new Vector2(locationX, locationY + 160), 60, 160, "flow2");
            waterfall[2] = new XNACS1Rectangle(new Vector2(locationX, locationY + 320), 60, 160, "flow2");

            locationY = 150;
            locationX = -120;
            waterfall[3] = new XNACS1Rectangle(new Vector2(locationX, locationY), 60, 160, "flow2");
            waterfall[4] = new XNACS1Rectangle(new Vector2(locationX, locationY + 160), 60, 160, "flow2");
            waterfall[5] = new XNACS1Rectangle(new Vector2(locationX, locationY + 320), 60, 160, "flow2");

            locationY = 150;
            locationX = 180;
            waterfall[6] = new XNACS1Rectangle(new Vector2(locationX, locationY), 60, 160, "flow2");
            waterfall[7] = new XNACS1Rectangle(new Vector2(locationX, locationY + 160), 60, 160, "flow2");
            waterfall[8] = new XNACS1Rectangle(new Vector2(locationX, locationY + 320), 60, 160, "flow2");

            // Uses the same full-height placement as the lava backdrop, with a different texture.
            layer2 = new XNACS1Rectangle(new Vector2(0, XNACS1Base.World.WorldMax.Y/2f), 600, XNACS1Base.World.WorldMax.Y, "waterbgtry2");

            List<DestructibleBlock> blocks = new List<DestructibleBlock>();

            // Four 120 by 30 ledges at height 100 sit at x ±70 and ±220, followed by seven 70 by
            // 20 platforms; all of them pass 1 as the last argument.
            blocks.Add(new DestructibleBlock(new Vector2(-70f, 100f), 120f, 30f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(70f, 100f), 120f, 30f, 0d, 1));


            blocks.Add(new DestructibleBlock(new Vector2(-220f, 100f), 120f, 30f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(220f, 100f), 120f, 30f, 0d, 1));


            blocks.Add(new DestructibleBlock(new Vector2(0f, 155f), 70f, 20f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(-155f, 155f), 70f, 20f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(-75f, 205f), 70f, 20f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(-235f, 205f), 70f, 20f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(155f, 155f), 70f, 20f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(75f, 205f), 70f, 20f, 0d, 1));
            blocks.Add(new DestructibleBlock(new Vector2(235f, 205f), 70f, 20f, 0d, 1));

            G.ListOfBlocks = blocks;

            // All four water tiles share one texture, unlike the alternating textures of the other
            // stages.
            frontLayers = new XNACS1Rectangle[4];
            frontLayers[0] = new XNACS1Rectangle(new Vector2(0, 40), 600, 120, "frontwaterlayer");
            frontLayers[1] = new XNACS1Rectangle(new Vector2(600, 40), 600, 120, "frontwaterlayer");
            frontLayers[2] = new XNACS1Rectangle(new Vector2(0, 10), 600, 120, "frontwaterlayer");
            frontLayers[3] = new XNACS1Rectangle(new Vector2(600, 10), 600, 120, "frontwaterlayer");
        }

        private void GenerateEarthMap()
        {
        }

        private void GenerateDesertMap()
        {
        }

        /// <summary>
        /// The row at height 10 (indices 2 and 3) moves 0.15 per call, three times the 0.05 of the
        /// row at height 40.
        /// </summary>
        private void UpdateFrontLayer()
        {
            for (int i = 0; i < frontLayers.Count(); i++)
            {
                if (i < 2)
                    frontLayers[i].CenterX += 0.05f;
                else
                    frontLayers[i].CenterX += 0.15f;
                // A tile that reaches 600 jumps to -600, one tile width behind its partner. The
                // tile placed at 600 does this on the very first call: it lands at -600 while its
                // partner is at 0.05.
                if (frontLayers[i].CenterX >= 600)
                    frontLayers[i].CenterX = -600;
            }
        }

        private void UpdateSmoke()
        {
            for (int i = 0; i < smoke.Count(); i++)
            {
                // Each puff rises 0.1 per call and restarts at 250 once it reaches 400, so the
                // puff that starts at 370 wraps after 300 calls.
                smoke[i].CenterY += 0.1f;
                if (smoke[i].CenterY >= 400)
                    smoke[i].CenterY = 250;
            }
        }

        private void UpdateWaterFalls()
        {
            for (int i = 0; i < waterfall.Count(); i++)
            {
                // Segments fall 0.9 per call and restart at 470 once they reach -10, a 480-unit
                // loop that equals three 160-unit segments. After 178 calls the segment that
                // started at 150 is at -10.2 and jumps to 470, while the one that started at 470
                // is at 309.8, so the column stays joined.
                waterfall[i].CenterY += -.9f;
                if (waterfall[i].CenterY <= -10)
                    waterfall[i].CenterY = 470;
            }
        }
    }
}
