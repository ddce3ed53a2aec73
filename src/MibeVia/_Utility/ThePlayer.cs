/*
 * Ties one gamepad to a character chosen from three and moves it through idle, menu, loading and
 * in-game states, one state handler per UpdatePlayer call. UpdatePlayer must run once per frame,
 * since it polls the pad before the handler runs and so keeps the previous and current pad states
 * that every button-edge check compares. Loading runs once: it registers the chosen character
 * globally, builds every HUD shape, sets lives and switches to in-game. From then on, each frame
 * lays out the HUD from the character's getters and the first camera's view, and updates the
 * character with the lives count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using XNACS1Lib;

using MibeVia._Game._Arcanian;
using MibeVia._Global;

namespace MibeVia._Utility
{
    public class ThePlayer
    {
        // for all UI
        const int kArrowWidth = 20;
        /// <summary>
        /// Only the initial arrow size uses these two constants; UpdateArrow later sets its width
        /// and height from the camera-to-world ratio.
        /// </summary>
        const int kArrowHeight = 20;

        const int kUIHeight = 30;

        // World objects to handle player
            // UI
        XNACS1Rectangle mPlayerArrow;

        // Individual Objects
        List<Arcanian> mArcanianList;
        /// <summary>
        /// Index into mArcanianList is not stored; ChangeArcanian finds the position again with
        /// IndexOf, so the list must not hold the same character twice.
        /// </summary>
        Arcanian mCurrentArcanian;

        /// <summary>
        /// Starts as idle in the constructor and changes only through the Change* and
        /// PlayerChangeMenuState calls, plus the automatic switch at the end of PlayerLoadingState.
        /// </summary>
        PlayerStates mCurrentPlayerState;
        // For player to control
        protected enum PlayerStates
        { 
            PlayerIdleState,
            PlayerOnMenuState,
            PlayerLoadingState,
            PlayerInGameState
        }

        // For controller
        PlayerIndex mPlayerIndexNumber;
        /// <summary>
        /// World position where the character stands while the player is on the menu; it is set by
        /// SetSelectCenter and copied onto the character every menu frame.
        /// </summary>
        Vector2 mPlayerSelectCenter;
        /// <summary>
        /// With team battle off, these two flags do not affect lives; mIsInRedTeam then only
        /// answers IsInRedTeam and flips in ChangeTeam.
        /// </summary>
        bool mIsInTeamBattle;
        bool mIsInRedTeam;
        /// <summary>
        /// UpdatePlayer shifts the current state into the previous one before polling, so the pair
        /// always spans two consecutive frames.
        /// </summary>
        GamePadState mPrevGamePadState;
        GamePadState mCurGamePadState;

        // Interface
        XNACS1Rectangle mUI;
        /// <summary>
        /// All HUD shapes stay null until PlayerLoadingState creates them, so UpdateUI must not be
        /// called before loading has run.
        /// </summary>
        XNACS1Rectangle mPlayerIcon;
        XNACS1Rectangle mPlayerMaxHPBar;
        XNACS1Rectangle mPlayerMaxTPBar;
        XNACS1Rectangle mPlayerMaxPowerBar;
        XNACS1Rectangle mPlayerCurHPBar;
        XNACS1Rectangle mPlayerShieldBar;
        XNACS1Rectangle mPlayerCurTPBar;
        XNACS1Rectangle mPlayerCurPowerBar;

        XNACS1Rectangle mPlayerMaxUltimateBar;
        XNACS1Rectangle mPlayerCurUltimateBar;
        /// <summary>
        /// mPrevPower holds the last power above the drop point, and mPrevPowerPercent is where the
        /// gold tick on the power bar is drawn, as a 0 to 1 fraction of the bar.
        /// </summary>
        float mPrevPower;
        float mPrevPowerPercent;
        XNACS1Rectangle mPlayerPowerBarTick;
        XNACS1Rectangle mPlayerAngleBackground;
        XNACS1Circle mPlayerSkill1Circle;
        XNACS1Circle mPlayerSkill2Circle;
        XNACS1Circle mPlayerUltimateSkillCircle;
        /// <summary>
        /// The TP costs of the two skills are read once during loading and place the A and B
        /// markers on the TP bar.
        /// </summary>
        int mSkill1TPReq;
        int mSkill2TPReq;

        // for gameplay 
        int mScore;
        int mLife;

        /// <summary>
        /// Builds the fire, wind and water characters at (0, 600) for this pad and selects the
        /// first, so the roster is fixed at three and ChangeArcanian cycles through them in that
        /// order.
        /// </summary>
        public ThePlayer(PlayerIndex inputIndexNumber)
        {
            mPlayerIndexNumber = inputIndexNumber;
            mArcanianList = new List<Arcanian>();
            mArcanianList.Add(new TheFireArcanian(new Vector2(0,600), mPlayerIndexNumber));
            mArcanianList.Add(new TheWindArcanian(new Vector2(0, 600), mPlayerIndexNumber));
            mArcanianList.Add(new TheWaterArcanian(new Vector2(0, 600), mPlayerIndexNumber));

            mCurrentArcanian = mArcanianList.ElementAt(0);
            mCurrentPlayerState = PlayerStates.PlayerIdleState;

            mIsInTeamBattle = false;
            mIsInRedTeam = true;
        }

        /// <summary>
        /// Polls the pad first so that any IsNewButtonPress call made after this, in the same
        /// frame, sees fresh edges; then runs the handler for the current state, and that handler
        /// repeats every frame the state lasts.
        /// </summary>
        public void UpdatePlayer()
        {
            mPrevGamePadState = mCurGamePadState;
            mCurGamePadState = GamePad.GetState(mPlayerIndexNumber);
            
            switch (mCurrentPlayerState)
            {
                case PlayerStates.PlayerIdleState:
                    PlayerIdleState();
                    break;
                case PlayerStates.PlayerOnMenuState:
                    PlayerOnMenuState();
                    break;
                case PlayerStates.PlayerLoadingState:
                    PlayerLoadingState();
                    break;
                case PlayerStates.PlayerInGameState:
                    PlayerInGameState();
                    break;
            }
            
        }

        /// <summary>
        /// Returning to idle leaves the HUD shapes and arrow as they are; the idle handler only
        /// hides the character.
        /// </summary>
        public void ChangeToIdleState()
        {
            mCurrentPlayerState = PlayerStates.PlayerIdleState;
        }
        /// <summary>
        /// Called every frame while the player is idle. It clears the score and lives and takes a
        /// shown arcanian off screen, which is what happens when a player leaves the menu.
        /// </summary>
        public void PlayerIdleState()
        {
            // The reset repeats every idle frame, so nothing earned before stays once the player
            // is back in idle.
            mScore = 0;
            mLife = 0;
            // The check keeps the hide from repeating on every idle frame once the character is
            // already off screen.
            if (mCurrentArcanian.IsInAutoDrawSet())
            {
                mCurrentArcanian.HideArcanian();
                mCurrentArcanian.RemoveBound();
            }
        }

        public void PlayerChangeMenuState()
        {
            mCurrentPlayerState = PlayerStates.PlayerOnMenuState;
        }
        /// <summary>
        /// Runs every menu frame, so a character swapped in by ChangeArcanian is drawn, raised
        /// above other shapes and moved to the select position on the next frame.
        /// </summary>
        public void PlayerOnMenuState()
        {
            mCurrentArcanian.AddToAutoDrawSet();
            mCurrentArcanian.TopOfAutoDrawSet();
            mCurrentArcanian.ShowBound();
            mCurrentArcanian.Center = mPlayerSelectCenter;
        }

        /// <summary>
        /// One-shot setup: it ends by switching to in-game, so the body runs on one frame only, and
        /// each run adds the character to G.ListOfArcanians once more.
        /// </summary>
        public void PlayerLoadingState()
        {
            G.ListOfArcanians.Add(mCurrentArcanian);
            mCurrentArcanian.TransitToSpawningState();

            // Setup Number Above Player
            mPlayerArrow = new XNACS1Rectangle(new Vector2(0, XNACS1Base.World.WorldDimension.Y - 3), kArrowWidth,
                kArrowHeight);
            mPlayerArrow.LabelColor = Color.White;
            // The pad number picks the arrow color; the icon copies this texture below, so the HUD
            // and the spawn arrow share the player's color.
            switch (mPlayerIndexNumber)
            {
                case PlayerIndex.One:
                    mPlayerArrow.Texture = "SpawnArrow_red";
                    break;
                case PlayerIndex.Two:
                    mPlayerArrow.Texture = "SpawnArrow_blue";
                    break;
                case PlayerIndex.Three:
                    mPlayerArrow.Texture = "SpawnArrow_green";
                    break;
                case PlayerIndex.Four:
                    mPlayerArrow.Texture = "SpawnArrow_orange";
                    break;
            }

            // Setup HP Bar
            mUI = new XNACS1Rectangle();
            mUI.Texture = "UIBG";

            mPlayerIcon = new XNACS1Rectangle();
            mPlayerIcon.Texture = mPlayerArrow.Texture;
            mPlayerIcon.LabelColor = Color.White;
            

            mPlayerMaxHPBar = new XNACS1Rectangle();
            mPlayerMaxHPBar.Color = Color.DarkSlateGray;
            mPlayerMaxHPBar.LabelColor = Color.White;

            mPlayerMaxTPBar = new XNACS1Rectangle();
            mPlayerMaxTPBar.Color = Color.DarkSlateGray;
            mPlayerMaxTPBar.LabelColor = Color.White;

            mPlayerMaxPowerBar = new XNACS1Rectangle();
            mPlayerMaxPowerBar.Color = Color.DarkSlateGray;
            mPlayerMaxPowerBar.LabelColor = Color.White;
            // Labels here and below are static names, while UpdateUI rewrites the labels on the HP
            // bar, TP bar, icon and angle box with live numbers each frame.
            mPlayerMaxPowerBar.Label = "Power";

            mPlayerMaxUltimateBar = new XNACS1Rectangle();
            mPlayerMaxUltimateBar.Color = Color.DarkSlateGray;
            mPlayerCurUltimateBar = new XNACS1Rectangle();
            mPlayerCurUltimateBar.Color = Color.Gold;
            
            // Seeding with the current power means the first drop to 5 or below draws the tick at
            // the power held just before that drop.
            mPrevPower = mCurrentArcanian.getPower();
            mPrevPowerPercent = 0;
            mPlayerPowerBarTick = new XNACS1Rectangle();
            mPlayerPowerBarTick.Color = Color.Gold;

            mPlayerCurHPBar = new XNACS1Rectangle();
            mPlayerCurHPBar.Texture = "onePixelHealth";
            mPlayerCurHPBar.LabelColor = Color.White;
            mPlayerCurHPBar.Label = "HP";

            mPlayerShieldBar = new XNACS1Rectangle();
            mPlayerShieldBar.Color = Color.White;
            mPlayerShieldBar.LabelColor = Color.White;

            mPlayerCurTPBar = new XNACS1Rectangle();
            mPlayerCurTPBar.Texture = "onePixelTP";
            mPlayerCurTPBar.LabelColor = Color.White;
            mPlayerCurTPBar.Label = "TP";

            mPlayerCurPowerBar = new XNACS1Rectangle();
            mPlayerCurPowerBar.Texture = "onePixelPower";

            mPlayerAngleBackground = new XNACS1Rectangle();
            mPlayerAngleBackground.Color = Color.DarkSlateGray;
            mPlayerAngleBackground.LabelColor = Color.White;

            mPlayerSkill1Circle = new XNACS1Circle();
            mPlayerSkill1Circle.Color = Color.Green;
            mPlayerSkill1Circle.LabelColor = Color.White;
            mPlayerSkill1Circle.Label = "A";
            mPlayerSkill2Circle = new XNACS1Circle();
            mPlayerSkill2Circle.Color = Color.Firebrick;
            mPlayerSkill2Circle.LabelColor = Color.White;
            mPlayerSkill2Circle.Label = "B";
            mPlayerUltimateSkillCircle = new XNACS1Circle();
            mPlayerUltimateSkillCircle.Color = Color.Goldenrod;
            mPlayerUltimateSkillCircle.LabelColor = Color.White;
            mPlayerUltimateSkillCircle.Label = "Y";

            mSkill1TPReq = mCurrentArcanian.getSkill1Status();
            mSkill2TPReq = mCurrentArcanian.getSkill2Status();

            // Puts the character 30 units above the world top, and the pad number picks a quarter
            // column: with WorldMax.X 100, pads one to four get X of -75, -25, 25 and 75.
            mCurrentArcanian.CenterY = XNACS1Base.World.WorldMax.Y + 30;
            switch (mPlayerIndexNumber)
            {
                case PlayerIndex.One:
                    mCurrentArcanian.CenterX = -XNACS1Base.World.WorldMax.X * 0.75f;
                    break;
                case PlayerIndex.Two:
                    mCurrentArcanian.CenterX = -XNACS1Base.World.WorldMax.X * 0.25f;
                    break;
                case PlayerIndex.Three:
                    mCurrentArcanian.CenterX = XNACS1Base.World.WorldMax.X * 0.25f;
                    break;
                case PlayerIndex.Four:
                    mCurrentArcanian.CenterX = XNACS1Base.World.WorldMax.X * 0.75f;
                    break;
            }

            // Team mode resets both shared pools to 3 on each player's load, and mLife then
            // mirrors the pool of the player's team; free-for-all gives each player 2 lives.
            if (mIsInTeamBattle)
            {
                G.teamRedLives = 3;
                G.teamBlueLives = 3;
                if (mIsInRedTeam)
                {
                    mLife = G.teamRedLives;
                }
                else
                {
                    mLife = G.teamBlueLives;
                }
            }
            else
            {
                mLife = 2;
            }
            
            mCurrentPlayerState = PlayerStates.PlayerInGameState;
            mScore = 0;
        }

        /// <summary>
        /// HUD and arrow are laid out before the character update, so they show values from the end
        /// of the previous frame.
        /// </summary>
        public void PlayerInGameState()
        {
            UpdateUI();
            UpdateArrow();

            // In team mode the local count is refreshed from the shared team pool each frame, so
            // lives lost by a teammate show here too.
            if (mIsInTeamBattle)
            {
                if(mIsInRedTeam)
                {
                    mLife = G.teamRedLives;
                }
                else
                {
                    mLife = G.teamBlueLives;
                }
            }

            // Lives pass by reference, so the character's update can change this player's count
            // directly.
            mCurrentArcanian.Update(mCurGamePadState, ref mLife);
        }

        /// <summary>
        /// Builds the whole HUD panel from the first camera's view, so the panel follows that
        /// camera as it moves or zooms.
        /// </summary>
        public void UpdateUI()
        {
            // Update HP Bar
            float xPos = 0;
            // Each pad gets a quarter column of 95% of the view half-width: with ViewMax.X 100, X
            // is -71.25, -23.75, 23.75 or 71.25.
            switch (mPlayerIndexNumber)
            {
                case PlayerIndex.One:
                    xPos = -(G.mCameras[0].ViewMax.X * 0.95f) * 0.75f;
                    break;
                case PlayerIndex.Two:
                    xPos = -(G.mCameras[0].ViewMax.X * 0.95f) * 0.25f;
                    break;
                case PlayerIndex.Three:
                    xPos = (G.mCameras[0].ViewMax.X * 0.95f)  * 0.25f;
                    break;
                case PlayerIndex.Four:
                    xPos = (G.mCameras[0].ViewMax.X * 0.95f)  * 0.75f;
                    break;
            }

            mUI.CenterX = xPos;
            // The panel sits 8% of ViewMax.Y above the view bottom, is 1/13 of ViewMax.Y tall and
            // half of ViewMax.X wide, about 50 units for ViewMax.X 100.
            mUI.CenterY = G.mCameras[0].ViewMin.Y + G.mCameras[0].ViewMax.Y * 0.08f;
            mUI.Height = G.mCameras[0].ViewMax.Y / 13;
            mUI.Width = G.mCameras[0].ViewMax.X * 0.5f;

            // HP, TP and power bars share one column shifted 5% right of the panel center, stacked
            // a quarter panel height above, at and below the center.
            mPlayerMaxHPBar.CenterX = mUI.CenterX + mUI.Width * 0.05f;
            mPlayerMaxHPBar.CenterY = mUI.CenterY + mUI.Height / 4;
            mPlayerMaxHPBar.Height = mUI.Height * 0.2f;
            mPlayerMaxHPBar.Width = mUI.Width * 0.6f;

            mPlayerMaxTPBar.CenterX = mUI.CenterX + mUI.Width * 0.05f; 
            mPlayerMaxTPBar.CenterY = mUI.CenterY;
            mPlayerMaxTPBar.Height = mUI.Height * 0.2f;
            mPlayerMaxTPBar.Width = mUI.Width * 0.6f;

            mPlayerMaxPowerBar.CenterX = mUI.CenterX + mUI.Width * 0.05f;
            mPlayerMaxPowerBar.CenterY = mUI.CenterY - mUI.Height / 4;
            mPlayerMaxPowerBar.Height = mUI.Height * 0.2f;
            mPlayerMaxPowerBar.Width = mUI.Width * 0.6f;

            // The ultimate bar is a vertical strip near the panel's right edge, and the icon and
            // angle box sit in a left column one third of the panel width from the center.
            mPlayerMaxUltimateBar.CenterX = mUI.CenterX + mUI.Width * 0.4f;
            mPlayerMaxUltimateBar.CenterY = mUI.CenterY;
            mPlayerMaxUltimateBar.Height = mUI.Height * 0.6f;
            mPlayerMaxUltimateBar.Width = mUI.Height * 0.2f;

            mPlayerIcon.CenterX = mUI.CenterX - mUI.Width * (1f / 3f);
            mPlayerIcon.CenterY = mUI.CenterY + mUI.Height / 6;
            mPlayerIcon.Height = mUI.Height * 0.4f;
            mPlayerIcon.Width = mPlayerIcon.Height;

            mPlayerUltimateSkillCircle.CenterX = mUI.CenterX + mUI.Width * 0.4f;
            mPlayerUltimateSkillCircle.CenterY = mUI.CenterY + mUI.Height / 4;
            mPlayerUltimateSkillCircle.Radius = mUI.Height * 0.11f;

            mPlayerAngleBackground.CenterX = mUI.CenterX - mUI.Width * (1f / 3f);
            mPlayerAngleBackground.CenterY = mUI.CenterY - mUI.Height / 4;
            mPlayerAngleBackground.Height = mUI.Height * 0.2f;
            mPlayerAngleBackground.Width = mPlayerAngleBackground.Height * 2;
            // ChangeHP Bar according to current HP
            int curHealth = mCurrentArcanian.getHealth();
            int maxHealth = mCurrentArcanian.getMaxHealth();
            int shieldHealth = mCurrentArcanian.getShield();

            // The HP track holds health plus up to 40 shield: with max health 100 the total is
            // 140, so full health without shield fills only 100/140 of the track.
            int maxShield = 40;
            // Compose of 3 bars 
            int totalPercentage = maxHealth + maxShield;
            // Each fill bar is left-aligned by setting its center to the left edge plus half its
            // width: with curHealth 70 of total 140 the fill is half the track, centered a quarter
            // track from the left.
            mPlayerCurHPBar.CenterX = mPlayerMaxHPBar.CenterX - mPlayerMaxHPBar.Width / 2 + mPlayerMaxHPBar.Width / 2 * ((float)curHealth / totalPercentage);
            mPlayerCurHPBar.CenterY = mPlayerMaxHPBar.CenterY;
            mPlayerCurHPBar.Height = mPlayerMaxHPBar.Height;
            mPlayerCurHPBar.Width = mPlayerMaxHPBar.Width * ((float)curHealth / totalPercentage);

            // The shield starts at the right end of the health fill: with shield 28 of 140 it is
            // 20% of the track wide, centered 10% past the end of the health fill.
            mPlayerShieldBar.CenterX = mPlayerCurHPBar.CenterX + mPlayerCurHPBar.Width / 2 + mPlayerMaxHPBar.Width / 2 * ((float)shieldHealth / totalPercentage);
            mPlayerShieldBar.CenterY = mPlayerMaxHPBar.CenterY;
            mPlayerShieldBar.Height = mPlayerMaxHPBar.Height;
            mPlayerShieldBar.Width = mPlayerMaxHPBar.Width * ((float)shieldHealth / totalPercentage);

            int curTP = mCurrentArcanian.getTP();
            int maxTP = mCurrentArcanian.getMaxTP();
            
            mPlayerCurTPBar.CenterX = mPlayerMaxTPBar.CenterX - mPlayerMaxTPBar.Width / 2 + mPlayerMaxTPBar.Width / 2 * ((float)curTP / maxTP);
            mPlayerCurTPBar.CenterY = mPlayerMaxTPBar.CenterY;
            mPlayerCurTPBar.Height = mPlayerMaxTPBar.Height;
            mPlayerCurTPBar.Width = mPlayerMaxTPBar.Width * ((float)curTP / maxTP);

            // Each skill marker sits at its cost's fraction along the TP track, so a cost of 30
            // with max TP 100 lands 30% from the left; it turns green once current TP reaches that
            // cost.
            mPlayerSkill1Circle.CenterX = (mPlayerMaxTPBar.CenterX - mPlayerMaxTPBar.Width / 2) + ((float)mSkill1TPReq / maxTP) * mPlayerMaxTPBar.Width;
            mPlayerSkill1Circle.CenterY = mPlayerCurTPBar.CenterY;
            mPlayerSkill1Circle.Radius = mPlayerCurTPBar.Height / 2;
            if (curTP >= mSkill1TPReq)
            {
                mPlayerSkill1Circle.Color = Color.Green;
            }
            else
            {
                mPlayerSkill1Circle.Color = Color.Red;
            }
            mPlayerSkill2Circle.CenterX = (mPlayerMaxTPBar.CenterX - mPlayerMaxTPBar.Width / 2) + ((float)mSkill2TPReq / maxTP) * mPlayerMaxTPBar.Width;
            mPlayerSkill2Circle.CenterY = mPlayerCurTPBar.CenterY;
            mPlayerSkill2Circle.Radius = mPlayerCurTPBar.Height / 2;
            if (curTP >= mSkill2TPReq)
            {
                mPlayerSkill2Circle.Color = Color.Green;
            }
            else
            {
                mPlayerSkill2Circle.Color = Color.Red;
            }


            float curPower = mCurrentArcanian.getPower();
            float maxPower = mCurrentArcanian.getMaxPower();

            // Power is already a float, so the fraction needs no cast, unlike the integer HP and
            // TP ratios.
            mPlayerCurPowerBar.CenterX = mPlayerMaxPowerBar.CenterX - mPlayerMaxPowerBar.Width / 2 + mPlayerMaxPowerBar.Width / 2 * (curPower / maxPower);
            mPlayerCurPowerBar.CenterY = mPlayerMaxPowerBar.CenterY;
            mPlayerCurPowerBar.Height = mPlayerMaxPowerBar.Height;
            mPlayerCurPowerBar.Width = mPlayerMaxPowerBar.Width * (curPower / maxPower);

            // Animation Tick
            if (curPower <= 5 && mPrevPower > 5)
            {
                mPrevPowerPercent = mPrevPower / maxPower;
            }
            else
            {
                mPrevPower = curPower;
            }
            // Unlike the fill bars, the tick is placed at the edge plus the full fraction of
            // width, because it marks a point rather than a segment; it is 1% of the track wide.
            mPlayerPowerBarTick.CenterX = mPlayerMaxPowerBar.CenterX - mPlayerMaxPowerBar.Width / 2 + mPlayerMaxPowerBar.Width * mPrevPowerPercent;
            mPlayerPowerBarTick.CenterY = mPlayerMaxPowerBar.CenterY;
            mPlayerPowerBarTick.Height = mPlayerMaxPowerBar.Height * 1.01f;
            mPlayerPowerBarTick.Width = mPlayerMaxPowerBar.Width / 100;



            int curUltimate = mCurrentArcanian.getUltimateStatus();
            int maxUltimate = mCurrentArcanian.getMaxUltimate();

            mPlayerCurUltimateBar.CenterX = mPlayerMaxUltimateBar.CenterX;
            // Fills upward from the bottom of the vertical strip: at half charge the fill is half
            // the strip tall, centered a quarter of the strip above its bottom.
            mPlayerCurUltimateBar.CenterY = mPlayerMaxUltimateBar.CenterY - mPlayerMaxUltimateBar.Height / 2 + mPlayerMaxUltimateBar.Height / 2 * ((float)curUltimate / maxUltimate);
            mPlayerCurUltimateBar.Height = mPlayerMaxUltimateBar.Height * ((float)curUltimate / maxUltimate);
            mPlayerCurUltimateBar.Width = mPlayerMaxUltimateBar.Width;


            // The Y marker is green only while the charge has reached the maximum.
            if (mCurrentArcanian.getUltimateStatus() >= maxUltimate)
            {
                mPlayerUltimateSkillCircle.Color = Color.Green;
            }
            else
            {
                mPlayerUltimateSkillCircle.Color = Color.Red;
            }

            mPlayerMaxHPBar.Label = curHealth.ToString();
            mPlayerMaxTPBar.Label = curTP.ToString();
            mPlayerIcon.Label = mLife.ToString();
            // Casting to int truncates the angle, so 45.9 shows as 45.
            mPlayerAngleBackground.Label = ((int)mCurrentArcanian.getAngle()).ToString();
        }

        /// <summary>
        /// The spawn arrow is shown only while the character reports a nonzero spawn time, and it
        /// is pinned near the top of the first camera's view above the character.
        /// </summary>
        public void UpdateArrow()
        {
            int spawnTime = mCurrentArcanian.getSpawnTime();
            if (spawnTime == 0)
            {
                if (mPlayerArrow.IsInAutoDrawSet())
                {
                    mPlayerArrow.RemoveFromAutoDrawSet();
                }
            }
            else
            {
                if (!mPlayerArrow.IsInAutoDrawSet())
                {
                    mPlayerArrow.AddToAutoDrawSet();
                }

                // Integer division turns the spawn timer into a count: 400 shows 0, 360 shows 1
                // and 20 shows 9, so the shown number rises as the timer falls.
                int numberToShow = (400 - spawnTime) / 40;

                mPlayerArrow.Label = numberToShow.ToString();

                mPlayerArrow.CenterX = mCurrentArcanian.Center.X;
                mPlayerArrow.CenterY = G.mCameras[0].ViewMax.Y - 10;
                // Scales the arrow by the view-to-world ratio, so it stays the same size on screen
                // as the camera zooms: a view half the world width gives width 5.
                mPlayerArrow.Width = 10 * (G.mCameras[0].ViewMax.X / XNACS1Base.World.WorldMax.X);
                mPlayerArrow.Height = 14 * (G.mCameras[0].ViewMax.Y / XNACS1Base.World.WorldMax.Y);
            }
        }
        /// <summary>
        /// True only on the frame a button goes from up to down, so holding it does not repeat menu
        /// moves or selections.
        /// </summary>
        public bool IsNewButtonPress(Buttons button)
        {
            if (mPlayerIndexNumber != null)
            { 
                return mCurGamePadState.IsButtonDown(button) && mPrevGamePadState.IsButtonUp(button);
            }
            else
            {
                return IsNewButtonPress(button);
            }
        }
        /// <summary>
        /// Reflects the last poll, so it only changes after UpdatePlayer runs.
        /// </summary>
        public bool IsConnected()
        {
            return mCurGamePadState.IsConnected;
        } 
        public bool IsMenuSelect()
        {
           // A or Start selects, and B or Back cancels; Back and Start also count as pause, so one
           // press can answer both menu and pause checks.
           return (IsNewButtonPress(Buttons.A) || IsNewButtonPress(Buttons.Start));
        }
        public bool IsMenuCancel()
        {
           return (IsNewButtonPress(Buttons.B) || IsNewButtonPress(Buttons.Back));
        }
        public bool IsMenuUp()
        {
            // D-pad and left stick directions count alike, and each is edge-triggered on its own.
            return (IsNewButtonPress(Buttons.DPadUp) || IsNewButtonPress(Buttons.LeftThumbstickUp));
        }
        public bool IsMenuDown()
        {
            return (IsNewButtonPress(Buttons.DPadDown) || IsNewButtonPress(Buttons.LeftThumbstickDown));
        }
        public bool IsMenuLeft()
        {
            return (IsNewButtonPress(Buttons.DPadLeft) || IsNewButtonPress(Buttons.LeftThumbstickLeft));
        }
        public bool IsMenuRight()
        {
            return (IsNewButtonPress(Buttons.DPadRight) || IsNewButtonPress(Buttons.LeftThumbstickRight));
        }

        public bool IsPauseGame()
        {
            return IsNewButtonPress(Buttons.Back) || IsNewButtonPress(Buttons.Start);
        }

        public bool IsSelect()
        {
            return IsNewButtonPress(Buttons.A);
        }

        public void ChangeToLoadingState()
        {
            mCurrentPlayerState = PlayerStates.PlayerLoadingState;
        }

        public void ChangeToPlayerOnMenuState()
        {
            mCurrentPlayerState = PlayerStates.PlayerOnMenuState;
        }

        /// <summary>
        /// Hides the old character and its bound first, so only the new one is drawn once the menu
        /// handler adds it back; moving right from the last wraps to the first, and moving left
        /// from the first wraps to the last.
        /// </summary>
        public void ChangeArcanian(bool isRight)
        {
            mCurrentArcanian.RemoveFromAutoDrawSet();
            mCurrentArcanian.RemoveBound();
            if (isRight)
            {
                int i = mArcanianList.IndexOf(mCurrentArcanian) + 1;
                if (i < mArcanianList.Count())
                {
                    mCurrentArcanian = mArcanianList.ElementAt(i);
                }
                else
                {
                    mCurrentArcanian = mArcanianList.ElementAt(0);
                }

            }
            else
            {
                int i = mArcanianList.IndexOf(mCurrentArcanian) - 1;
                if (i >= 0)
                {
                    mCurrentArcanian = mArcanianList.ElementAt(i);
                }
                else
                {
                    mCurrentArcanian = mArcanianList.ElementAt(mArcanianList.Count() - 1);
                }
            }
        }

        public void ChangeTeam()
        {
            mIsInRedTeam = !mIsInRedTeam;

        }

        public bool IsInRedTeam()
        {
            return mIsInRedTeam;
        }

        /// <summary>
        /// Takes effect on the next menu frame, when PlayerOnMenuState copies it onto the
        /// character.
        /// </summary>
        public void SetSelectCenter(Vector2 input)
        {
            mPlayerSelectCenter = input;
        }

        public void AddScore(int input)
        {
            mScore += input;
        }
        // For Menu State
        public void ShowCharacter()
        {
            mCurrentArcanian.ShowArcanianOnly();
            mCurrentArcanian.ShowBound();
        }
        public void HideCharacter()
        {
            mCurrentArcanian.HideArcanian();
            mCurrentArcanian.RemoveBound();
        }
        public void HideBound()
        {
            mCurrentArcanian.RemoveBound();
        }
        public bool IsPlayerIdle()
        {
            return mCurrentPlayerState == PlayerStates.PlayerIdleState;
        }
        public string GetArcanianName()
        {
            return mCurrentArcanian.getName();
        }
        public string GetArcanianSkillName(int slotNumber)
        {
            return mCurrentArcanian.getSkillName(slotNumber);
        }
        /// <summary>
        /// The arrow exists only after PlayerLoadingState has run.
        /// </summary>
        public Vector2 GetArrowCenter()
        {
            return mPlayerArrow.Center;
        }

        /// <summary>
        /// Replaces the score rather than adding to it: 2 lives and 60 health give 2 × 2500 + 60 ×
        /// 5 = 5300, and with no lives left the score keeps its value.
        /// </summary>
        public void CalculateScore()
        {
            if (mLife > 0)
            {
                mScore = (mLife * 2500) + (mCurrentArcanian.getHealth() * 5);
            }
        }

        public int GetScore()
        {
            return mScore;
        }


        /// <summary>
        /// Returns the count as of the last in-game frame, which in team mode is the team pool.
        /// </summary>
        public int GetLive()
        {
            return mLife;
        }

        public Arcanian GetPlayerArcanian()
        {
            return mCurrentArcanian;
        }

        public PlayerIndex GetPlayerIndex()
        {
            return mPlayerIndexNumber;
        }

    }


}
