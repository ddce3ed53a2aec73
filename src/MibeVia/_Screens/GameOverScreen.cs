/*
 * Shows the end-of-match results for four player slots, counting the displayed scores up from zero
 * toward the final values held in G, then marking a winner and offering three follow-up choices.
 * Load builds every panel, label, crown, grave and button and resets the count state. Each Update
 * then advances the count through CalculateScore and refreshes the labels through ToggleBox until
 * all four counts have landed. That moment flips bCalculation, which triggers SetWinner and
 * ShowOptions and switches HandleInput from skipping the count to moving the menu highlight and
 * changing screens. The selected option lives in G.cGameOverScreenSelect, outside this screen, so
 * it carries over between showings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;
using MibeVia._Utility;
using MibeVia._Global;

namespace MibeVia._Screens
{
    public class GameOverScreen : MibeVia._Screens._Model.Screen
    {
        #region Instance Control

        /// <summary>
        /// Single shared screen object created on the first Instance call. Because the same object
        /// is reused, Load rebuilds all its shapes and resets its count state each time the screen
        /// is shown.
        /// </summary>
        static GameOverScreen instance;

        GameOverScreen()
        {

        }

        /// <summary>
        /// Returns the one screen object, creating it lazily, so the private constructor is only
        /// reached from here.
        /// </summary>
        public static GameOverScreen Instance()
        {
            if (instance == null)
            {
                instance = new GameOverScreen();
            }
            return instance;
        }

        #endregion

        /// <summary>
        /// False while the displayed scores are still counting up, true once all four have reached
        /// their targets. Load clears it and CalculateScore sets it; it decides whether Update
        /// keeps counting and which input branch HandleInput runs.
        /// </summary>
        bool bCalculation;

        #region Declaration of object(s)

        /// <summary>
        /// Translucent 120 by 120 panels, one per player slot, centred on vp1 to vp4; the other
        /// per-slot shapes are positioned from their top edges.
        /// </summary>
        XNACS1Rectangle p1, p2, p3, p4;

        /// <summary>
        /// Name tags centred on each panel's top edge.
        /// </summary>
        XNACS1Rectangle p1_N, p2_N, p3_N, p4_N;
        /// <summary>
        /// Status bars, turned green or red by ToggleBox depending on the slot's join flag.
        /// </summary>
        XNACS1Rectangle p1_S, p2_S, p3_S, p4_S;
        /// <summary>
        /// "Score" captions, shown only for joined slots.
        /// </summary>
        XNACS1Rectangle p1_pl, p2_pl, p3_pl, p4_pl;
        /// <summary>
        /// Score value text, rewritten by ToggleBox with the current displayed count on every
        /// counting frame.
        /// </summary>
        XNACS1Rectangle p1_p, p2_p, p3_p, p4_p;

        /// <summary>
        /// Crown and grave for each slot share one position above the panel. SetWinner shows the
        /// animated crown on the winner and graves on the rest, and ToggleBox hides both for slots
        /// that did not join.
        /// </summary>
        XNACS1Rectangle mCrown1, mCrown2, mCrown3, mCrown4;
        XNACS1Rectangle mGrave1, mGrave2, mGrave3, mGrave4;

        /// <summary>
        /// Column centres at one, three, five and seven eighths of the world width, giving four
        /// equal columns, all at 57% of the world height.
        /// </summary>
        Vector2 vp1, vp2, vp3, vp4;

        /// <summary>
        /// Scores currently shown, climbing toward G.P1Score to G.P4Score during the count;
        /// pressing select during counting copies the targets straight in to skip ahead.
        /// </summary>
        int mP1Score;
        int mP2Score;
        int mP3Score;
        int mP4Score;

        /// <summary>
        /// Step size for the count, truncated to int when added. It grows 2% per unfinished frame,
        /// so the first 36 steps add 1 each and the 37th adds 2, since 1.02 to the 35th is just
        /// under 2 and to the 36th is about 2.04.
        /// </summary>
        float pointIncrease = 1.0f;

        #region Option

        /// <summary>
        /// The three option buttons, each on a three-frame sheet where frame 0 is shown when not
        /// selected and frames 1 to 2 cycle while selected; hidden until counting ends.
        /// </summary>
        XNACS1Rectangle mPlayAgain, mSelectMap, mBackToMain;

        Vector2 vPlayAgain, vSelectMap, vBackToMain;

        /// <summary>
        /// Control hint image near the lower right, drawn over mControlBG, a translucent gray
        /// rectangle with the same centre and size.
        /// </summary>
        XNACS1Rectangle mControl;
        XNACS1Rectangle mControlBG;

        #endregion

        #endregion

        #region Override Methods

        public override void Load(List<ThePlayer> inputPlayers)
        {
            // The world stays paused while the screen rebuilds its shapes and is resumed as the
            // last step of Load.
            XNACS1Base.World.Paused = true;
            base.Load(inputPlayers);

            // Restores the default world origin and size so the fractional positions below are
            // measured against the standard layout.
            G.WorldStartPoint = G.DefaultWorldStartPoint;
            XNACS1Base.SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 1);
            XNACS1Base.World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);
            XNACS1Base.World.SetBackgroundTexture("gameoverbgdark");
            XNACS1Base.PlayBackgroundAudio("GameOverScreen2", 0.5f);

            // Connected players are put into their menu state for this screen; Unload returns them
            // to idle.
            for (int i = 0; i < G.MAX_PLAYERS; i++)
            {
                if (thePlayers[i].IsConnected())
                {
                    thePlayers[i].PlayerChangeMenuState();
                }
            }

            // Computed before SetAllBoxes, which places every per-slot shape from these centres.
            vp1 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.125f, XNACS1Base.World.WorldDimension.Y * 0.57f);
            vp2 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.375f, XNACS1Base.World.WorldDimension.Y * 0.57f);
            vp3 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.625f, XNACS1Base.World.WorldDimension.Y * 0.57f);
            vp4 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.875f, XNACS1Base.World.WorldDimension.Y * 0.57f);

            // Buttons sit at 30%, 50% and 70% of the width along one row at 16% of the height.
            vPlayAgain = new Vector2(XNACS1Base.World.WorldDimension.X * 0.3f, XNACS1Base.World.WorldDimension.Y * 0.16f);
            vSelectMap = new Vector2(XNACS1Base.World.WorldDimension.X * 0.5f, XNACS1Base.World.WorldDimension.Y * 0.16f);
            vBackToMain = new Vector2(XNACS1Base.World.WorldDimension.X * 0.7f, XNACS1Base.World.WorldDimension.Y * 0.16f);

            // Resetting these restarts the count from zero at the starting pace on every showing.
            bCalculation = false;
            mP1Score = mP2Score = mP3Score = mP4Score = 0;
            pointIncrease = 1.0f;

            // Order matters: SetAllBoxes creates the panels that SetGraveNCrown measures from, and
            // ToggleBox writes to labels, crowns and graves that both must already have created.
            // With scores at zero it shows 0 for each joined slot.
            SetAllBoxes();
            SetGraveNCrown();
            ToggleBox();

            mControlBG = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175.0f, 22.5f);
            mControl = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175.0f, 22.5f, "MapScreenControl");
            // Half-alpha gray for the backing rectangle behind the hint image.
            mControlBG.Color = new Color(125, 125, 125, 125);
            XNACS1Base.World.Paused = false;
        }

        public override void Unload()
        {
            // Connected players are returned to idle before the base screen tears down.
            for (int i = 0; i < G.MAX_PLAYERS; i++)
            {
                if (thePlayers[i].IsConnected())
                {
                    thePlayers[i].ChangeToIdleState();
                }
            }
            base.Unload();
        }

        public override void Update()
        {
            if (!mUnload)
            {
                base.Update();
                // Counting runs one step per frame. ToggleBox follows CalculateScore in the same
                // frame so the labels show the new values, and so that on the finishing frame any
                // crown or grave SetWinner turned on for an unjoined slot is hidden again. Once
                // bCalculation is true neither runs until the next Load.
                if (!bCalculation)
                {
                    CalculateScore();
                    ToggleBox();
                }
                // Character visibility is reapplied every frame, whether counting or not.
                DisplayCharacter();
            }
        }

        public override void HandleInput(InputState input)
        {
            // Input is ignored while the screen is unloading; otherwise base.HandleInput still
            // runs after this screen's own checks.
            if (!mUnload)
            {
                if (bCalculation)
                {
                    // Each move first resets the old button with PreSelect, then changes the
                    // shared index, wraps it and highlights the new one. Without PreSelect the old
                    // button would keep animating next to the new one.
                    if ((input.IsMenuLeft(null)))
                    {
                        PreSelect();
                        G.cGameOverScreenSelect--;
                        MenuBoundryCheck();
                        ChangeSelect();
                    }
                    if ((input.IsMenuRight(null)))
                    {
                        PreSelect();
                        G.cGameOverScreenSelect++;
                        MenuBoundryCheck();
                        ChangeSelect();
                    }
                    // B only moves the highlight to BackToMain without choosing it. Because the
                    // select check comes after it, pressing both in one frame leaves for the main
                    // menu.
                    if ((input.IsB(null)))
                    {
                        PreSelect();
                        G.cGameOverScreenSelect = G.eGameOverScreenSelect.BackToMain;
                        ChangeSelect();
                    }
                    if ((input.IsSelect(null)))
                    {
                        // Chooses the highlighted option by asking G.ChangeScreen for the matching
                        // state.
                        switch (G.cGameOverScreenSelect)
                        {
                            case G.eGameOverScreenSelect.PlayAgain:
                                G.ChangeScreen(G.eWorldState.SelectHero);
                                break;

                            case G.eGameOverScreenSelect.SelectMap:
                                G.ChangeScreen(G.eWorldState.MapSelect);
                                break;

                            case G.eGameOverScreenSelect.BackToMain:
                                G.ChangeScreen(G.eWorldState.MainMenu);
                                break;
                        }
                    }
                }
                else
                {
                    // Pressing select during the count copies the final scores in. The next
                    // CalculateScore call finds no slot below its target, finishes, and reveals
                    // the winner and the options.
                    if ((input.IsSelect(null)))
                    {
                        mP1Score = G.P1Score;
                        mP2Score = G.P2Score;
                        mP3Score = G.P3Score;
                        mP4Score = G.P4Score;
                    }
                }
                base.HandleInput(input);
            }
        }

        #endregion

        #region Extra Method(s)

        /// <summary>
        /// Creates the panels, the hidden buttons and the per-slot labels. Label rows are placed at
        /// fractions of the panel top's y coordinate, not of the panel height: with a top edge at y
        /// = 300, the status bar sits at 270, the caption at 210 and the score value at 198 or 195.
        /// Their spacing therefore shifts if the world origin or panel size changes.
        /// </summary>
        void SetAllBoxes()
        {
            p1 = new XNACS1Rectangle(vp1, 120.0f, 120.0f);
            p1.Color = new Color(125, 125, 125, 50);

            p2 = new XNACS1Rectangle(vp2, 120.0f, 120.0f);
            p2.Color = new Color(125, 125, 125, 50);

            p3 = new XNACS1Rectangle(vp3, 120.0f, 120.0f);
            p3.Color = new Color(125, 125, 125, 50);

            p4 = new XNACS1Rectangle(vp4, 120.0f, 120.0f);
            p4.Color = new Color(125, 125, 125, 50);

            // Buttons start hidden with animation off; ShowOptions makes them visible once
            // counting ends.
            mPlayAgain = new XNACS1Rectangle(vPlayAgain, 90.0f, 30.0f);
            mPlayAgain.UseSpriteSheet = true;
            mPlayAgain.SetTextureSpriteSheet("PlayAgain", 3, 1);
            mPlayAgain.UseSpriteSheetAnimation = false;
            mPlayAgain.Visible = false;

            mSelectMap = new XNACS1Rectangle(vSelectMap, 90.0f, 30.0f);
            mSelectMap.UseSpriteSheet = true;
            mSelectMap.SetTextureSpriteSheet("SelectMap", 3, 1);
            mSelectMap.UseSpriteSheetAnimation = false;
            mSelectMap.Visible = false;

            mBackToMain = new XNACS1Rectangle(vBackToMain, 90.0f, 30.0f);
            mBackToMain.UseSpriteSheet = true;
            mBackToMain.SetTextureSpriteSheet("MainMenu", 3, 1);
            mBackToMain.UseSpriteSheetAnimation = false;
            mBackToMain.Visible = false;

            p1_N = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y), 60.0f, 15.0f);
            p1_N.Color = Color.White;
            p1_N.Label = "Player1";

            // The "Status" text set here is always replaced by ToggleBox before the first frame.
            p1_S = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.9f), 90.0f, 15.0f);
            p1_S.Label = "Status";

            // Caption and value start hidden until ToggleBox finds the slot joined.
            p1_pl = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.7f), 90.0f, 15.0f);
            p1_pl.Color = Color.Transparent;
            p1_pl.Label = "Score";
            p1_pl.Visible = false;

            p1_p = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.66f), 90.0f, 15.0f);
            p1_p.Visible = false;

            p2_N = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y), 60.0f, 15.0f);
            p2_N.Color = Color.White;
            p2_N.Label = "Player2";

            p2_S = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.9f), 90.0f, 15.0f);
            p2_S.Label = "Status";

            p2_pl = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.7f), 90.0f, 15.0f);
            p2_pl.Color = Color.Transparent;
            p2_pl.Label = "Score";
            p2_pl.Visible = false;

            p2_p = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.65f), 90.0f, 15.0f);
            p2_p.Visible = false;

            p3_N = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y), 60.0f, 15.0f);
            p3_N.Color = Color.White;
            p3_N.Label = "Player3";

            p3_S = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.9f), 90.0f, 15.0f);
            p3_S.Label = "Status";

            p3_pl = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.7f), 90.0f, 15.0f);
            p3_pl.Color = Color.Transparent;
            p3_pl.Label = "Score";
            p3_pl.Visible = false;

            p3_p = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.65f), 90.0f, 15.0f);
            p3_p.Visible = false;

            p4_N = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y), 60.0f, 15.0f);
            p4_N.Color = Color.White;
            p4_N.Label = "Player4";

            p4_S = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.9f), 90.0f, 15.0f);
            p4_S.Label = "Status";

            p4_pl = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.7f), 90.0f, 15.0f);
            p4_pl.Color = Color.Transparent;
            p4_pl.Label = "Score";
            p4_pl.Visible = false;

            p4_p = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.65f), 90.0f, 15.0f);
            p4_p.Visible = false;
        }

        /// <summary>
        /// Crowns and graves are centred 40 units above each panel's top edge and start hidden;
        /// only SetWinner and ToggleBox change their visibility. Crowns use a three-frame sheet
        /// left static until SetWinner starts its animation.
        /// </summary>
        void SetGraveNCrown()
        {
            mCrown1 = new XNACS1Rectangle(new Vector2(p1.CenterX, p1.MaxBound.Y + 40), 60, 60);
            mCrown1.UseSpriteSheet = true;
            mCrown1.SetTextureSpriteSheet("crownsprite2", 3, 1);
            mCrown1.UseSpriteSheetAnimation = false;
            mCrown1.Visible = false;

            mGrave1 = new XNACS1Rectangle(new Vector2(p1.CenterX, p1.MaxBound.Y + 40), 60, 56, "gravestone");
            mGrave1.Visible = false;

            mCrown2 = new XNACS1Rectangle(new Vector2(p2.CenterX, p2.MaxBound.Y + 40), 60, 60);
            mCrown2.UseSpriteSheet = true;
            mCrown2.SetTextureSpriteSheet("crownsprite2", 3, 1);
            mCrown2.UseSpriteSheetAnimation = false;
            mCrown2.Visible = false;

            mGrave2 = new XNACS1Rectangle(new Vector2(p2.CenterX, p2.MaxBound.Y + 40), 60, 56, "gravestone");
            mGrave2.Visible = false;

            mCrown3 = new XNACS1Rectangle(new Vector2(p3.CenterX, p3.MaxBound.Y + 40), 60, 60);
            mCrown3.UseSpriteSheet = true;
            mCrown3.SetTextureSpriteSheet("crownsprite2", 3, 1);
            mCrown3.UseSpriteSheetAnimation = false;
            mCrown3.Visible = false;

            mGrave3 = new XNACS1Rectangle(new Vector2(p3.CenterX, p3.MaxBound.Y + 40), 60, 56, "gravestone");
            mGrave3.Visible = false;

            mCrown4 = new XNACS1Rectangle(new Vector2(p4.CenterX, p4.MaxBound.Y + 40), 60, 60);
            mCrown4.UseSpriteSheet = true;
            mCrown4.SetTextureSpriteSheet("crownsprite2", 3, 1);
            mCrown4.UseSpriteSheetAnimation = false;
            mCrown4.Visible = false;

            mGrave4 = new XNACS1Rectangle(new Vector2(p4.CenterX, p4.MaxBound.Y + 40), 60, 56, "gravestone");
            mGrave4.Visible = false;
        }

        /// <summary>
        /// For each slot, a joined player gets a green "Participated" status and a visible score
        /// showing the current count. Otherwise the status turns red, the score text is cleared and
        /// hidden, and the crown and grave are hidden. It reads only the G join flags and the
        /// displayed scores, so repeated calls with the same inputs give the same result.
        /// </summary>
        void ToggleBox()
        {
            if (G.P1Join)
            {
                p1_S.Label = "Participated";
                p1_S.Color = new Color(0, 255, 0, 125);

                p1_pl.Visible = true;
                p1_p.Visible = true;
                p1_p.Label = Convert.ToString(mP1Score);
            }
            else
            {
                p1_S.Label = "Not Participated";
                p1_S.Color = new Color(255, 0, 0, 125);

                p1_pl.Visible = false;
                p1_p.Visible = false;
                p1_p.Label = "";

                mCrown1.Visible = false;
                mGrave1.Visible = false;
            }

            if (G.P2Join)
            {
                p2_S.Label = "Participated";
                p2_S.Color = new Color(0, 255, 0, 125);

                p2_pl.Visible = true;
                p2_p.Visible = true;
                p2_p.Label = Convert.ToString(mP2Score);
            }
            else
            {
                p2_S.Label = "Not Participated";
                p2_S.Color = new Color(255, 0, 0, 125);

                p2_pl.Visible = false;
                p2_p.Visible = false;
                p2_p.Label = "";

                mCrown2.Visible = false;
                mGrave2.Visible = false;
            }

            if (G.P3Join)
            {
                p3_S.Label = "Participated";
                p3_S.Color = new Color(0, 255, 0, 125);

                p3_pl.Visible = true;
                p3_p.Visible = true;
                p3_p.Label = Convert.ToString(mP3Score);
            }
            else
            {
                p3_S.Label = "Not Participated";
                p3_S.Color = new Color(255, 0, 0, 125);

                p3_pl.Visible = false;
                p3_p.Visible = false;
                p3_p.Label = "";

                mCrown3.Visible = false;
                mGrave3.Visible = false;
            }

            if (G.P4Join)
            {
                p4_S.Label = "Participated";
                p4_S.Color = new Color(0, 255, 0, 125);

                p4_pl.Visible = true;
                p4_p.Visible = true;
                p4_p.Label = Convert.ToString(mP4Score);
            }
            else
            {
                p4_S.Label = "Not Participated";
                p4_S.Color = new Color(255, 0, 0, 125);

                p4_pl.Visible = false;
                p4_p.Visible = false;
                p4_p.Label = "";

                mCrown4.Visible = false;
                mGrave4.Visible = false;
            }
        }

        /// <summary>
        /// Advances every displayed score one step toward its target. A score below its target
        /// grows by the truncated pointIncrease and may overshoot; the next call then snaps it to
        /// the target and counts it finished. A slot whose target is zero or below is finished on
        /// the first call. With a target of 3 and a step of 1, calls show 1, 2, 3, and the fourth
        /// call marks it finished, so the end is detected one frame after the last value appears.
        /// </summary>
        void CalculateScore()
        {
            bool p1_Finish = false;
            bool p2_Finish = false;
            bool p3_Finish = false;
            bool p4_Finish = false;

            if (mP1Score < G.P1Score)
            {
                mP1Score += (int)pointIncrease;
            }
            else
            {
                mP1Score = G.P1Score;
                p1_Finish = true;
            }

            if (mP2Score < G.P2Score)
            {
                mP2Score += (int)pointIncrease;
            }
            else
            {
                mP2Score = G.P2Score;
                p2_Finish = true;
            }

            if (mP3Score < G.P3Score)
            {
                mP3Score += (int)pointIncrease;
            }
            else
            {
                mP3Score = G.P3Score;
                p3_Finish = true;
            }

            if (mP4Score < G.P4Score)
            {
                mP4Score += (int)pointIncrease;
            }
            else
            {
                mP4Score = G.P4Score;
                p4_Finish = true;
            }

            // All four must finish in the same call, so the slowest slot decides when the winner
            // and the options appear.
            bCalculation = p1_Finish && p2_Finish && p3_Finish && p4_Finish;

            if (bCalculation)
            {
                SetWinner();
                ShowOptions();
            }
            else
            {
                // The speed-up only applies while counting is still going on. Load resets
                // pointIncrease to 1, so each showing counts up from the same pace.
                pointIncrease *= 1.02f;
            }
        }

        /// <summary>
        /// Picks the winner among joined slots whose player reports a nonzero GetLive, taking the
        /// highest final score. Because the test is &gt;=, a tie goes to the later slot, a
        /// qualifying score of 0 still beats the starting value, and a negative score never wins.
        /// If no slot qualifies, winner stays 0 and the default case shows graves on all four,
        /// which ToggleBox then hides for unjoined slots in the same frame.
        /// </summary>
        void SetWinner()
        {
            int score = 0;
            int winner = 0;

            // Indexes 0 to 3 require thePlayers to hold at least four entries, one per slot in
            // order.
            if (thePlayers != null)
            {
                if (thePlayers[0].GetLive() != 0 && G.P1Score >= score && G.P1Join)
                {
                    score = G.P1Score;
                    winner = 1;
                }
                if (thePlayers[1].GetLive() != 0 && G.P2Score >= score && G.P2Join)
                {
                    score = G.P2Score;
                    winner = 2;
                }
                if (thePlayers[2].GetLive() != 0 && G.P3Score >= score && G.P3Join)
                {
                    score = G.P3Score;
                    winner = 3;
                }
                if (thePlayers[3].GetLive() != 0 && G.P4Score >= score && G.P4Join)
                {
                    score = G.P4Score;
                    winner = 4;
                }
            }

            switch (winner)
            {
                default:
                    mCrown1.Visible = false;
                    mCrown2.Visible = false;
                    mCrown3.Visible = false;
                    mCrown4.Visible = false;

                    mGrave1.Visible = true;
                    mGrave2.Visible = true;
                    mGrave3.Visible = true;
                    mGrave4.Visible = true;
                    break;

                case 1:
                    // The winner's crown starts its sprite animation and its grave is hidden;
                    // every other slot gets a stopped, hidden crown and a visible grave.
                    mCrown1.SetTextureSpriteAnimationFrames(0, 0, 2, 0, 7, SpriteSheetAnimationMode.AnimateForward);
                    mCrown1.UseSpriteSheetAnimation = true;
                    mCrown1.Visible = true;
                    mGrave1.Visible = false;

                    mCrown2.UseSpriteSheetAnimation = false;
                    mCrown2.Visible = false;
                    mGrave2.Visible = true;

                    mCrown3.UseSpriteSheetAnimation = false;
                    mCrown3.Visible = false;
                    mGrave3.Visible = true;

                    mCrown4.UseSpriteSheetAnimation = false;
                    mCrown4.Visible = false;
                    mGrave4.Visible = true;
                    break;

                case 2:
                    mCrown2.SetTextureSpriteAnimationFrames(0, 0, 2, 0, 7, SpriteSheetAnimationMode.AnimateForward);
                    mCrown2.UseSpriteSheetAnimation = true;
                    mCrown2.Visible = true;
                    mGrave2.Visible = false;

                    mCrown1.UseSpriteSheetAnimation = false;
                    mCrown1.Visible = false;
                    mGrave1.Visible = true;

                    mCrown3.UseSpriteSheetAnimation = false;
                    mCrown3.Visible = false;
                    mGrave3.Visible = true;

                    mCrown4.UseSpriteSheetAnimation = false;
                    mCrown4.Visible = false;
                    mGrave4.Visible = true;
                    break;

                case 3:
                    mCrown3.SetTextureSpriteAnimationFrames(0, 0, 2, 0, 7, SpriteSheetAnimationMode.AnimateForward);
                    mCrown3.UseSpriteSheetAnimation = true;
                    mCrown3.Visible = true;
                    mGrave3.Visible = false;

                    mCrown2.UseSpriteSheetAnimation = false;
                    mCrown2.Visible = false;
                    mGrave2.Visible = true;

                    mCrown1.UseSpriteSheetAnimation = false;
                    mCrown1.Visible = false;
                    mGrave1.Visible = true;

                    mCrown4.UseSpriteSheetAnimation = false;
                    mCrown4.Visible = false;
                    mGrave4.Visible = true;
                    break;

                case 4:
                    mCrown4.SetTextureSpriteAnimationFrames(0, 0, 2, 0, 7, SpriteSheetAnimationMode.AnimateForward);
                    mCrown4.UseSpriteSheetAnimation = true;
                    mCrown4.Visible = true;
                    mGrave4.Visible = false;

                    mCrown2.UseSpriteSheetAnimation = false;
                    mCrown2.Visible = false;
                    mGrave2.Visible = true;

                    mCrown3.UseSpriteSheetAnimation = false;
                    mCrown3.Visible = false;
                    mGrave3.Visible = true;

                    mCrown1.UseSpriteSheetAnimation = false;
                    mCrown1.Visible = false;
                    mGrave1.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Makes the buttons visible and highlights the current selection, which is kept in G from
        /// earlier showings because Load does not reset it.
        /// </summary>
        void ShowOptions()
        {
            mPlayAgain.Visible = true;
            mSelectMap.Visible = true;
            mBackToMain.Visible = true;
            ChangeSelect();
        }

        void MenuBoundryCheck()
        {
            // Wraps the shared selection: going past the last value returns to PlayAgain, and
            // going below zero jumps to the last value, counted from the number of values in
            // eGameOverScreenSelect. This works only while the values run 0, 1, 2 and so on
            // without gaps. With three values, moving left from 0 gives -1, which wraps to 2.
            if ((int)G.cGameOverScreenSelect > G.GetEnumValues(typeof(G.eGameOverScreenSelect)).Length - 1)
            {
                G.cGameOverScreenSelect = G.eGameOverScreenSelect.PlayAgain;
            }
            else if ((int)G.cGameOverScreenSelect < 0)
            {
                G.cGameOverScreenSelect = (G.eGameOverScreenSelect)(G.GetEnumValues(typeof(G.eGameOverScreenSelect)).Length - 1);
            }
        }

        void PreSelect()
        {
            // Returns the currently selected button to static frame 0 before the selection moves
            // away from it.
            switch (G.cGameOverScreenSelect)
            {
                case G.eGameOverScreenSelect.PlayAgain:
                    mPlayAgain.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mPlayAgain.UseSpriteSheetAnimation = false;
                    break;

                case G.eGameOverScreenSelect.SelectMap:
                    mSelectMap.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mSelectMap.UseSpriteSheetAnimation = false;
                    break;

                case G.eGameOverScreenSelect.BackToMain:
                    mBackToMain.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mBackToMain.UseSpriteSheetAnimation = false;
                    break;
            }
        }

        void ChangeSelect()
        {
            // Starts the selected button cycling through frames 1 to 2 of its sheet.
            switch (G.cGameOverScreenSelect)
            {
                case G.eGameOverScreenSelect.PlayAgain:
                    mPlayAgain.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mPlayAgain.UseSpriteSheetAnimation = true;
                    break;

                case G.eGameOverScreenSelect.SelectMap:
                    mSelectMap.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mSelectMap.UseSpriteSheetAnimation = true;
                    break;

                case G.eGameOverScreenSelect.BackToMain:
                    mBackToMain.SetTextureSpriteAnimationFrames(1, 0, 2, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                    mBackToMain.UseSpriteSheetAnimation = true;
                    break;
            }
        }

        void DisplayCharacter()
        {
            // Each frame, joined slots show their character with its bound hidden and unjoined
            // slots hide theirs; slot 1 maps to element 0, and so on through slot 4 at element 3.
            if (!mUnload && thePlayers != null)
            {
                if (!G.P1Join)
                {
                    thePlayers.ElementAt(0).HideCharacter();
                }
                else
                {
                    thePlayers.ElementAt(0).ShowCharacter();
                    thePlayers.ElementAt(0).HideBound();
                }

                if (!G.P2Join)
                {
                    thePlayers.ElementAt(1).HideCharacter();
                }
                else
                {
                    thePlayers.ElementAt(1).ShowCharacter();
                    thePlayers.ElementAt(1).HideBound();
                }

                if (!G.P3Join)
                {
                    thePlayers.ElementAt(2).HideCharacter();
                }
                else
                {
                    thePlayers.ElementAt(2).ShowCharacter();
                    thePlayers.ElementAt(2).HideBound();
                }

                if (!G.P4Join)
                {
                    thePlayers.ElementAt(3).HideCharacter();
                }
                else
                {
                    thePlayers.ElementAt(3).ShowCharacter();
                    thePlayers.ElementAt(3).HideBound();
                }
            }
        }

        #endregion
    }
}
