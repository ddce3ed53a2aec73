/*
 * Runs the match screen as a lazily created singleton. Load sets the world span, camera, player
 * count, empty skill and arcanian lists and the element map, and builds fixed pools of explosion
 * emitters and floating damage numbers and the wind UI. Update, while not unloading, advances the
 * map and redraws the wind bar. It moves skills and queues those that hit a block or arcanian in
 * G.ExplodingSkills, which ExplodeSkills later resolves against everything in range. It then ends
 * the match when too few players live and clamps arcanians to X ±300. Unload copies scores into G
 * before idling players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MibeVia._Screens._Model;
using MibeVia._Global;
using MibeVia._Utility;
using MibeVia._Game._GameUtility;
using MibeVia._Game._Maps;
using MibeVia._Game._Skills;
using MibeVia._Game._Arcanian;
using MibeVia._Game._MapObjects;

using XNACS1Lib;

namespace MibeVia._Screens
{
    public sealed class GameScreen: Screen
    {
        /// <summary>
        /// Created on the first Instance() call; the private constructor keeps other code from
        /// making a second screen.
        /// </summary>
        private static GameScreen instance;

        private Map mCurrentMap;
        private WorldCamera mWorldCamera;


        private XNACS1Circle mWindIndicator;
        private XNACS1Rectangle mWindBarBackground;
        private XNACS1Rectangle mCurWindBar;

        /// <summary>
        /// mCurrentParticleCount is a ring index into mAllParticles, wrapped by this size in
        /// UseParticleExplode.
        /// </summary>
        private int mNumOfParticlesAllowed = 10;
        private XNACS1ParticleEmitter.ExplodeEmitter[] mAllParticles;
        private int mCurrentParticleCount;
        
        /// <summary>
        /// mCurrentDamageNumsCount is a ring index into mDamageNumbers; once 20 numbers are shown,
        /// the next one reuses the oldest rectangle.
        /// </summary>
        private int mNumOfDamageNumsAllowed = 20;
        private XNACS1Rectangle[] mDamageNumbers;
        private int mCurrentDamageNumsCount;
        private GameScreen()
        {
        }

        /// <summary>
        /// Returns the same object on every call, so fields left by a previous match stay until
        /// Load overwrites them.
        /// </summary>
        public static GameScreen Instance()
        {
            if (instance == null)
                instance = new GameScreen();
            return instance;
        }

        public override void Load(List<ThePlayer> inputPlayers)
        {
            // Kept paused while the world and pools are rebuilt, and resumed at 163 once setup is
            // done.
            XNACS1Base.World.Paused = true;
            base.Load(inputPlayers);

            // set world size, start point and boundary
            G.WorldSize = 600f;
            // With size 600 the start point is (-300, 0), so world X runs from -300 to 300, the
            // same bounds CheckSideBorders enforces.
            G.WorldStartPoint = new Vector2(-G.WorldSize / 2, 0);
            XNACS1Base.World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);

            // set world camera
            mWorldCamera = new WorldCamera(new Vector2(0, XNACS1Base.World.WorldMax.Y/2), XNACS1Base.World.WorldMax.X);

            // check num of selected players (disconnected players excluded)
            CheckNumPlayers();

            // set resolution to 1680 x 1050
            XNACS1Base.SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 1);

            // set list of arcanians
            G.ListOfArcanians = new List<Arcanian>();

            // set list of skills
            G.ListOfSkills = new List<Skill>();

            // set map based off of which element maze the player has selected
            InitialMap();


            //Initializing Particle Emitters and XNACS1Rectangles that function as damage numbers
            mAllParticles = new XNACS1ParticleEmitter.ExplodeEmitter[mNumOfParticlesAllowed];
            // All emitters are built once here and reused round-robin by UseParticleExplode
            // instead of being created per explosion.
            for(int i = 0; i < mAllParticles.Count(); i++){
                mAllParticles[i] = new XNACS1ParticleEmitter.ExplodeEmitter(Vector2.Zero, 20, 5, "Particle001", Color.White, 15f, true);
            }
            mCurrentParticleCount = 0;

            mDamageNumbers = new XNACS1Rectangle[mNumOfDamageNumsAllowed];
            // Rectangles are transparent so only their label text is visible; an empty label shows
            // nothing until UseDamageNumbers fills it.
            for (int i = 0; i < mDamageNumbers.Count(); i++)
            {
                mDamageNumbers[i] = new XNACS1Rectangle(Vector2.Zero, 10, 10);
                mDamageNumbers[i].Color = Color.Transparent;
            }
            mCurrentDamageNumsCount = 0;


            // The tutorial opens only on the first run; later matches restart the background track
            // instead.
            if (G.FirstTime)
            {
                G.ToggleTutorial();
            }
            else
            {
                XNACS1Base.PlayBackgroundAudio(null, 0f);
                XNACS1Base.PlayBackgroundAudio("LordOfSky",0.5f);
            }
            
            XNACS1Base.World.Paused = false;

            // Only X and colors are fixed here; Update recomputes the Y position and size of the
            // wind UI each frame from camera 0.
            mWindBarBackground = new XNACS1Rectangle();
            mWindBarBackground.CenterX = 0;
            mWindBarBackground.Color = Color.DarkSlateGray;
            mWindBarBackground.LabelColor = Color.White;
            mCurWindBar = new XNACS1Rectangle();
            mCurWindBar.Color = Color.Green;
            mCurWindBar.LabelColor = Color.White;

            mWindIndicator = new XNACS1Circle();
            mWindIndicator.CenterX = 0;
            mWindIndicator.Color = Color.DarkGray;
            mWindIndicator.LabelColor = Color.White;
            mWindIndicator.Label = "Wind";
        }

        /// <summary>
        /// Reuses the emitter at the ring index, then advances it; with 10 emitters index 9 becomes
        /// 10 % 10 = 0. The explosion radius is truncated to int, so SingleStream's 10 gives size
        /// 10.
        /// </summary>
        public void UseParticleExplode(Skill incSkill)
        {
            mAllParticles[mCurrentParticleCount].Center = incSkill.Center;
            mAllParticles[mCurrentParticleCount].InitialSize = (int)incSkill.GetExplosionRadius().Radius;
            mAllParticles[mCurrentParticleCount].DefaultColor = incSkill.explodeColor;
            mAllParticles[mCurrentParticleCount].Explode(10);
            mCurrentParticleCount++;
            mCurrentParticleCount %= mNumOfParticlesAllowed;
        }

        /// <summary>
        /// Places the number 10 units above the arcanian with a fully opaque black label;
        /// UpdateDamageNumbers then floats and fades it.
        /// </summary>
        public void UseDamageNumbers(Arcanian incArcanian, int incDamage)
        {
            mDamageNumbers[mCurrentDamageNumsCount].Center = incArcanian.Center;
            mDamageNumbers[mCurrentDamageNumsCount].CenterY += 10;
            mDamageNumbers[mCurrentDamageNumsCount].Label = ""+incDamage;
            Color initDamageTextColor = Color.Black;
            mDamageNumbers[mCurrentDamageNumsCount].LabelColor = initDamageTextColor;

            mCurrentDamageNumsCount++;
            mCurrentDamageNumsCount %= mNumOfDamageNumsAllowed;
            
        }

        /// <summary>
        /// Runs every frame over all 20 rectangles: each rises 0.3 and loses 4 alpha. From 255,
        /// alpha is 11 after 61 frames, 7 after 62 and 0 after 63. The ≤10 branch stops the byte
        /// from wrapping past zero back to a high value.
        /// </summary>
        public void UpdateDamageNumbers()
        {
            for (int i = 0; i < mDamageNumbers.Count(); i++)
            {
                mDamageNumbers[i].CenterY += 0.3f;

                Color damageTextColor = mDamageNumbers[i].LabelColor;
                if (damageTextColor.A <= 10)
                    damageTextColor.A = 0;                    
                else 
                    damageTextColor.A -= 4;
                mDamageNumbers[i].LabelColor = damageTextColor;

            }
        }

        /// <summary>
        /// Scores are calculated only for connected players, but all four slots are copied into G,
        /// so thePlayers must hold at least four entries.
        /// </summary>
        public override void Unload()
        {
            // update score
            for (int i = 0; i < G.MAX_PLAYERS; i++)
                if (thePlayers[i].IsConnected())
                    thePlayers[i].CalculateScore();
            G.P1Score = thePlayers[0].GetScore();
            G.P2Score = thePlayers[1].GetScore();
            G.P3Score = thePlayers[2].GetScore();
            G.P4Score = thePlayers[3].GetScore();

            for (int i = 0; i < G.MAX_PLAYERS; i++)
                if (thePlayers[i].IsConnected())
                    thePlayers[i].ChangeToIdleState();

            base.Unload();
        }

        public override void Update()
        {
            // While unloading, all gameplay below is skipped; only the camera and damage numbers
            // keep updating.
            if (!mUnload)
            {
                base.Update();

                if (mCurrentMap != null)
                    mCurrentMap.Update();

                // Wind indicator
                float wind;
                // Bar width is |wind| / 30 of a half-bar of 8 radii; e.g. wind 30 with radius r
                // gives width 8r. Centered at r + 4r, it spans r to 9r, exactly the right half of
                // the 18r background.
                float maxWind = 30;
                wind = Wind.GetWind();
                // Sized and placed from camera 0's view, so the indicator follows that camera.
                mWindIndicator.Radius = G.mCameras[0].ViewMax.X / 25;
                mWindIndicator.CenterY = G.mCameras[0].ViewMin.Y + 0.16f * G.mCameras[0].ViewMax.Y;
                mWindBarBackground.CenterY = mWindIndicator.CenterY;
                mWindBarBackground.Height = mWindIndicator.Radius / 3;
                mWindBarBackground.Width = mWindIndicator.Radius * 2 * 9;
                mCurWindBar.CenterY = mWindBarBackground.CenterY;
                mCurWindBar.Height = mWindBarBackground.Height;
                mCurWindBar.Width = Math.Abs(wind) / maxWind * mWindIndicator.Radius * 2 * 4; // multiplide by 4 coz half of window
                if (wind > 0)
                {
                    mWindIndicator.Texture = "UI/windUIright";
                    mCurWindBar.CenterX = mWindIndicator.Radius + mCurWindBar.Width / 2;
                    mCurWindBar.Label = wind.ToString();
                }
                else if (wind < 0)
                {
                    mWindIndicator.Texture = "UI/windUIleft";
                    // Negated so the label shows the magnitude; the bar is mirrored to the left of
                    // the indicator.
                    wind = -wind;
                    mCurWindBar.CenterX = -(mWindIndicator.Radius + mCurWindBar.Width / 2);
                    mCurWindBar.Label = wind.ToString();
                }
                else
                {
                    mWindIndicator.Texture = "UI/windUIblank";
                    mCurWindBar.CenterX = mWindIndicator.Radius + mCurWindBar.Width / 2;
                    mCurWindBar.Label = "";
                }
                // Raised above other drawn objects only while the game is not paused.
                if(!G.WorldIsPaused)
                    mWindIndicator.TopOfAutoDrawSet();

                // Skill
                for (int si = 0; si < G.ListOfSkills.Count; si++)
                {
                    // Each skill moves first, then is tested against blocks and arcanians; a hit
                    // only queues it, and damage is dealt later in ExplodeSkills.
                    Skill curSkill = G.ListOfSkills.ElementAt(si);
                    curSkill.UpdateSkill();

                    // A skill explodes at its first hit only; once out of the list it hits
                    // nothing more.
                    for (int di = 0; di < G.ListOfBlocks.Count; di++)
                        if (G.ListOfSkills.Contains(curSkill) && G.ListOfBlocks.ElementAt(di).CollideWithPieces(curSkill))
                        {
                            UseParticleExplode(curSkill);
                            G.ExplodingSkills.Add(curSkill);
                            G.ListOfSkills.Remove(curSkill);
                        }

                    for (int ai = 0; ai < G.ListOfArcanians.Count; ai++)
                    {
                        if (G.ListOfSkills.Contains(curSkill) && curSkill.Collided(G.ListOfArcanians.ElementAt(ai)))
                        {
                            UseParticleExplode(curSkill);
                            G.ExplodingSkills.Add(curSkill);
                            G.ListOfSkills.Remove(curSkill);
                        }
                    }

                    // The next skill moved into this index when this one left the list.
                    if (!G.ListOfSkills.Contains(curSkill))
                        si--;
                }

                // Blocks act on each arcanian that is neither null nor dying or spawning.
                for (int bi = 0; bi < G.ListOfBlocks.Count; bi++)
                    for (int ai = 0; ai < G.ListOfArcanians.Count; ai++)
                    {
                        if (G.ListOfArcanians.ElementAt(ai) != null &&
                            !G.ListOfArcanians.ElementAt(ai).IsDyingOrSpawning())
                            G.ListOfBlocks.ElementAt(bi).Update(G.ListOfArcanians.ElementAt(ai));

                    }

                // Runs after collision testing, so skills queued this frame explode in the same
                // frame.
                ExplodeSkills();

                WindManager.Update();

                // end the game when too few players are alive
                if (G.NumOfPlayers > 1)
                {
                    // A multiplayer match ends when one or fewer players have lives left, a solo
                    // match when none do. The Exit check keeps this from replacing an exit already
                    // under way.
                    if (CheckAlive() <= 1 && G.cWorldState != G.eWorldState.Exit)
                        G.ChangeScreen(G.eWorldState.GameOver);
                }
                else
                {
                    if (CheckAlive() <= 0 && G.cWorldState != G.eWorldState.Exit)
                        G.ChangeScreen(G.eWorldState.GameOver);
                }
                // check if the players reaches the borders

                for (int i = 0; i < G.ListOfArcanians.Count(); i++)
                {
                    // Runs after the game-over check, over every arcanian, including dying or
                    // spawning ones.
                    CheckSideBorders(G.ListOfArcanians.ElementAt(i));
                }
            }
               
            // Runs even while unloading so the view and fading numbers keep moving.
            mWorldCamera.Update();
            UpdateDamageNumbers();
        }

        public override void HandleInput(InputState input)
        {
            if (!mUnload)
            {
                // Pause toggles before base input handling, within the same frame.
                if (input.IsPause(null))
                {
                    G.TogglePause();
                }
                base.HandleInput(input);
            }



        }

        /// <summary>
        /// Unlike Update's path, this explodes the skill and applies damage directly for each live
        /// arcanian it touches, without using the G.ExplodingSkills queue.
        /// </summary>
        private void SkillCollideArcanian(Skill curSkill)
        {
            for (int ai = 0; ai < G.ListOfArcanians.Count; ai++)
            {
                Arcanian curArcanian = G.ListOfArcanians.ElementAt(ai);
                if (curArcanian != null && !curArcanian.IsDyingOrSpawning())
                    if (curSkill.Collided(curArcanian))
                    {
                        curSkill.Explode();
                        curArcanian.TakeDamage(curSkill.ApplyDamage());
                    }
            }
        }

        /// <summary>
        /// For every block, updates it against each live arcanian, then checks block–projectile
        /// collision against every current skill.
        /// </summary>
        private void CollideWithBlocks()
        {
            for (int bi = 0; bi < G.ListOfBlocks.Count; bi++)
            {
                for (int ai = 0; ai < G.ListOfArcanians.Count; ai++)
                {
                    if (G.ListOfArcanians.ElementAt(ai) != null && !G.ListOfArcanians.ElementAt(ai).IsDyingOrSpawning())
                        G.ListOfBlocks.ElementAt(bi).Update(G.ListOfArcanians.ElementAt(ai));

                }
                for (int ski = 0; ski < G.ListOfSkills.Count(); ski++)
                {
                    G.ListOfBlocks.ElementAt(bi).UpdateBlockProjectileCollision(G.ListOfSkills.ElementAt(ski));
                }
            }
        }

        /// <summary>
        /// Counts players whose selection reached Finish; Update uses G.NumOfPlayers to choose the
        /// game-over threshold.
        /// </summary>
        private void CheckNumPlayers()
        {
            int count = 0;
            if (G.P1SelectState == G.eSelectScreenState.Finish)
                count++;
            if (G.P2SelectState == G.eSelectScreenState.Finish)
                count++;
            if (G.P3SelectState == G.eSelectScreenState.Finish)
                count++;
            if (G.P4SelectState == G.eSelectScreenState.Finish)
                count++;
            G.NumOfPlayers = count;
        }

        /// <summary>
        /// Counts player slots with lives above zero; if thePlayers is null every check
        /// short-circuits and the result is 0.
        /// </summary>
        private int CheckAlive()
        {
            int count = 0;
            for (int i = 0; i < G.MAX_PLAYERS; i++)
            {
                if (thePlayers != null && thePlayers[i].GetLive() > 0)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Any selection other than these three leaves mCurrentMap unchanged, and Update skips map
        /// updates while it is null.
        /// </summary>
        private void InitialMap()
        {
            switch (G.cMapSelect)
            {
                case G.eMapSelectState.Fire:
                    mCurrentMap = new Map(1);
                    break;
                case G.eMapSelectState.Wind:
                    mCurrentMap = new Map(5);
                    break;
                case G.eMapSelectState.Water:
                    mCurrentMap = new Map(2);
                    break;
            }
        }

        /// <summary>
        /// Each queued skill damages every arcanian inside its explosion radius, not only the one
        /// it struck, then shows damage numbers. Every block is offered the skill for damage before
        /// Explode. Damage is truncated to int for display, e.g. 30.0 shows "30". The queue is
        /// cleared so no skill explodes twice.
        /// </summary>
        private void ExplodeSkills()
        {
            if (G.ExplodingSkills.Count() == 0)
                return;
            for (int i = 0; i < G.ExplodingSkills.Count(); i++)
            {
                Skill curSkill = G.ExplodingSkills.ElementAt(i);
                for (int ai = 0; ai < G.ListOfArcanians.Count(); ai++)
                {
                    if (curSkill.GetExplosionRadius().Collided(G.ListOfArcanians.ElementAt(ai)))
                    {
                        G.ListOfArcanians.ElementAt(ai).TakeDamage(curSkill.ApplyDamage());
                        UseDamageNumbers(G.ListOfArcanians.ElementAt(ai),(int) curSkill.ApplyDamage());
                    }
                }
                for (int bi = 0; bi < G.ListOfBlocks.Count(); bi++)
                {
                    G.ListOfBlocks.ElementAt(bi).TakeDamageToBlocks(curSkill);
                }
                curSkill.Explode();
            }
            G.ExplodingSkills.Clear();
        }

        /// <summary>
        /// Keeps the whole body inside X ±300; e.g. radius 5 at X 298 gives 298 + 5 &gt; 300, so X
        /// becomes 295.
        /// </summary>
        private void CheckSideBorders(Arcanian incArcaian)
        {
            if (incArcaian.CenterX + incArcaian.Radius > 300f)
                incArcaian.CenterX = 300f - incArcaian.Radius;
            else if (incArcaian.CenterX - incArcaian.Radius < -300f)
                incArcaian.CenterX = -300f + incArcaian.Radius;
        }

    }
}
