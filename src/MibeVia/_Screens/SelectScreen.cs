/*  SelectScreen.cs
 */

#region

#region Using Directives

using System.Collections.Generic;
using System.Linq;

using MibeVia._Screens._Model;
using MibeVia._Utility;
using MibeVia._Global;

using Microsoft.Xna.Framework;

using XNACS1Lib;

#endregion

#endregion

namespace MibeVia._Screens
{
    /// <summary>
    ///     Select Screen
    /// </summary>
    public sealed class SelectScreen : Screen
    {
        #region Data Members
        const int SLOT1 = 0;
        const int SLOT2 = 1;
        const int ULTIMATE_SLOT = 2;
        const int PASSIVE_SLOT = 3;
        private static SelectScreen instance;


        XNACS1Rectangle p1, p2, p3, p4;
        XNACS1Rectangle p1_N, p2_N, p3_N, p4_N;
        XNACS1Rectangle p1_S, p2_S, p3_S, p4_S;
        //playerselect icons
        XNACS1Rectangle p1_c, p2_c, p3_c, p4_c;
        XNACS1Rectangle p1_type, p2_type, p3_type, p4_type;
        XNACS1Rectangle p1_ps, p2_ps, p3_ps, p4_ps;
        XNACS1Rectangle p1_s1, p2_s1, p3_s1, p4_s1;
        XNACS1Rectangle p1_s2, p2_s2, p3_s2, p4_s2;
        XNACS1Rectangle p1_us, p2_us, p3_us, p4_us;
        XNACS1Rectangle p1_j, p2_j, p3_j, p4_j;
        XNACS1Rectangle p1_r, p2_r, p3_r, p4_r;

        //misc.
        XNACS1Rectangle mStart;
        XNACS1Rectangle mStartB;

        Vector2 vp1;
        Vector2 vp2;
        Vector2 vp3;
        Vector2 vp4;

        XNACS1Rectangle mControl;
        XNACS1Rectangle mControlBG;

        XNACS1Rectangle temp;
        Vector2 dir;
        int Alpha;
        int increatment;
        #endregion

        #region Constructor

        private SelectScreen()
        {
            // Empty Constructor
        }
        #endregion

        #region 4 Base Methods
        /// <summary>
        /// Singleton pattern
        /// </summary>
        /// <returns></returns>
        public static SelectScreen Instance()
        {
            if (instance == null)
                instance = new SelectScreen();

            return instance;
        }

