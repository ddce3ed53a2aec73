/*
 * Plays the intro animation as a state machine driven by the global G.cSplashStage, moving forward
 * one step per Update call. Two bars slide in, three explosion sprites play one after another, the
 * bars slide out, the screen fades to black, then the logos appear from behind a fading overlay
 * with a sound and a vibration. After that an eye blinks, everything fades to black again and the
 * main menu is shown. Load builds every rectangle hidden or off screen, Update moves the stages
 * forward, and HandleInput lets a cancel input jump straight to End. The step counters, flags and
 * delays are set only by their initializers, and Load does not reset them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using MibeVia._Utility;
using MibeVia;
using MibeVia._Core;
using MibeVia._Screens._Model;
using MibeVia._Global;

namespace MibeVia._Screens
{
    public class SplashScreen : Screen
    {
        /// <summary>
        /// The one shared instance, created lazily by Instance.
        /// </summary>
        static SplashScreen instance;

        /*======stage1, stage3,stage4 block ======*/
        XNACS1Rectangle mBlockTop, mBlockBot;
        Vector2 Displacement, vBlockTop, vBlockBot;
        /// <summary>
        /// Alpha step per update used by every fade: going from 0 past 255 in steps of 4 takes 64
        /// updates.
        /// </summary>
        int iFadeOut = 4;

        /*======stage2 block======*/
        int count = 1;
        /// <summary>
        /// Each flag makes sure the start code for its explosion runs only once.
        /// </summary>
        bool b1, b2, b3;
        XNACS1Rectangle w1, w2, w3;
        Vector2 vw1, vw2, vw3;
        bool bHoly;
        /// <summary>
        /// Number of updates to wait after the third explosion before Stage3 begins; the same
        /// pattern is used by s5Delay and s6Delay.
        /// </summary>
        int s2Delay = 30;

        /*=====stage3 black screen block=====*/
        XNACS1Rectangle bg;
        XNACS1Rectangle fg;
        int bgAlpha;
        /// <summary>
        /// The foreground overlay starts fully opaque, is faded out in Stage5 and faded back in
        /// during End.
        /// </summary>
        int fgAlpha;

        /*=====stage5 Syratix team block=====*/
        XNACS1Rectangle team;
        Vector2 vteam;
        bool bEletric;
        int s5Delay = 30;

        Vector2 veye,vuwb_logo;
        XNACS1Rectangle eye,uwb_logo;
        bool bEye, bBlick1, bBlick2;
        int s6Delay = 30;

        /// <summary>
        /// The constructor is private so the screen can only be obtained through Instance.
        /// </summary>
        SplashScreen()
            : base()
        {

        }

        public static SplashScreen Instance()
        {
            if (instance == null) instance = new SplashScreen();
            return instance;
        }

        public override void Load(List<ThePlayer> inputPlayers)
        {
            // The world is paused while the objects are built and unpaused at the end of Load.
            XNACS1Base.World.Paused = true;
            base.Load(inputPlayers);
            G.WorldStartPoint = G.DefaultWorldStartPoint;
            XNACS1Base.SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 0);
            XNACS1Base.World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);
            XNACS1Base.World.SetBackgroundTexture("skybg3");

            // The offset is one world width, so each bar starts a full world width away from its
            // target: the top bar to the left, the bottom bar to the right.
            Displacement = new Vector2(XNACS1Base.World.WorldMax.X, 0);
            vBlockTop = new Vector2(XNACS1Base.World.WorldMax.X * 0.5f, XNACS1Base.World.WorldMax.Y * 0.85f);
            vBlockBot = new Vector2(XNACS1Base.World.WorldMax.X * 0.5f, XNACS1Base.World.WorldMax.Y * 0.65f);

            mBlockTop = new XNACS1Rectangle(vBlockTop - Displacement, 180, 30, "BlockTop");
            mBlockBot = new XNACS1Rectangle(vBlockBot + Displacement, 180, 30, "BlockBot");

            // The three explosions sit at 40%, 50% and 60% of the width, at the height between the
            // two bars.
            vw1 = new Vector2(XNACS1Base.World.WorldMax.X * 0.4f, XNACS1Base.World.WorldMax.Y * 0.75f);
            vw2 = new Vector2(XNACS1Base.World.WorldMax.X * 0.5f, XNACS1Base.World.WorldMax.Y * 0.75f);
            vw3 = new Vector2(XNACS1Base.World.WorldMax.X * 0.6f, XNACS1Base.World.WorldMax.Y * 0.75f);

            w1 = new XNACS1Rectangle(vw1, 90, 90);
            w1.Visible = false;
            w1.UseSpriteSheet = true;
            w1.SetTextureSpriteSheet("ExplodeA", 10, 2, 0);
            w2 = new XNACS1Rectangle(vw2, 90, 90);
            w2.Visible = false;
            w2.UseSpriteSheet = true;
            w2.SetTextureSpriteSheet("ExplodeR", 10, 2, 0);
            w3 = new XNACS1Rectangle(vw3, 90, 90);
            w3.Visible = false;
            w3.UseSpriteSheet = true;
            w3.SetTextureSpriteSheet("ExplodeC", 10, 2, 0);

            bgAlpha = 0;
            // Full-world black rectangle starting at alpha 0, used by Stage4 to fade the screen to
            // black.
            bg = new XNACS1Rectangle(XNACS1Base.World.WorldDimension / 2, XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y);
            bg.Visible = false;
            bg.Color = new Color(0, 0, 0, bgAlpha);

            vteam = new Vector2(XNACS1Base.World.WorldMax.X * 0.5f, XNACS1Base.World.WorldMax.Y * 0.5f);
            veye = new Vector2(XNACS1Base.World.WorldMax.X * 0.6f, XNACS1Base.World.WorldMax.Y * 0.35f);
            vuwb_logo = new Vector2(XNACS1Base.World.WorldMax.X * 0.5f, XNACS1Base.World.WorldMax.Y * 0.8f);

            eye = new XNACS1Rectangle(veye, 60, 60);
            eye.Visible = false;
            eye.UseSpriteSheet = true;
            eye.SetTextureSpriteSheet("Eye",5,1,0);

            team = new XNACS1Rectangle(vteam, 300, 150, "SyratixLogo");
            team.Visible = false;
            team.Color = Color.White;

            uwb_logo = new XNACS1Rectangle(vuwb_logo, 125, 100, "UWB");
            uwb_logo.Visible = false;

            fgAlpha = 255;
            // Second full-world black rectangle, separate from bg so the logos can be faded in and
            // out on their own.
            fg = new XNACS1Rectangle(XNACS1Base.World.WorldDimension / 2, XNACS1Base.World.WorldDimension.X, XNACS1Base.World.WorldDimension.Y);
            fg.Visible = false;
            fg.Color = new Color(0, 0, 0, fgAlpha);

            XNACS1Base.World.Paused = false;
        }

        public override void Unload()
        {
            base.Unload();
        }

        public override void Update()
        {
            base.Update();
            // mUnload comes from the base class; once it is set, no further stage work runs.
            if (!mUnload)
            {
                switch (G.cSplashStage)
                {
                    case G.eSplashStage.Stage1:
                        // Each bar moves 9 units per update and is snapped to half the world width
                        // once it reaches or passes it; for example, with a world width of 200 the
                        // top bar starts at -100, reaches 107 after 23 steps, and is set to 100 on
                        // the next update.
                        if (mBlockTop.CenterX < vBlockTop.X)
                        {
                            mBlockTop.CenterX += 9f;
                        }
                        else
                        {
                            mBlockTop.CenterX = XNACS1Base.World.WorldMax.X / 2;
                        }

                        if (mBlockBot.CenterX > vBlockBot.X)
                        {
                            mBlockBot.CenterX -= 9f;
                        }
                        else
                        {
                            mBlockBot.CenterX = XNACS1Base.World.WorldMax.X / 2;
                        }

                        // Exact float equality works here because halving and multiplying by 0.5
                        // give the same float, so the snapped value equals the target.
                        if (mBlockTop.CenterX == vBlockTop.X && mBlockBot.CenterX == vBlockBot.X)
                        {
                            G.cSplashStage++;
                        }
                        break;

                    case G.eSplashStage.Stage2:
                        // count chooses the active explosion. On its first update each case plays
                        // the cue and starts the animation; on later updates it waits for frame X
                        // 15, then stops the animation and moves on to the next explosion.
                        switch (count)
                        {
                            case 1:
                                if (!b1)
                                {
                                    XNACS1Base.PlayACue(@"arrr");
                                    w1.Visible = true;
                                    w1.SetTextureSpriteAnimationFrames(0, 0, 5, 1, 2);
                                    w1.UseSpriteSheetAnimation = true;
                                    b1 = true;
                                }
                                else
                                {
                                    if (w1.CurrentSpriteSheetFrameX >= 15)
                                    {
                                        w1.UseSpriteSheetAnimation = false;
                                        count++;
                                    }
                                }
                                break;
                            case 2:
                                if (!b2)
                                {
                                    XNACS1Base.PlayACue(@"arrr");
                                    w2.Visible = true;
                                    w2.SetTextureSpriteAnimationFrames(0, 0, 5, 1, 2);
                                    w2.UseSpriteSheetAnimation = true;
                                    b2 = true;
                                }
                                else
                                {
                                    if (w2.CurrentSpriteSheetFrameX >= 15)
                                    {
                                        w2.UseSpriteSheetAnimation = false;
                                        count++;
                                    }

                                }
                                break;
                            case 3:
                                if (!b3)
                                {
                                    XNACS1Base.PlayACue(@"arrr");
                                    w3.Visible = true;
                                    w3.SetTextureSpriteAnimationFrames(0, 0, 5, 1, 2);
                                    w3.UseSpriteSheetAnimation = true;
                                    b3 = true;
                                }
                                else
                                {
                                    if (w3.CurrentSpriteSheetFrameX >= 15)
                                    {
                                        w3.UseSpriteSheetAnimation = false;
                                        if (!bHoly)
                                        {
                                            XNACS1Base.PlayACue(@"holy");
                                            bHoly = true;
                                        }
                                        // After the third explosion, the holy cue plays once and
                                        // the screen then waits 30 updates before moving to
                                        // Stage3.
                                        if (--s2Delay <= 0) G.cSplashStage++;
                                    }
                                }
                                break;
                        }
                        break;

                    case G.eSplashStage.Stage3:
                        // Both bars keep moving in their Stage1 directions until they are a full
                        // world width past centre; they are not snapped here, which is why the
                        // check uses >= and <= rather than equality.
                        if (mBlockTop.CenterX <= vBlockTop.X + Displacement.X)
                        {
                            mBlockTop.CenterX += 9f;
                        }

                        if (mBlockBot.CenterX >= vBlockBot.X - Displacement.X)
                        {
                            mBlockBot.CenterX -= 9f;
                        }

                        if (mBlockTop.CenterX >= vBlockTop.X + Displacement.X && mBlockBot.CenterX <= vBlockBot.X - Displacement.X)
                        {
                            G.cSplashStage++;
                        }
                        break;

                    case G.eSplashStage.Stage4:
                        // Fades the black background in by raising its alpha by 4 each update;
                        // once the alpha reaches at least 255, the next stage starts.
                        if (bgAlpha < 255)
                        {
                            bg.Visible = true;
                            bg.Color = new Color(0, 0, 0, bgAlpha += iFadeOut);
                        }
                        else
                        {
                            G.cSplashStage++;
                        }
                        break;

                    case G.eSplashStage.Stage5:
                        team.Visible = true;
                        eye.Visible = true;
                        uwb_logo.Visible = true;
                        // Alpha drops from 255 by 4 each update and ends at -1 after 64 steps,
                        // which ends the fade.
                        if (fgAlpha > 0)
                        {
                            fg.Visible = true;
                            fg.Color = new Color(0, 0, 0, fgAlpha -= iFadeOut);
                        }
                        else
                        {
                            // bEletric makes sure the cue and the vibration start only once, even
                            // though this branch runs on every update while s5Delay counts down.
                            if (!bEletric)
                            {
                                XNACS1Base.PlayACue(@"electric");
                                World.SetVirbration(null, 20);
                                bEletric = true;
                            }
                            if (--s5Delay <= 0) G.cSplashStage++;
                        }
                        break;

                    case G.eSplashStage.Stage6:
                        // The eye animation is started only on the first update of Stage6.
                        if (!bEye)
                        {
                            eye.SetTextureSpriteAnimationFrames(0, 0, 4, 0, 5);
                            eye.UseSpriteSheetAnimation = true;
                            bEye = true;
                        }

                        // The frame can stay at 2 or 4 across several updates, so each blink cue
                        // has its own flag to make it play only once.
                        if (eye.CurrentSpriteSheetFrameX == 2)
                        {
                            if (!bBlick1)
                            {
                                XNACS1Base.PlayACue(@"claves");
                                bBlick1 = true;
                            }
                        }

                        if (eye.CurrentSpriteSheetFrameX == 4)
                        {
                            if (!bBlick2)
                            {
                                XNACS1Base.PlayACue(@"claves");
                                bBlick2 = true;
                            }

                            // Stopping the animation at frame 4 keeps the eye still while s6Delay
                            // counts down.
                            eye.UseSpriteSheetAnimation = false;

                            if (--s6Delay <= 0) G.cSplashStage++;
                        }
                        break;

                    case G.eSplashStage.End:
                        // The overlay fades back to black, from -1 after a normal run or from 0
                        // after a cancel; once the alpha is at least 255, the logo is hidden and
                        // the main menu is requested.
                        if (fgAlpha < 255)
                        {
                            fg.Color = new Color(0, 0, 0, fgAlpha += iFadeOut);
                        }
                        else
                        {
                            team.Visible = false;
                            G.ChangeScreen(G.eWorldState.MainMenu);
                        }
                        break;
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex p;
            if (!mUnload)
            {
                if (G.cSplashStage != G.eSplashStage.End)
                {
                    // Cancel works in any stage except End. The overlay is made visible in case
                    // Stage5 has not run yet, and its alpha is set to 0 so that End fades to black
                    // from transparent.
                    if (input.IsMenuCancel(null, out p))
                    {
                        fg.Visible = true;
                        fgAlpha = 0;
                        G.cSplashStage = G.eSplashStage.End;
                    }
                }
            }
        }
    }
}
