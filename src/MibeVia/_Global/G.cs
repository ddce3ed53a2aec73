/*
 * Holds the game's shared state in one static class: fixed sizes and rates, the singleton screen
 * objects, each screen's current menu choice as an enum, per-player selection settings, and lists
 * of blocks, Arcanians and skills. Screens read and write these properties directly; for example,
 * CreditScreen resets WorldStartPoint and steps cCreditState. ChangeScreen switches screens in
 * three steps. It unloads the screen that matches the current eWorldState, records the new state,
 * then loads the new screen with the shared player list. MoveGameStateDown instead moves the state
 * in place. AddSkill skips nulls and skills already listed.
 */
using System;
using System.Collections.Generic;
using MibeVia._Screens;
using MibeVia._Game._MapObjects;
using MibeVia._Game._Skills;
using MibeVia._Utility;
using MibeVia._Game._Arcanian;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace MibeVia._Global
{
    /// <summary>
    /// Every member is static, so all of this state lasts for the whole process and is shared by
    /// every screen; nothing in this class resets it between games.
    /// </summary>
    public static class G
    {
        #region Constants

        /// <summary>
        /// Also sizes mCameras, which gets one slot more than this count.
        /// </summary>
        public const int MAX_PLAYERS = 4;               //Max players
        public const int UPDATE_RATE = 40;              //Update 40 updates/second = 25 milliseconds

        /// <summary>
        /// Passed with FULL_SCREEN to SetAppWindowPixelDimension when a screen such as CreditScreen
        /// loads.
        /// </summary>
        public const int WINDOW_W = 1680;               //Default window width
        public const int WINDOW_H = 1050;               //Default window height
        public const int MAX_INPUT = 4;                 //Max input

        //Default values when the game starts
        public const float DefaultWorldSize = 600;

        #endregion Constants

        #region Variables

        /// <summary>
        /// Sixteen pages, Page0 to Page15, starting at Page0.
        /// </summary>
        public enum eTutorialState
        {
            Page0, Page1, Page2, Page3, Page4, Page5, Page6, Page7,
            Page8, Page9, Page10, Page11, Page12, Page13, Page14, Page15
        }
        /// <summary>
        /// Static initializers like this one fetch each screen's singleton when G's static fields
        /// are first used, so each screen object exists before any ChangeScreen call loads it.
        /// </summary>
        private static TutorialScreen mTutorialScreen = TutorialScreen.Instance();
        public static TutorialScreen sTutorialScreen { get { return mTutorialScreen; } }
        /// <summary>
        /// ToggleTutorial reads this flag to choose between Activate and Unactivate.
        /// </summary>
        public static bool InTutorial = false;
        private static eTutorialState mCurrentTutorialState = eTutorialState.Page0;
        public static eTutorialState cTutorialState
        {
            get { return mCurrentTutorialState; }
            set { mCurrentTutorialState = value; }
        }

        /// <summary>
        /// One value per credits entry, five in all. CreditScreen maps them in order to Arrow1 to
        /// Arrow5 and CreditMember1 to CreditMember5, and its wrap-around relies on them being 0 to
        /// 4.
        /// </summary>
        public enum eCreditState
        {
            Jalmetec,Jack,Long,Syvotor,Sysavel
        }
        private static CreditScreen mCreditScreen = CreditScreen.Instance();
        public static CreditScreen sCreditScreen { get { return mCreditScreen; } }
        private static eCreditState mCreditState = eCreditState.Jalmetec;
        public static eCreditState cCreditState
        {
            get { return mCreditState; }
            set { mCreditState = value; }
        }

        public enum ePauseState
        {
            Activate, TransitionOn, TransitionOff, Unactivate
        }
        private static PauseScreen mPauseScreen = PauseScreen.Instance();
        public static PauseScreen sPauseScreen { get { return mPauseScreen; } }
        /// <summary>
        /// The pause state starts at Unactivate.
        /// </summary>
        private static ePauseState mCurrentPauseState = ePauseState.Unactivate;
        public static ePauseState cPauseState
        {
            get { return mCurrentPauseState; }
            set { mCurrentPauseState = value; }
        }
        public enum ePauseSelect
        {
            Resume, BackToMain
        }
        private static ePauseSelect mCurrentPauseSelect = ePauseSelect.Resume;
        public static ePauseSelect cPauseSelect
        {
            get { return mCurrentPauseSelect; }
            set { mCurrentPauseSelect = value; }
        }
        /// <summary>
        /// Read each time CreditScreen loads, where it is passed as the full-screen flag for the
        /// window.
        /// </summary>
        private static bool mFullScreen = true;
        public static bool FULL_SCREEN { get { return mFullScreen; } set { mFullScreen = value; } }

        public static bool PC_DEBUG_MODE = false;
        /// <summary>
        /// Holds MAX_PLAYERS + 1 = 5 camera slots, each null until assigned.
        /// </summary>
        public static XNACS1OrthogonalCamera[] mCameras = new XNACS1OrthogonalCamera[MAX_PLAYERS + 1];

        /// <summary>
        /// Starts at DefaultWorldSize (600). CreditScreen.Load passes it with WorldStartPoint to
        /// SetWorldCoordinate.
        /// </summary>
        private static float mWorldSize = DefaultWorldSize;

        public static readonly Vector2 DefaultWorldStartPoint = new Vector2(0, 0);
        /// <summary>
        /// Vector2 is a struct, so this field holds its own copy and changing it never alters the
        /// readonly default; screens reset it by assigning the default back, as CreditScreen.Load
        /// does.
        /// </summary>
        public static Vector2 WorldStartPoint = DefaultWorldStartPoint;

        //*****Global Variables*****
        private static List<ThePlayer> mThePlayers;
        /// <summary>
        /// These public fields start at false and 0 and are written by callers only.
        /// </summary>
        public static bool FirstTime;
        public static int teamRedLives;
        public static int teamBlueLives;
        /// <summary>
        /// The world starts in MainMenu, so the first ChangeScreen call unloads the main screen
        /// before loading its target.
        /// </summary>
        private static eWorldState mCurrentWorldState = eWorldState.MainMenu;
        /// <summary>
        /// TogglePause reads this flag to choose between the pause screen's Activate and
        /// Unactivate.
        /// </summary>
        private static bool mWorldIsPaused = false;
        /// <summary>
        /// Returns one boxed value per named member, read by reflection. Its callers use only
        /// Length as a member count for wrap-around: 9 for eWorldState and 5 for eCreditState. A
        /// type that is not an enum throws before any reflection runs.
        /// </summary>
        public static System.Enum[] GetEnumValues(System.Type enumType)
        {
            // Can't use generic type constraints on value types,
            // so have to do check like this
            if (enumType.BaseType != typeof(System.Enum))
                throw new System.Exception("Given type is not an Enum type");

            // An enum exposes each named member as a public static field, while its underlying
            // value is an instance field, so this filter yields exactly the members.
            System.Reflection.FieldInfo[] fields = enumType.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

            System.Enum[] result = new System.Enum[fields.Length];

            for (int i = 0; i < result.Length; i++)
                result[i] = (System.Enum)fields[i].GetValue(null);

            return result;
        }

        //Game Over Variables
        private static GameOverScreen mGameOverScreen = GameOverScreen.Instance();
        public static GameOverScreen sGameOverScreen { get { return mGameOverScreen; } }
        /// <summary>
        /// All four scores start at -1 until a caller sets them.
        /// </summary>
        private static int mP1Score = -1, mP2Score = -1, mP3Score = -1, mP4Score = -1;
        public static int P1Score { get { return mP1Score; } set { mP1Score = value; } }
        public static int P2Score { get { return mP2Score; } set { mP2Score = value; } }
        public static int P3Score { get { return mP3Score; } set { mP3Score = value; } }
        public static int P4Score { get { return mP4Score; } set { mP4Score = value; } }

        public enum eGameOverScreenSelect
        {
            PlayAgain, SelectMap, BackToMain
        }
        /// <summary>
        /// The game-over choice starts at PlayAgain.
        /// </summary>
        private static eGameOverScreenSelect mCurrentGameOverScreenSelect = eGameOverScreenSelect.PlayAgain;
        public static eGameOverScreenSelect cGameOverScreenSelect
        {
            get { return mCurrentGameOverScreenSelect; }
            set { mCurrentGameOverScreenSelect = value; }
        }
        private static MapSelectScreen mMapSelectScreen = MapSelectScreen.Instance();
        public static MapSelectScreen sMapSelectScreen { get { return mMapSelectScreen; } }
        public enum eMapSelectState { Fire, Wind, Earth, Water, Volcano }
        /// <summary>
        /// Map selection starts at Fire, the first of five values.
        /// </summary>
        private static eMapSelectState mMapSelectState = eMapSelectState.Fire;
        public static eMapSelectState cMapSelect
        {
            get { return mMapSelectState; }
            set { mMapSelectState = value; }
        }

        /// <summary>
        /// These five flags are readonly and set only here: three are true and two are false.
        /// </summary>
        public readonly static bool FireArea = true;
        public readonly static bool WindArea = true;
        public readonly static bool EarthArea = false;
        public readonly static bool WaterArea = true;
        public readonly static bool VolcanoArea = false;

        private static SplashScreen mSplashScreen = SplashScreen.Instance();
        public static SplashScreen sSplashScreen { get { return mSplashScreen; } }
        public enum eSplashStage
        {
            Stage1, Stage2, Stage3, Stage4, Stage5, Stage6, End, 
        }

        /// <summary>
        /// The splash sequence starts at Stage1. End follows Stage6 as the seventh value.
        /// </summary>
        private static eSplashStage mCurrentSplashState = eSplashStage.Stage1;
        public static eSplashStage cSplashStage
        {
            get { return mCurrentSplashState; }
            set { mCurrentSplashState = value; }
        }

        //*** ARCANIAN *** 
        private static float mArcanianSpeed = 2f;
        /// <summary>
        /// The Arcanian values have getters only, and their fields are never written in this class,
        /// so they stay fixed: speed 2, radius 3, health 500, shield 50, max power 100.
        /// </summary>
        public static float ArcanianSpeed { get { return mArcanianSpeed; } }
        private static float mArcanianRadius = 3;
        public static float ArcanianRadius { get { return mArcanianRadius; } }
        private static int mArcanianHealth = 500;
        public static int ArcanianHealth { get { return mArcanianHealth; } }
        private static int mArcanianShield = 50;
        public static int ArcanianShield { get { return mArcanianShield; } }
        private static int mArcanianMaxPower = 100;
        public static int ArcanianMaxPower { get { return mArcanianMaxPower; } }
        /// <summary>
        /// Points along negative Y with a length of 0.1.
        /// </summary>
        private static Vector2 mArcanianVelocity = new Vector2(0, -0.1f);
        public static Vector2 ArcanianVelocity
        {
            get {return mArcanianVelocity;}
        }
        private static float mArcanianPrevVelocity = 0;
        public static float ArcanianPrevVelocity
        {
            get { return mArcanianPrevVelocity; }
        }
        //*** END ARCANIAN ***
        
        private static MainScreen mMainScreen = MainScreen.Instance();
        public static MainScreen sMainScreen { get { return mMainScreen; } }
        /// <summary>
        /// States of Main Menu
        /// </summary>
        public enum eMenuState { TransitionOn, TransitionOff, ChangeSelect, Finish }
        /// <summary>
        /// Options on Main Menu
        /// </summary>
        public enum eMenuSelection { NewGame, KelvinMode, Options, Credit, Exit }

        //Default Values on Main Screen
        private static eMenuSelection mCurrentSelect = eMenuSelection.NewGame;
        /// <summary>
        /// The main menu starts in TransitionOn with NewGame selected.
        /// </summary>
        private static eMenuState mCurrentMenuState = eMenuState.TransitionOn;

        //* Interface
        public static eMenuSelection cMainMenuSelect
        {
            get { return mCurrentSelect; }
            set { mCurrentSelect = value; }
        }
        public static eMenuState cMainMenuState
        {
            get { return mCurrentMenuState; }
            set { mCurrentMenuState = value; }
        }

        private static SelectScreen mSelectScreen = SelectScreen.Instance();
        public static SelectScreen sSelectScreen { get { return mSelectScreen; } }

        /// <summary>
        /// Every player slot below defaults to Fire.
        /// </summary>
        public enum ePlayerType { Water, Earth, Fire, Wind }
        public enum eSelectScreenState { Type, Finish }

        /// <summary>
        /// Four identical blocks follow, one per player slot. The connection and join flags start
        /// false, and the select state starts at Type.
        /// </summary>
        private static bool mP1Connected, mP1Join;
        private static ePlayerType mP1PlayerType = ePlayerType.Fire;
        private static eSelectScreenState mP1SelectState = eSelectScreenState.Type;

        public static bool P1Connected 
        {
            get { return mP1Connected; }
            set { mP1Connected = value; }
        }
        public static bool P1Join
        {
            get { return mP1Join; }
            set { mP1Join = value; }
        }
        public static ePlayerType P1PlayerType 
        {
            get { return mP1PlayerType; }
            set { mP1PlayerType = value; }
        }
        public static eSelectScreenState P1SelectState
        {
            get { return mP1SelectState; }
            set { mP1SelectState = value; }
        }

        private static bool mP2Connected, mP2Join;
        private static ePlayerType mP2PlayerType = ePlayerType.Fire;
        private static eSelectScreenState mP2SelectState = eSelectScreenState.Type;

        public static bool P2Connected 
        {
            get { return mP2Connected; }
            set { mP2Connected = value; }
        }
        public static bool P2Join
        {
            get { return mP2Join; }
            set { mP2Join = value; }
        }
        public static ePlayerType P2PlayerType
        {
            get { return mP2PlayerType; }
            set { mP2PlayerType = value; }
        }
        public static eSelectScreenState P2SelectState
        {
            get { return mP2SelectState; }
            set { mP2SelectState = value; }
        }

        private static bool mP3Connected, mP3Join;
        private static ePlayerType mP3PlayerType = ePlayerType.Fire;
        private static eSelectScreenState mP3SelectState = eSelectScreenState.Type;

        public static bool P3Connected 
        {
            get { return mP3Connected; }
            set { mP3Connected = value; }
        }
        public static bool P3Join
        {
            get { return mP3Join; }
            set { mP3Join = value; }
        }
        public static ePlayerType P3PlayerType
        {
            get { return mP3PlayerType; }
            set { mP3PlayerType = value; }
        }
        public static eSelectScreenState P3SelectState
        {
            get { return mP3SelectState; }
            set { mP3SelectState = value; }
        }

        private static bool mP4Connected, mP4Join;
        private static ePlayerType mP4PlayerType = ePlayerType.Fire;
        private static eSelectScreenState mP4SelectState = eSelectScreenState.Type;

        public static bool P4Connected
        {
            get { return mP4Connected; }
            set { mP4Connected = value; }
        }
        public static bool P4Join
        {
            get { return mP4Join; }
            set { mP4Join = value; }
        }
        public static ePlayerType P4PlayerType
        {
            get { return mP4PlayerType; }
            set { mP4PlayerType = value; }
        }
        public static eSelectScreenState P4SelectState
        {
            get { return mP4SelectState; }
            set { mP4SelectState = value; }
        }


        //**Game Screen
        /// <summary>
        /// list of blocks to render and update in screen
        /// </summary>
        private static GameScreen mGameScreen = GameScreen.Instance();
        public static GameScreen sGameScreen { get { return mGameScreen; } }
        /// <summary>
        /// Null until set through ListOfBlocks. The same holds for the Arcanian list and
        /// ThePlayers.
        /// </summary>
        private static List<DestructibleBlock> mListOfBlocks;
        public static List<DestructibleBlock> ListOfBlocks
        {
            get { return mListOfBlocks; }
            set { mListOfBlocks = value; }
        }
        private static List<ThePlayer> mListOfPlayers;

        private static List<Arcanian> mListOfActiveArcanians;
        public static List<Arcanian> ListOfArcanians
        {
            get { return mListOfActiveArcanians; }
            set { mListOfActiveArcanians = value; }
        }

        /// <summary>
        /// for hit detection
        /// new skill things every update tick.
        /// </summary>
        private static List<Skill> mListOfSkills = new List<Skill>();
        /// <summary>
        /// Starts as an empty list. The setter can swap it, and AddSkill, RemoveSkill and
        /// GetSkillList then all work on the new list.
        /// </summary>
        public static List<Skill> ListOfSkills
        {
            get { return mListOfSkills; }
            set { mListOfSkills = value; }
        }
        private static List<Skill> mExplodingSkills = new List<Skill>();
        /// <summary>
        /// A separate list that AddSkill and RemoveSkill never touch.
        /// </summary>
        public static List<Skill> ExplodingSkills
        {
            get { return mExplodingSkills; }
            set { mExplodingSkills = value; }
        }

        /// <summary>
        /// Starts at 1 and changes only through the setter.
        /// </summary>
        private static int mNumOfPlayers = 1;

        public static int NumOfPlayers
        {
            get { return mNumOfPlayers; }
            set { mNumOfPlayers = value; }
        }

        #endregion Variables

        #region Object Method
        //*****Global Methods*****
        public static float WorldSize { get { return mWorldSize; } set { mWorldSize = value; } }
        /// <summary>
        /// A plain setter: assigning it directly loads and unloads no screen, unlike ChangeScreen.
        /// </summary>
        public static eWorldState cWorldState { get { return mCurrentWorldState; } set { mCurrentWorldState = value; } }
        public static bool WorldIsPaused { get { return mWorldIsPaused; } set { mWorldIsPaused = value; } }
        /// <summary>
        /// ChangeScreen and MoveGameStateDown pass whatever this holds to each screen's Load, null
        /// included.
        /// </summary>
        public static List<ThePlayer> ThePlayers { get { return mThePlayers; } set { mThePlayers = value; } }

        /// <summary>
        /// Values run from 0 to 8 in this order. MoveGameStateDown's increment and wrap depend on
        /// that order.
        /// </summary>
        public enum eWorldState
        { SplashScreen, MainMenu, CreditScreen, MapSelect, SelectHero, Game, Test, GameOver, Exit };

        /// <summary>
        /// The first switch reads the old state to pick the screen to unload, so cWorldState must
        /// change only between the two switches. Test and Exit have no case in either switch:
        /// leaving them unloads nothing, and entering them loads nothing, so for Exit only the
        /// state changes. Passing the current state unloads and then reloads the same screen.
        /// </summary>
        public static void ChangeScreen(eWorldState toWorldState)
        {
            switch (cWorldState)
            {
                case eWorldState.SplashScreen: sSplashScreen.Unload(); break;
                case eWorldState.MainMenu: sMainScreen.Unload(); break;
                case eWorldState.CreditScreen: sCreditScreen.Unload(); break;
                case eWorldState.MapSelect: sMapSelectScreen.Unload(); break;
                case eWorldState.SelectHero: sSelectScreen.Unload(); break;
                case eWorldState.Game: sGameScreen.Unload(); break;
                case eWorldState.GameOver: sGameOverScreen.Unload(); break;
            }
            cWorldState = toWorldState;
            switch (toWorldState)
            {
                case eWorldState.SplashScreen: sSplashScreen.Load(mThePlayers); break;
                case eWorldState.MainMenu: sMainScreen.Load(mThePlayers); break;
                case eWorldState.CreditScreen: sCreditScreen.Load(mThePlayers); break;
                case eWorldState.MapSelect: sMapSelectScreen.Load(mThePlayers); break;
                case eWorldState.SelectHero: sSelectScreen.Load(mThePlayers); break;
                case eWorldState.Game: sGameScreen.Load(mThePlayers); break;
                case eWorldState.GameOver: sGameOverScreen.Load(mThePlayers); break;
            }
        }

        /// <summary>
        /// Reads WorldIsPaused only to pick the call; this method never changes the flag itself.
        /// </summary>
        public static void TogglePause()
        {
            if (!WorldIsPaused)
            {
                sPauseScreen.Activate();
            }
            else
            {
                sPauseScreen.Unactivate();
            }
        }

        /// <summary>
        /// Reads InTutorial only to pick the call; this method never changes the flag itself.
        /// </summary>
        public static void ToggleTutorial()
        {
            if (!InTutorial)
            {
                sTutorialScreen.Activate();
            }
            else
            {
                sTutorialScreen.Unactivate();
            }
        }

        /// <summary>
        /// MainMenu and SelectHero swap to each other's screen and state. In the other states only
        /// the number changes: it steps to the next one and wraps Exit back to SplashScreen.
        /// </summary>
        public static void MoveGameStateDown()
        {
            // MainMenu and SelectHero return right after swapping screens. Game breaks out of the
            // switch and reaches the plain increment like any other state.
            switch (cWorldState)
            {
                case eWorldState.MainMenu:
                    sMainScreen.Unload();
                    cWorldState = eWorldState.SelectHero;
                    sSelectScreen.Load(mThePlayers);
                    return;
                case eWorldState.SelectHero:
                    sSelectScreen.Unload();
                    cWorldState = eWorldState.MainMenu;
                    sMainScreen.Load(mThePlayers);
                    return;
                case eWorldState.Game:
                    break;
            }
            //increment the cWorldState to move on to other states
            cWorldState++;
            // With 9 members the last index is 8. From Game (5) the value becomes Test (6). From
            // Exit (8) it becomes 9, which fails this bound and wraps to SplashScreen (0). No
            // screen is loaded or unloaded on this path.
            if ((int)cWorldState > GetEnumValues(typeof(eWorldState)).Length - 1)
                cWorldState = eWorldState.SplashScreen;
        }
        /// <summary>
        /// Ignores null, and List.Contains (which compares with Equals) stops a skill already
        /// present from being added twice.
        /// </summary>
        public static void AddSkill(Skill incSkill)
        {
            if (incSkill != null)
            {
                if (!mListOfSkills.Contains(incSkill))
                    mListOfSkills.Add(incSkill);
            }
        }
        /// <summary>
        /// Ignores null. List.Remove takes out only the first match and does nothing when the skill
        /// is absent.
        /// </summary>
        public static void RemoveSkill(Skill incSkill)
        {
            if (incSkill != null)
            {
                mListOfSkills.Remove(incSkill);
            }
        }
        /// <summary>
        /// Returns the live list rather than a copy, so changes made through it show in
        /// ListOfSkills.
        /// </summary>
        public static List<Skill> GetSkillList()
        {
            return mListOfSkills;
        }
        
        #endregion Object Method
    }
}