        /// <summary>
        /// Preload
        /// </summary>
        public override void Load(List<ThePlayer> inputPlayers)
        {
            XNACS1Base.World.Paused = true;
            // base.Load has to run first because SetAllBoxes below calls SetSelectCenter on
            // entries of thePlayers, the base-class list this load receives.
            base.Load(inputPlayers);

            // Resets the world origin to its default, so the select screen is laid out from the
            // same start point whatever an earlier screen left there.
            G.WorldStartPoint = G.DefaultWorldStartPoint;

            XNACS1Base.SetAppWindowPixelDimension(G.FULL_SCREEN, G.WINDOW_W, G.WINDOW_H, 0);

            // WorldDimension, WorldMin and WorldMax, which every position below is computed from,
            // take their values from this call, so it must come before any of them is read.
            XNACS1Base.World.SetWorldCoordinate(G.WorldStartPoint, G.WorldSize);
            XNACS1Base.PlayBackgroundAudio("SelectionMenu", 0.5f);
            XNACS1Base.World.SetBackgroundTexture("characterselectbg");

            // Each column sits in the middle of one quarter of the world width, at half the
            // height. For a world 200 wide and 150 high the centres are (25, 75), (75, 75), (125,
            // 75) and (175, 75).
            vp1 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.125f, XNACS1Base.World.WorldDimension.Y * 0.5f);
            vp2 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.375f, XNACS1Base.World.WorldDimension.Y * 0.5f);
            vp3 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.625f, XNACS1Base.World.WorldDimension.Y * 0.5f);
            vp4 = new Vector2(XNACS1Base.World.WorldDimension.X * 0.875f, XNACS1Base.World.WorldDimension.Y * 0.5f);

            // SetAllBoxes must come first because ToggleBox and UpdateLabels only set properties
            // on the rectangles it creates.
            SetAllBoxes();
            ToggleBox();
            UpdateLabels();

            

            // The title banner starts near the left edge at 90 percent of the world height. With a
            // width of 120, Update turns it around whenever its centre comes within 60 units of
            // either world edge.
            temp = new XNACS1Rectangle(new Vector2(5, XNACS1Base.World.WorldMax.Y * 0.9f), 120, 30);
            temp.Label = "Hero Selection Screen";
            temp.LabelColor = Color.White;

            // Starting values for the banner are a rightward move of 3 units per frame, full
            // transparency, and a fade step of 3 per frame. If the start X of 5 is already left of
            // WorldMin.X plus 60, the first Update replaces this direction with +2.5.
            dir = new Vector2(3, 0);
            Alpha = 0;
            increatment = 3;

            // Every visit starts with no one joined and each player at the Type step, so the
            // choice widgets are hidden and the start prompt cannot appear until someone joins
            // again.
            G.P1Join = false;
            G.P1SelectState = G.eSelectScreenState.Type;

            G.P2Join = false;
            G.P2SelectState = G.eSelectScreenState.Type;

            G.P3Join = false;
            G.P3SelectState = G.eSelectScreenState.Type;

            G.P4Join = false;
            G.P4SelectState = G.eSelectScreenState.Type;

            // Puts each of the first G.MAX_PLAYERS player objects into idle, so thePlayers must
            // hold at least that many entries; fewer would make ElementAt throw.
            for (int i = 0; i < G.MAX_PLAYERS; i++)
            {
                thePlayers.ElementAt(i).ChangeToIdleState();
            }

            // The backing and the hint share a centre and a size; the backing gets a
            // half-transparent grey fill, and the hint carries the "MapScreenControl" texture.
            mControlBG = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175, 22.5f);
            mControl = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.8f, XNACS1Base.World.WorldMax.Y * 0.075f), 175, 22.5f, "MapScreenControl");
            mControlBG.Color = new Color(125, 125, 125, 125);

            // The world is unpaused only here, after every rectangle, position and counter above
            // has been set.
            XNACS1Base.World.Paused = false;
        }

        /// <summary>
        /// Unload
        /// </summary>
        public override void Unload()
        {
            // There is nothing screen-specific to release, so all cleanup is left to the base
            // class.
            base.Unload();
        }

        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            // Once an unload has begun, no banner animation, status update or label refresh is
            // done.
            if (!mUnload)
            {
                base.Update();

                temp.Color = new Color(0, 0, 0, Alpha);
                // The banner turns around once its centre passes the point where its right edge
                // would leave the world, and the mirror test keeps its left edge inside
                // WorldMin.X. After the first bounce it moves 2.5 units per frame instead of the
                // starting 3.
                if (temp.CenterX > XNACS1Base.World.WorldMax.X - temp.Width / 2)
                {
                    dir = new Vector2(-2.5f, 0);

                }
                else if (temp.CenterX < XNACS1Base.World.WorldMin.X + temp.Width / 2)
                {
                    dir = new Vector2(2.5f, 0);
                }

                // The sign flips only after Alpha has overshot. With a step of 3 the counter runs
                // 252, 255, 258, and the flip on the next frame brings it back to 255. On the way
                // down it reaches -3 before flipping back to 0, so the value given to Color at the
                // top of Update briefly lies one step outside 0 to 255.
                if (Alpha > 255 || Alpha < 0)
                    increatment *= -1;

                temp.Center += dir;
                Alpha += increatment;

                // Refreshes the status text, row colours and disconnect handling of all four
                // columns every frame, independently of input.
                PlayerSelect();

                // The label rows are read back from the player objects every frame, so a change
                // made by ChangeArcanian in HandleInput shows up on the next Update.
                if (thePlayers != null)
                {
                    UpdateLabels();
                }
            }
        }
        #endregion


        /// <summary>
        ///  handle input
        /// </summary>
        /// <param name="input"></param>
        public override void HandleInput(InputState input)
        {
            // The whole method is skipped once the screen is unloading. mUnload is tested only
            // here, so if G.ChangeScreen is called partway through, the remaining steps of this
            // call still run.
            if (!mUnload)
            {

                //////////// Player 1 ////////////
                if (G.P1Join)
                {
                    // For a joined player, select moves the state one step forward.
                    // MenuBoundryCheck then pulls it back to the last state if it went past, and
                    // shows the ready sprite when the last state is reached.
                    if (input.IsSelect(PlayerIndex.One))
                    {
                        G.P1SelectState++;
                        MenuBoundryCheck(1);
                    }
                    // Cancel moves back one step. MenuBoundryCheck returns true only when the step
                    // went below zero, having already reset the state to Type, and the player then
                    // leaves and idles. Both buttons are tested in the same frame, so pressing
                    // both moves forward and back, except at the last state, where the clamp
                    // cancels the forward step and the net result is one step back.
                    if (input.IsCancel(PlayerIndex.One))
                    {
                        G.P1SelectState--;
                        if (MenuBoundryCheck(1))
                        {
                            G.P1Join = false;
                            thePlayers.ElementAt(0).ChangeToIdleState();
                        }
                    }
                }
                else
                {
                    //join if connected
                    if (G.P1Join == false && input.IsSelect(PlayerIndex.One))
                    {
                        // Joining sets the global flag and puts the player object into its menu
                        // state. The choice widgets appear later in this same call, when ToggleBox
                        // runs.
                        G.P1Join = true;
                        thePlayers.ElementAt(0).PlayerChangeMenuState();
                    }
                    else if (G.P1Join == false && input.IsCancel(PlayerIndex.One))
                    {
                        // Cancel from any pad that has not joined leaves for the map select
                        // screen, even while other players are in the middle of choosing.
                        G.ChangeScreen(G.eWorldState.MapSelect);
                    }
                }

                ////////// Player 2 ////////////
                if (G.P2Join)
                {
                    // Player 2 gets the same join, step and leave handling as player 1, on pad Two
                    // and the second player object.
                    if (input.IsSelect(PlayerIndex.Two))
                    {
                        G.P2SelectState++;
                        MenuBoundryCheck(2);
                    }
                    if (input.IsCancel(PlayerIndex.Two))
                    {
                        G.P2SelectState--;
                        if (MenuBoundryCheck(2))
                        {
                            G.P2Join = false;
                            thePlayers.ElementAt(1).ChangeToIdleState();
                        }
                    }
                }
                else
                {
                    //join if connected
                    if (G.P2Join == false && input.IsSelect(PlayerIndex.Two))
                    {
                        G.P2Join = true;
                        thePlayers.ElementAt(1).PlayerChangeMenuState();

                    }
                    else if (G.P2Join == false && input.IsCancel(PlayerIndex.Two))
                    {
                        G.ChangeScreen(G.eWorldState.MapSelect);
                    }
                }

                //////////// Player 3 ////////////
                if (G.P3Join)
                {
                    // Player 3 gets the same handling, on pad Three and the third player object.
                    if (input.IsSelect(PlayerIndex.Three))
                    {
                        G.P3SelectState++;
                        MenuBoundryCheck(3);
                    }
                    if (input.IsCancel(PlayerIndex.Three))
                    {
                        G.P3SelectState--;
                        if (MenuBoundryCheck(3))
                        {
                            G.P3Join = false;
                            thePlayers.ElementAt(2).ChangeToIdleState();
                        }
                    }
                }
                else
                {
                    //join if connected
                    if (G.P3Join == false && input.IsSelect(PlayerIndex.Three))
                    {
                        G.P3Join = true;
                        thePlayers.ElementAt(2).PlayerChangeMenuState();

                    }
                    else if (G.P3Join == false && input.IsCancel(PlayerIndex.Three))
                    {
                        G.ChangeScreen(G.eWorldState.MapSelect);
                    }
                }

                /////////// Player 4 ////////////
                if (G.P4Join)
                {
                    // Player 4 gets the same handling, on pad Four and the fourth player object.
                    if (input.IsSelect(PlayerIndex.Four))
                    {
                        G.P4SelectState++;
                        MenuBoundryCheck(4);
                    }
                    if (input.IsCancel(PlayerIndex.Four))
                    {
                        G.P4SelectState--;
                        if (MenuBoundryCheck(4))
                        {
                            G.P4Join = false;
                            thePlayers.ElementAt(3).ChangeToIdleState();
                        }
                    }
                }
                else
                {
                    //join if connected
                    if (G.P4Join == false && input.IsSelect(PlayerIndex.Four))
                    {
                        G.P4Join = true;
                        thePlayers.ElementAt(3).PlayerChangeMenuState();

                    }
                    else if (G.P4Join == false && input.IsCancel(PlayerIndex.Four))
                    {
                        G.ChangeScreen(G.eWorldState.MapSelect);
                    }
                }

                // Character and widget visibility are refreshed after all four join changes, so
                // they match this frame's flags before the type switches below read input.
                DisplayCharacter();
                ToggleBox();

                #region choose arcanian
                // Left and right cycle the character type only while the state is Type, and in
                // Finish no input is read. This switch does not test P1Join, and an unjoined
                // player is kept at Type, so left or right on an unjoined pad still changes
                // G.P1PlayerType and the player object.
                switch (G.P1SelectState)
                {
                    case G.eSelectScreenState.Type:
                        if (input.IsMenuRight(PlayerIndex.One))
                        {
                            // The global type index and the player object move in the same
                            // direction. PlayerTypeBoundryCheck wraps the global value afterwards,
                            // while ChangeArcanian receives only the direction.
                            G.P1PlayerType++;
                            thePlayers[0].ChangeArcanian(true);
                        }
                        if (input.IsMenuLeft(PlayerIndex.One))
                        {
                            G.P1PlayerType--;
                            thePlayers[0].ChangeArcanian(false);
                        }
                        // Runs every frame while in Type, even without input. It changes nothing
                        // while the index is inside the enum's range.
                        PlayerTypeBoundryCheck(1);

                        break;


                    case G.eSelectScreenState.Finish:

                        break;
                }

                // Player 2's type selection works the same way, on pad Two and the second player
                // object.
                switch (G.P2SelectState)
                {
                    case G.eSelectScreenState.Type:
                        if (input.IsMenuRight(PlayerIndex.Two))
                        {
                            G.P2PlayerType++;
                            thePlayers[1].ChangeArcanian(true);
                        }
                        if (input.IsMenuLeft(PlayerIndex.Two))
                        {
                            G.P2PlayerType--;
                            thePlayers[1].ChangeArcanian(false);
                        }
                        PlayerTypeBoundryCheck(2);

                        break;


                    case G.eSelectScreenState.Finish:

                        break;
                }

                // Player 3's type selection works the same way, on pad Three and the third player
                // object.
                switch (G.P3SelectState)
                {
                    case G.eSelectScreenState.Type:
                        if (input.IsMenuRight(PlayerIndex.Three))
                        {
                            G.P3PlayerType++;
                            thePlayers[2].ChangeArcanian(true);
                        }
                        if (input.IsMenuLeft(PlayerIndex.Three))
                        {
                            G.P3PlayerType--;
                            thePlayers[2].ChangeArcanian(false);
                        }
                        PlayerTypeBoundryCheck(3);

                        break;


                    case G.eSelectScreenState.Finish:

                        break;
                }

                // Player 4's type selection works the same way, on pad Four and the fourth player
                // object.
                switch (G.P4SelectState)
                {
                    case G.eSelectScreenState.Type:
                        if (input.IsMenuRight(PlayerIndex.Four))
                        {
                            G.P4PlayerType++;
                            thePlayers[3].ChangeArcanian(true);
                        }
                        if (input.IsMenuLeft(PlayerIndex.Four))
                        {
                            G.P4PlayerType--;
                            thePlayers[3].ChangeArcanian(false);
                        }
                        PlayerTypeBoundryCheck(4);

                        break;


                    case G.eSelectScreenState.Finish:

                        break;
                }


                #endregion

                // This branch hides the start prompt unless every joined player is at Finish. A
                // player who has not joined counts as ready here, so the branch runs exactly when
                // at least one joined player is still choosing.
                if (!((!(G.P1Join) || G.P1SelectState == G.eSelectScreenState.Finish)
                    && (!(G.P2Join) || G.P2SelectState == G.eSelectScreenState.Finish)
                    && (!(G.P3Join) || G.P3SelectState == G.eSelectScreenState.Finish)
                    && (!(G.P4Join) || G.P4SelectState == G.eSelectScreenState.Finish)))
                {
                    // The visibility test means the sprite settings are reset only on the frame
                    // the prompt disappears. Hiding also holds the sprite on its first frame with
                    // animation off, so it restarts from a known frame when it is shown again.
                    if (mStart.Visible)
                    {
                        mStartB.Visible = false;
                        mStart.Visible = false;
                        mStart.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        mStart.UseSpriteSheetAnimation = false;
                    }
                }
                else if (!(!(G.P1Join) && !(G.P2Join) && !(G.P3Join)) || G.P4Join)
                {
                    // Reached when no joined player is still choosing. The condition above also
                    // needs at least one joined player, so with nobody joined neither branch runs
                    // and the prompt keeps its previous visibility. For example, P1 at Finish with
                    // the others unjoined shows the prompt, while P1 at Finish with P2 joined at
                    // Type hides it.
                    if (!(mStart.Visible))
                    {
                        mStartB.Visible = true;
                        mStart.Visible = true;
                        mStart.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        mStart.UseSpriteSheetAnimation = true;
                        // The backing is raised first and the sprite second, so both sit above the
                        // column widgets and the sprite stays above its backing.
                        mStartB.TopOfAutoDrawSet();
                        mStart.TopOfAutoDrawSet();
                    }


                    if (input.IsSelectScreenStart(null))
                    {
                        // Joined players go to loading and the rest to idle, so each player
                        // object's state matches its join flag before the screen switches.
                        if (G.P1Join)
                            thePlayers[0].ChangeToLoadingState();
                        else
                            thePlayers[0].ChangeToIdleState();

                        if (G.P2Join)
                            thePlayers[1].ChangeToLoadingState();
                        else
                            thePlayers[1].ChangeToIdleState();

                        if (G.P3Join)
                            thePlayers[2].ChangeToLoadingState();
                        else
                            thePlayers[2].ChangeToIdleState();

                        if (G.P4Join)
                            thePlayers[3].ChangeToLoadingState();
                        else
                            thePlayers[3].ChangeToIdleState();

                        // The switch to the game screen happens after all four player objects have
                        // changed state. The rest of this call, including the base input handling,
                        // still runs afterwards.
                        G.ChangeScreen(G.eWorldState.Game);
                    }
                }



                // The base input handling runs last, after this screen's own choices and any
                // screen change.
                base.HandleInput(input);
            }

        }

        /// <summary>
        /// Wraps a player's type index back into the enum's range after a left or right press. With
        /// N values in G.ePlayerType, an index of N becomes Water, an index of -1 becomes N - 1,
        /// and any index already in range is left as it is. playerindex is 1-based, and any value
        /// other than 1 to 4 does nothing.
        /// </summary>
        private void PlayerTypeBoundryCheck(int playerindex)
        {
            switch (playerindex)
            {
                case 1:
                    // The cast applies to Length before the subtraction, so the upper bound is the
                    // enum value numbered N - 1. The comparison uses the underlying numbers, so it
                    // relies on the enum's values running from 0 to N - 1 without gaps.
                    if (G.P1PlayerType > (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1)
                    {
                        G.P1PlayerType = G.ePlayerType.Water;

                    }
                    else if (G.P1PlayerType < 0)
                    {
                        // Stepping left from the lowest value wraps to the highest, numbered N -
                        // 1.
                        G.P1PlayerType = (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1;

                    }

                    break;
                case 2:
                    // Player 2's type index is wrapped by the same rule.
                    if (G.P2PlayerType > (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1)
                    {
                        G.P2PlayerType = G.ePlayerType.Water;

                    }
                    else if (G.P2PlayerType < 0)
                    {
                        G.P2PlayerType = (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1;

                    }

                    break;
                case 3:
                    // Player 3's type index is wrapped by the same rule.
                    if (G.P3PlayerType > (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1)
                    {
                        G.P3PlayerType = G.ePlayerType.Water;

                    }
                    else if (G.P3PlayerType < 0)
                    {
                        G.P3PlayerType = (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1;

                    }
                    break;
                case 4:
                    // Player 4's type index is wrapped by the same rule.
                    if (G.P4PlayerType > (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1)
                    {
                        G.P4PlayerType = G.ePlayerType.Water;

                    }
                    else if (G.P4PlayerType < 0)
                    {
                        G.P4PlayerType = (G.ePlayerType)G.GetEnumValues(typeof(G.ePlayerType)).Length - 1;

                    }
                    break;
            }

            
        }

        /// <summary>
        /// Keeps a player's select state inside G.eSelectScreenState and matches that player's
        /// ready sprite to it. A state above the last value is pulled back to the last. A state
        /// below zero is reset to Type and the method returns true without touching the sprite,
        /// which tells HandleInput the player has backed out entirely. PlayerSelect also calls it
        /// after forcing Type, to bring the ready sprite in line with the reset state.
        /// </summary>
        private bool MenuBoundryCheck(int playerindex)
        {
            switch (playerindex)
            {
                case 1:
                    // Example with a two-value enum: stepping forward from 1 gives 2, which is
                    // pulled back to 1, and stepping back from 0 gives -1, which resets to Type
                    // and returns true.
                    if ((int)G.P1SelectState > G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        G.P1SelectState = (G.eSelectScreenState)G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1;
                    }
                    else if ((int)G.P1SelectState < 0)
                    {
                        G.P1SelectState = G.eSelectScreenState.Type;
                        return true;
                    }
                    // At the last state the ready sprite is shown and animates over the frame
                    // range ending at 1. At any other state it is hidden and held on frame 0 with
                    // animation off.
                    if ((int)G.P1SelectState == G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        p1_r.Visible = true;
                        p1_r.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p1_r.UseSpriteSheetAnimation = true;
                    }
                    else
                    {
                        p1_r.Visible = false;
                        p1_r.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p1_r.UseSpriteSheetAnimation = false;
                    }
                    break;
                case 2:
                    // Player 2's state is clamped and its ready sprite updated the same way,
                    // against its own state field.
                    if ((int)G.P2SelectState > G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        G.P2SelectState = (G.eSelectScreenState)G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1;
                    }
                    else if ((int)G.P2SelectState < 0)
                    {
                        G.P2SelectState = G.eSelectScreenState.Type;
                        return true;
                    }
                    if ((int)G.P2SelectState == G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        p2_r.Visible = true;
                        p2_r.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p2_r.UseSpriteSheetAnimation = true;
                    }
                    else
                    {
                        p2_r.Visible = false;
                        p2_r.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p2_r.UseSpriteSheetAnimation = false;
                    }
                    break;
                case 3:
                    // Player 3's state is clamped and its ready sprite updated the same way,
                    // against its own state field.
                    if ((int)G.P3SelectState > G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        G.P3SelectState = (G.eSelectScreenState)G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1;
                    }
                    else if ((int)G.P3SelectState < 0)
                    {
                        G.P3SelectState = G.eSelectScreenState.Type;
                        return true;
                    }
                    if ((int)G.P3SelectState == G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        p3_r.Visible = true;
                        p3_r.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p3_r.UseSpriteSheetAnimation = true;
                    }
                    else
                    {
                        p3_r.Visible = false;
                        p3_r.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p3_r.UseSpriteSheetAnimation = false;
                    }
                    break;
                case 4:
                    // Player 4's state is clamped and its ready sprite updated the same way,
                    // against its own state field.
                    if ((int)G.P4SelectState > G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        G.P4SelectState = (G.eSelectScreenState)G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1;
                    }
                    else if ((int)G.P4SelectState < 0)
                    {
                        G.P4SelectState = G.eSelectScreenState.Type;
                        return true;
                    }
                    if ((int)G.P4SelectState == G.GetEnumValues(typeof(G.eSelectScreenState)).Length - 1)
                    {
                        p4_r.Visible = true;
                        p4_r.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p4_r.UseSpriteSheetAnimation = true;
                    }
                    else
                    {
                        p4_r.Visible = false;
                        p4_r.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 10, SpriteSheetAnimationMode.AnimateForward);
                        p4_r.UseSpriteSheetAnimation = false;
                    }
                    break;
            }

            // False means the player is still on the screen, whether or not the state needed
            // clamping.
            return false;
        }

        /// <summary>
        /// Sets each player's status label, colours and highlight every frame. A disconnected
        /// controller overrides the label and forces the player out of the join, back to choosing.
        /// </summary>
        private void PlayerSelect()
        {
            // For a joined player only the label text changes. The status colour keeps whatever an
            // earlier frame set: green from "Want to Join?", or red after a disconnect.
            if (G.P1Join)
            {
                if (G.P1SelectState != G.eSelectScreenState.Finish)
                    p1_S.Label = "Choosing...";
                else
                    p1_S.Label = "Ready!";
            }
            else
            {
                p1_S.Label = "Want to Join?";
                p1_S.Color = new Color(0, 255, 0, 125);
            }

            // Only Type highlights a row, turning the type row red, and Finish resets every row to
            // white. Any other state value matches neither case and leaves the colours as they
            // were.
            switch (G.P1SelectState)
            {
                case G.eSelectScreenState.Type:
                    p1_type.Color = Color.Red;
                    p1_ps.Color = Color.White;
                    p1_s1.Color = Color.White;
                    p1_s2.Color = Color.White;
                    p1_us.Color = Color.White;
                    break;

                case G.eSelectScreenState.Finish:
                    p1_type.Color = Color.White;
                    p1_ps.Color = Color.White;
                    p1_s1.Color = Color.White;
                    p1_s2.Color = Color.White;
                    p1_us.Color = Color.White;
                    break;
            }

            //debug mode: player 1 always joins
            if (G.PC_DEBUG_MODE)
                G.P1Join = true;
            else if (!G.P1Connected)
            {
                // This runs after the normal label update, so it overrides that label. On every
                // frame the pad stays disconnected, the player is unjoined and set back to Type.
                // Player 1 is exempt in debug mode, where it is forced to joined instead.
                p1_S.Label = "Not Connected";
                p1_S.Color = new Color(255, 0, 0, 125);
                G.P1Join = false;
                G.P1SelectState = G.eSelectScreenState.Type;
                MenuBoundryCheck(1);
            }




            // Player 2 gets the same status, colour and disconnect handling, without the debug
            // exemption.
            if (G.P2Join)
            {
                if (G.P2SelectState != G.eSelectScreenState.Finish)
                    p2_S.Label = "Choosing...";
                else
                    p2_S.Label = "Ready!";
            }
            else
            {
                p2_S.Label = "Want to Join?";
                p2_S.Color = new Color(0, 255, 0, 125);
            }

            switch (G.P2SelectState)
            {
                case G.eSelectScreenState.Type:
                    p2_type.Color = Color.Red;
                    p2_ps.Color = Color.White;
                    p2_s1.Color = Color.White;
                    p2_s2.Color = Color.White;
                    p2_us.Color = Color.White;
                    break;

                case G.eSelectScreenState.Finish:
                    p2_type.Color = Color.White;
                    p2_ps.Color = Color.White;
                    p2_s1.Color = Color.White;
                    p2_s2.Color = Color.White;
                    p2_us.Color = Color.White;
                    break;
            }

            // A disconnect drops the player even in the middle of choosing or when ready. With
            // that player gone, HandleInput can find every remaining joined player at Finish and
            // show the start prompt.
            if (!G.P2Connected)
            {
                p2_S.Label = "Not Connected";
                p2_S.Color = new Color(255, 0, 0, 125);
                G.P2Join = false;
                G.P2SelectState = G.eSelectScreenState.Type;
                MenuBoundryCheck(2);
            }



            // Player 3 gets the same status, colour and disconnect handling as player 2.
            if (G.P3Join)
            {
                if (G.P3SelectState != G.eSelectScreenState.Finish)
                    p3_S.Label = "Choosing...";
                else
                {
                    p3_S.Label = "Ready!";
                }

            }
            else
            {
                p3_S.Label = "Want to Join?";
                p3_S.Color = new Color(0, 255, 0, 125);
            }

            switch (G.P3SelectState)
            {
                case G.eSelectScreenState.Type:
                    p3_type.Color = Color.Red;
                    p3_ps.Color = Color.White;
                    p3_s1.Color = Color.White;
                    p3_s2.Color = Color.White;
                    p3_us.Color = Color.White;
                    break;

                case G.eSelectScreenState.Finish:
                    p3_type.Color = Color.White;
                    p3_ps.Color = Color.White;
                    p3_s1.Color = Color.White;
                    p3_s2.Color = Color.White;
                    p3_us.Color = Color.White;
                    break;
            }

            if (!G.P3Connected)
            {
                p3_S.Label = "Not Connected";
                p3_S.Color = new Color(255, 0, 0, 125);
                G.P3Join = false;
                G.P3SelectState = G.eSelectScreenState.Type;
                MenuBoundryCheck(3);
            }





            // Player 4 gets the same status, colour and disconnect handling as player 2.
            if (G.P4Join)
            {
                if (G.P4SelectState != G.eSelectScreenState.Finish)
                    p4_S.Label = "Choosing...";
                else
                    p4_S.Label = "Ready!";
            }
            else
            {
                p4_S.Label = "Want to Join?";
                p4_S.Color = new Color(0, 255, 0, 125);
            }

            switch (G.P4SelectState)
            {
                case G.eSelectScreenState.Type:
                    p4_type.Color = Color.Red;
                    p4_ps.Color = Color.White;
                    p4_s1.Color = Color.White;
                    p4_s2.Color = Color.White;
                    p4_us.Color = Color.White;
                    break;

                case G.eSelectScreenState.Finish:
                    p4_type.Color = Color.White;
                    p4_ps.Color = Color.White;
                    p4_s1.Color = Color.White;
                    p4_s2.Color = Color.White;
                    p4_us.Color = Color.White;
                    break;
            }

            if (!G.P4Connected)
            {
                p4_S.Label = "Not Connected";
                p4_S.Color = new Color(255, 0, 0, 125);
                G.P4Join = false;
                G.P4SelectState = G.eSelectScreenState.Type;
                MenuBoundryCheck(4);
            }
        }


        /// <summary>
        /// Creates new rectangles for the whole screen each time it is called. It also passes each
        /// preview spot's centre to its player object, so thePlayers must already hold four
        /// entries. The column boxes, name tags and status lines start visible. Every other widget
        /// starts hidden until ToggleBox, MenuBoundryCheck or HandleInput shows it.
        /// </summary>
        private void SetAllBoxes()
        {
            // Each column box is 120 wide and 240 tall, centred on its column vector, with a faint
            // grey fill at alpha 50.
            p1 = new XNACS1Rectangle(vp1, 120, 240);
            p1.Color = new Color(125, 125, 125, 50);
            p2 = new XNACS1Rectangle(vp2, 120, 240);
            p2.Color = new Color(125, 125, 125, 50);
            p3 = new XNACS1Rectangle(vp3, 120, 240);
            p3.Color = new Color(125, 125, 125, 50);
            p4 = new XNACS1Rectangle(vp4, 120, 240);
            p4.Color = new Color(125, 125, 125, 50);

            // The start prompt's Y is 15 percent of WorldMax.X, the world's X extent, not of its
            // height. For a world whose maximum X is 200, both the prompt and its backing sit at
            // (100, 30).
            mStartB = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.5f, XNACS1Base.World.WorldMax.X * 0.15f),
                180, 90);
            mStartB.Color = new Color(225, 225, 225, 100);
            mStartB.Visible = false;

            mStart = new XNACS1Rectangle(new Vector2(XNACS1Base.World.WorldMax.X * 0.5f, XNACS1Base.World.WorldMax.X * 0.15f),
                180, 90);
            // The prompt is loaded as a sprite sheet with animation off. HandleInput turns
            // animation on only while the prompt is visible.
            mStart.UseSpriteSheet = true;
            mStart.SetTextureSpriteSheet("PressStart", 2, 1, 0);
            mStart.UseSpriteSheetAnimation = false;
            mStart.Visible = false;

            // Rows sit at fractions of the column box's top-edge Y, an absolute coordinate, not at
            // fractions of the box height. If the top edge is at 270, the name is at 270 and the
            // status at 243. The preview is at 202.5, the type at 162 and the passive at 140.4.
            // The two skills are at 118.8 and 97.2 and the ultimate at 75.6, while the join prompt
            // and the ready sprite share 135.
            p1_N = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y), 60, 15);
            p1_N.Color = Color.White;
            p1_N.Label = "Player1";
            p1_S = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.9f), 90, 15);
            p1_S.Color = Color.White;
            p1_S.Label = "Status";
            // The join prompt and the ready sprite occupy the same spot. ToggleBox controls the
            // prompt and MenuBoundryCheck controls the ready sprite.
            p1_j = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.5f), 120, 60, "AJoin");
            p1_j.Visible = false;
            p1_r = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.5f), 120, 60);
            p1_r.UseSpriteSheet = true;
            p1_r.SetTextureSpriteSheet("Ready", 2, 1, 0);
            p1_r.UseSpriteSheetAnimation = false;
           
            p1_r.Visible = false;
            p1_c = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y*0.75f), 120, 60);
            p1_c.Color = Color.DarkGray;
            p1_c.Visible = false;
            // The preview spot's centre is given to the player object. ToggleBox shows the grey
            // spot itself only while a joined player is still choosing.
            thePlayers.ElementAt(0).SetSelectCenter(p1_c.Center);
           
            p1_type = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.6f), 90, 15);
            p1_type.Color = Color.White;
            p1_type.Visible = false;
            p1_ps = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.52f), 90, 15);
            p1_ps.Color = Color.White;
            p1_ps.Visible = false;
            p1_s1 = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.44f), 90, 15);
            p1_s1.Color = Color.White;
            p1_s1.Visible = false;
            p1_s2 = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.36f), 90, 15);
            p1_s2.Color = Color.White;
            p1_s2.Visible = false;
            p1_us = new XNACS1Rectangle(new Vector2(vp1.X, p1.MaxBound.Y * 0.28f), 90, 15);
            p1_us.Color = Color.White;
            p1_us.Visible = false;

            // Player 2's column repeats player 1's layout around vp2, and players 3 and 4 below do
            // the same around their own vectors.
            p2_N = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y), 60, 15);
            p2_N.Color = Color.White;
            p2_N.Label = "Player2";
            p2_S = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.9f), 90, 15);
            p2_S.Color = Color.White;
            p2_S.Label = "Status";
            p2_j = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.5f), 120, 60, "AJoin");
            p2_j.Visible = false;
            p2_r = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.5f), 120, 60);
            p2_r.UseSpriteSheet = true;
            p2_r.SetTextureSpriteSheet("Ready", 2, 1, 0);
            p2_r.UseSpriteSheetAnimation = false;
            p2_r.Visible = false;
            p2_c = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y*0.75f), 120, 60);
            p2_c.Color = Color.DarkGray;
            p2_c.Visible = false;
            thePlayers.ElementAt(1).SetSelectCenter(p2_c.Center);
           
            p2_type = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.6f), 90, 15);
            p2_type.Color = Color.White;
            p2_type.Visible = false;
            p2_ps = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.52f), 90, 15);
            p2_ps.Color = Color.White;
            p2_ps.Visible = false;
            p2_s1 = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.44f), 90, 15);
            p2_s1.Color = Color.White;
            p2_s1.Visible = false;
            p2_s2 = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.36f), 90, 15);
            p2_s2.Color = Color.White;
            p2_s2.Visible = false;
            p2_us = new XNACS1Rectangle(new Vector2(vp2.X, p2.MaxBound.Y * 0.28f), 90, 15);
            p2_us.Color = Color.White;
            p2_us.Visible = false;

            p3_N = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y), 60, 15);
            p3_N.Color = Color.White;
            p3_N.Label = "Player3";
            p3_S = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.9f), 90, 15);
            p3_S.Color = Color.White;
            p3_S.Label = "Status";
            p3_j = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.5f), 120, 60, "AJoin");
            p3_j.Visible = false;
            p3_r = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.5f), 120, 60);
            p3_r.UseSpriteSheet = true;
            p3_r.SetTextureSpriteSheet("Ready", 2, 1, 0);
            p3_r.UseSpriteSheetAnimation = false;
            p3_r.Visible = false;
            p3_c = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y*0.75f), 120, 60);
            p3_c.Color = Color.DarkGray;
            p3_c.Visible = false;
            thePlayers.ElementAt(2).SetSelectCenter(p3_c.Center);
            
            p3_type = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.6f), 90, 15);
            p3_type.Color = Color.White;
            p3_type.Visible = false;
            p3_ps = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.52f), 90, 15);
            p3_ps.Color = Color.White;
            p3_ps.Visible = false;
            p3_s1 = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.44f), 90, 15);
            p3_s1.Color = Color.White;
            p3_s1.Visible = false;
            p3_s2 = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.36f), 90, 15);
            p3_s2.Color = Color.White;
            p3_s2.Visible = false;
            p3_us = new XNACS1Rectangle(new Vector2(vp3.X, p3.MaxBound.Y * 0.28f), 90, 15);
            p3_us.Color = Color.White;
            p3_us.Visible = false;

            p4_N = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y), 60, 15);
            p4_N.Color = Color.White;
            p4_N.Label = "Player4";
            p4_S = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.9f), 90, 15);
            p4_S.Color = Color.White;
            p4_S.Label = "Status";
            p4_j = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.5f), 120, 60, "AJoin");
            p4_j.Visible = false;
            p4_r = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.5f), 120, 60);
            p4_r.UseSpriteSheet = true;
            p4_r.SetTextureSpriteSheet("Ready", 2, 1, 0);
            p4_r.UseSpriteSheetAnimation = false;
            p4_r.Visible = false;
            p4_c = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y*0.75f), 120, 60);
            p4_c.Color = Color.DarkGray;
            p4_c.Visible = false;
            thePlayers.ElementAt(3).SetSelectCenter(p4_c.Center);
            
            p4_type = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.6f), 90, 15);
            p4_type.Color = Color.White;
            p4_type.Visible = false;
            p4_ps = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.52f), 90, 15);
            p4_ps.Color = Color.White;
            p4_ps.Visible = false;
            p4_s1 = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.44f), 90, 15);
            p4_s1.Color = Color.White;
            p4_s1.Visible = false;
            p4_s2 = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.36f), 90, 15);
            p4_s2.Color = Color.White;
            p4_s2.Visible = false;
            p4_us = new XNACS1Rectangle(new Vector2(vp4.X, p4.MaxBound.Y * 0.28f), 90, 15);
            p4_us.Color = Color.White;
            p4_us.Visible = false;

        }


        /// <summary>
        /// Sets each column's visibility from its join flag, its state and its pad connection. A
        /// joined player at Finish has the join prompt and all choice widgets hidden, leaving only
        /// the ready sprite. A joined player at any other state has all choice widgets shown. An
        /// unjoined player has the choice widgets hidden, and the join prompt shown only if that
        /// pad is connected.
        /// </summary>
        private void ToggleBox()
        {
            if (G.P1Join)
            {
                p1_j.Visible = false;
                if (G.P1SelectState == G.eSelectScreenState.Finish)
                {
                    p1_c.Visible = false;
                    p1_type.Visible = false;
                    p1_ps.Visible = false;
                    p1_s1.Visible = false;
                    p1_s2.Visible = false;
                    p1_us.Visible = false;
                }
                else
                {
                    p1_c.Visible = true;
                    p1_type.Visible = true;
                    p1_ps.Visible = true;
                    p1_s1.Visible = true;
                    p1_s2.Visible = true;
                    p1_us.Visible = true;
                }
            }
            else
            {
                // An unjoined, disconnected pad shows no join prompt, and PlayerSelect writes "Not
                // Connected" in its status line instead.
                if (G.P1Connected)
                    p1_j.Visible = true;
                else
                    p1_j.Visible = false;
                p1_c.Visible = false;
                p1_type.Visible = false;
                p1_ps.Visible = false;
                p1_s1.Visible = false;
                p1_s2.Visible = false;
                p1_us.Visible = false;
            }

            // Player 2's widgets follow the same rules, and players 3 and 4 below do too.
            if (G.P2Join)
            {
                p2_j.Visible = false;
                if (G.P2SelectState == G.eSelectScreenState.Finish)
                {
                    p2_c.Visible = false;
                    p2_type.Visible = false;
                    p2_ps.Visible = false;
                    p2_s1.Visible = false;
                    p2_s2.Visible = false;
                    p2_us.Visible = false;
                }
                else
                {
                    p2_c.Visible = true;
                    p2_type.Visible = true;
                    p2_ps.Visible = true;
                    p2_s1.Visible = true;
                    p2_s2.Visible = true;
                    p2_us.Visible = true;
                }
            }
            else
            {
                if (G.P2Connected)
                    p2_j.Visible = true;
                else
                    p2_j.Visible = false;
                p2_c.Visible = false;
                p2_type.Visible = false;
                p2_ps.Visible = false;
                p2_s1.Visible = false;
                p2_s2.Visible = false;
                p2_us.Visible = false;
            }

            if (G.P3Join)
            {
                p3_j.Visible = false;
                if (G.P3SelectState == G.eSelectScreenState.Finish)
                {
                    p3_c.Visible = false;
                    p3_type.Visible = false;
                    p3_ps.Visible = false;
                    p3_s1.Visible = false;
                    p3_s2.Visible = false;
                    p3_us.Visible = false;
                }
                else
                {
                    p3_c.Visible = true;
                    p3_type.Visible = true;
                    p3_ps.Visible = true;
                    p3_s1.Visible = true;
                    p3_s2.Visible = true;
                    p3_us.Visible = true;
                }
            }
            else
            {
                if (G.P3Connected)
                    p3_j.Visible = true;
                else
                    p3_j.Visible = false;
                p3_c.Visible = false;
                p3_type.Visible = false;
                p3_ps.Visible = false;
                p3_s1.Visible = false;
                p3_s2.Visible = false;
                p3_us.Visible = false;
            }

            if (G.P4Join)
            {
                p4_j.Visible = false;
                if (G.P4SelectState == G.eSelectScreenState.Finish)
                {
                    p4_c.Visible = false;
                    p4_type.Visible = false;
                    p4_ps.Visible = false;
                    p4_s1.Visible = false;
                    p4_s2.Visible = false;
                    p4_us.Visible = false;
                }
                else
                {
                    p4_c.Visible = true;
                    p4_type.Visible = true;
                    p4_ps.Visible = true;
                    p4_s1.Visible = true;
                    p4_s2.Visible = true;
                    p4_us.Visible = true;
                }
            }
            else
            {
                if (G.P4Connected)
                    p4_j.Visible = true;
                else
                    p4_j.Visible = false;
                p4_c.Visible = false;
                p4_type.Visible = false;
                p4_ps.Visible = false;
                p4_s1.Visible = false;
                p4_s2.Visible = false;
                p4_us.Visible = false;
            }




           

        }

        /// <summary>
        /// Copies each player object's character name and skill names into that column's text rows.
        /// The passive row reads skill 3 and the three skill rows read 0, 1 and 2, the same
        /// numbering as the slot constants. All four players are read whether or not they have
        /// joined, so hidden rows still hold current text.
        /// </summary>
        private void UpdateLabels()
        {
            p1_type.Label = thePlayers[0].GetArcanianName();
            p1_ps.Label = thePlayers[0].GetArcanianSkillName(3);
            p1_s1.Label = thePlayers[0].GetArcanianSkillName(0);
            p1_s2.Label = thePlayers[0].GetArcanianSkillName(1);
            p1_us.Label = thePlayers[0].GetArcanianSkillName(2);


            p2_type.Label = thePlayers[1].GetArcanianName();
            p2_ps.Label = thePlayers[1].GetArcanianSkillName(3);
            p2_s1.Label = thePlayers[1].GetArcanianSkillName(0);
            p2_s2.Label = thePlayers[1].GetArcanianSkillName(1);
            p2_us.Label = thePlayers[1].GetArcanianSkillName(2);

            p3_type.Label = thePlayers[2].GetArcanianName();
            p3_ps.Label = thePlayers[2].GetArcanianSkillName(3);
            p3_s1.Label = thePlayers[2].GetArcanianSkillName(0);
            p3_s2.Label = thePlayers[2].GetArcanianSkillName(1);
            p3_us.Label = thePlayers[2].GetArcanianSkillName(2);

            p4_type.Label = thePlayers[3].GetArcanianName();
            p4_ps.Label = thePlayers[3].GetArcanianSkillName(3);
            p4_s1.Label = thePlayers[3].GetArcanianSkillName(0);
            p4_s2.Label = thePlayers[3].GetArcanianSkillName(1);
            p4_us.Label = thePlayers[3].GetArcanianSkillName(2);
        }


        /// <summary>
        /// Shows the character of each joined player and hides the rest, based only on the join
        /// flags. The guards skip the work while unloading or before a players list exists.
        /// </summary>
        private void DisplayCharacter()
        {
            if (!mUnload)
            {
                if (thePlayers != null)
                {
                    // Player 1's character is shown or hidden from P1Join, and the three blocks
                    // below do the same for players 2 to 4 from their own flags.
                    if (G.P1Join == false)
                    {
                        thePlayers.ElementAt(0).HideCharacter();
                    }
                    else
                    {
                        thePlayers.ElementAt(0).ShowCharacter();
                    }

                    if (G.P2Join == false)
                    {
                        thePlayers.ElementAt(1).HideCharacter();
                    }
                    else
                    {
                        thePlayers.ElementAt(1).ShowCharacter();
                    }

                    if (G.P3Join == false)
                    {
                        thePlayers.ElementAt(2).HideCharacter();
                    }
                    else
                    {
                        thePlayers.ElementAt(2).ShowCharacter();
                    }

                    if (G.P4Join== false)
                    {
                        thePlayers.ElementAt(3).HideCharacter();
                    }
                    else
                    {
                        thePlayers.ElementAt(3).ShowCharacter();
                    }

                }

            }
        }

    }
}
