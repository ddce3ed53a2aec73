using System;
using MibeVia._Game._GameUtility;
using MibeVia._Game._Skills;
using MibeVia._Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XNACS1Lib;

namespace MibeVia._Game._Arcanian
{
    /// <summary>
    /// A player's hero. In a match it spawns above the world, drops, walks with the left stick,
    /// aims with the left stick's up and down, and fires its skills: holding A, B or Y charges
    /// the power and letting go fires skill 1, skill 2 or the ultimate at that power and angle.
    /// </summary>
    public abstract class Arcanian : SolidCircle
    {
        #region constants
        /// <summary>Ticks a spawn lasts; ThePlayer's countdown counts the same 400.</summary>
        private const int SPAWN_TICKS = 400;
        /// <summary>How far above the world a spawning hero waits, as ThePlayer places it.</summary>
        private const float SPAWN_HEIGHT = 30;
        private const int MAX_TP = 100;
        private const float TP_PER_TICK = 0.5f;
        /// <summary>The ultimate is ready after 30 seconds.</summary>
        private const int MAX_ULTIMATE = 1200;
        private const float POWER_PER_TICK = 1;
        private const float ANGLE_PER_TICK = 1;
        private const float STICK_THRESHOLD = 0.5f;
        /// <summary>Shots start this many hero radii from the centre, so they miss the shooter.</summary>
        private const float LAUNCH_DISTANCE = 3;
        #endregion

        private enum ArcanianState { Spawning, Falling, Standing, Dead }

        private string mName;
        private SkillSet mSkills;
        private XNACS1Circle mBound;
        private ArcanianState mState = ArcanianState.Dead;
        private GamePadState mPrevPad;

        private float mHealth, mShield, mTP, mPower, mAngle;
        private int mUltimate, mSpawnTime;
        /// <summary>The button being held to charge a shot, or null.</summary>
        private Buttons? mCharging;

        protected Arcanian(Vector2 position, PlayerIndex playerIndex, string name, Color color, SkillSet skills)
            : base(position, G.ArcanianRadius)
        {
            mName = name;
            mSkills = skills;
            Color = color;
            mBound = new XNACS1Circle(position, G.ArcanianRadius * 1.5f);
            mBound.Color = PlayerColor(playerIndex) * 0.4f;
            mBound.RemoveFromAutoDrawSet();
            ResetStatus();
        }

        private static Color PlayerColor(PlayerIndex index)
        {
            switch (index)
            {
                case PlayerIndex.One: return Color.Red;
                case PlayerIndex.Two: return Color.Blue;
                case PlayerIndex.Three: return Color.Green;
                default: return Color.Orange;
            }
        }

        private void ResetStatus()
        {
            mHealth = G.ArcanianHealth;
            mShield = G.ArcanianShield;
            mTP = 0;
            mPower = 0;
            mUltimate = 0;
            mCharging = null;
        }

        #region match
        public void Update(GamePadState pad, ref int lives)
        {
            switch (mState)
            {
                case ArcanianState.Spawning:
                    // Held above the world; it may move along X to choose where it drops.
                    VelocityX = pad.ThumbSticks.Left.X * G.ArcanianSpeed;
                    VelocityY = 0;
                    if (++mSpawnTime >= SPAWN_TICKS)
                    {
                        mSpawnTime = 0;
                        mAngle = (CenterX < 0) ? 45 : 135;
                        VelocityX = 0;
                        Velocity = G.ArcanianVelocity;
                        mState = ArcanianState.Falling;
                    }
                    break;
                case ArcanianState.Falling:
                case ArcanianState.Standing:
                    // A block that catches the hero sets its vertical speed to 0, which ends a fall.
                    if (mState == ArcanianState.Falling && VelocityY == 0)
                        mState = ArcanianState.Standing;
                    VelocityX = (mState == ArcanianState.Standing) ? pad.ThumbSticks.Left.X * G.ArcanianSpeed : 0;
                    VelocityY = Gravity.CalcVeloCurrentState(VelocityY);
                    Aim(pad);
                    Charge(pad);
                    mTP = Math.Min(MAX_TP, mTP + TP_PER_TICK);
                    mUltimate = Math.Min(MAX_ULTIMATE, mUltimate + 1);
                    if (mHealth <= 0 || CenterY + Radius < XNACS1Base.World.WorldMin.Y)
                        Die(ref lives);
                    break;
            }
            mPrevPad = pad;
        }

        private void Aim(GamePadState pad)
        {
            if (pad.ThumbSticks.Left.Y > STICK_THRESHOLD)
                mAngle = Math.Min(180, mAngle + ANGLE_PER_TICK);
            else if (pad.ThumbSticks.Left.Y < -STICK_THRESHOLD)
                mAngle = Math.Max(0, mAngle - ANGLE_PER_TICK);
        }

        /// <summary>
        /// A new press of a skill's button starts charging when the skill can be used; letting it
        /// go fires the skill, and the power drops back to 0.
        /// </summary>
        private void Charge(GamePadState pad)
        {
            if (mCharging == null)
            {
                foreach (Buttons b in new[] { Buttons.A, Buttons.B, Buttons.Y })
                    if (pad.IsButtonDown(b) && mPrevPad.IsButtonUp(b) && CanUse(b))
                    {
                        mCharging = b;
                        break;
                    }
            }
            else if (pad.IsButtonDown(mCharging.Value))
            {
                mPower = Math.Min(getMaxPower(), mPower + POWER_PER_TICK);
            }
            else
            {
                Fire(mCharging.Value);
                mCharging = null;
                mPower = 0;
            }
        }

        private Skill SkillOf(Buttons button)
        {
            switch (button)
            {
                case Buttons.A: return mSkills.GetSkill1();
                case Buttons.B: return mSkills.GetSkill2();
                default: return mSkills.GetUltimateSkill();
            }
        }

        private bool CanUse(Buttons button)
        {
            if (button == Buttons.Y)
                return mUltimate >= MAX_ULTIMATE;
            return mTP >= SkillOf(button).GetTechnicalPointsRequired();
        }

        private void Fire(Buttons button)
        {
            Skill skill = SkillOf(button);
            if (button == Buttons.Y)
                mUltimate = 0;
            else
                mTP -= skill.GetTechnicalPointsRequired();
            double radians = MathHelper.ToRadians(mAngle);
            Vector2 direction = new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
            mSkills.useSkill(skill, mPower, mAngle, Center + direction * Radius * LAUNCH_DISTANCE);
        }

        /// <summary>
        /// A life is lost; while lives remain the hero spawns again above where it was, otherwise
        /// it leaves the match, out of sight below the world.
        /// </summary>
        private void Die(ref int lives)
        {
            lives--;
            if (lives > 0)
            {
                TransitToSpawningState();
                CenterY = XNACS1Base.World.WorldMax.Y + SPAWN_HEIGHT;
            }
            else
            {
                mState = ArcanianState.Dead;
                Velocity = Vector2.Zero;
                ShouldTravel = false;
                CenterY = XNACS1Base.World.WorldMin.Y - SPAWN_HEIGHT;
                RemoveFromAutoDrawSet();
            }
        }

        /// <summary>Starts a spawn with full health and shield and nothing charged.</summary>
        public void TransitToSpawningState()
        {
            ResetStatus();
            mState = ArcanianState.Spawning;
            mSpawnTime = 1;
            Velocity = Vector2.Zero;
            ShouldTravel = true;
            AddToAutoDrawSet();
        }

        /// <summary>The block under the hero is gone: it falls, and cannot walk until it lands.</summary>
        public void EnterFallingState()
        {
            if (mState == ArcanianState.Standing)
                mState = ArcanianState.Falling;
        }

        public bool IsDyingOrSpawning()
        {
            return mState == ArcanianState.Spawning || mState == ArcanianState.Dead;
        }

        /// <summary>Damage takes the shield first and then health, down to 0.</summary>
        public void TakeDamage(float damage)
        {
            float toShield = Math.Min(mShield, damage);
            mShield -= toShield;
            mHealth = Math.Max(0, mHealth - (damage - toShield));
        }
        #endregion

        #region menus
        public void HideArcanian()
        {
            RemoveFromAutoDrawSet();
        }

        public void ShowArcanianOnly()
        {
            AddToAutoDrawSet();
        }

        /// <summary>Draws the bound around the hero, which stands still while shown on a menu.</summary>
        public void ShowBound()
        {
            Velocity = Vector2.Zero;
            mBound.Center = Center;
            mBound.AddToAutoDrawSet();
            mBound.TopOfAutoDrawSet();
        }

        public void RemoveBound()
        {
            mBound.RemoveFromAutoDrawSet();
        }
        #endregion

        #region status
        public int getHealth() { return (int)mHealth; }
        public int getMaxHealth() { return G.ArcanianHealth; }
        public int getShield() { return (int)mShield; }
        public int getTP() { return (int)mTP; }
        public int getMaxTP() { return MAX_TP; }
        public float getPower() { return mPower; }
        public float getMaxPower() { return G.ArcanianMaxPower; }
        public int getUltimateStatus() { return mUltimate; }
        public int getMaxUltimate() { return MAX_ULTIMATE; }
        public float getAngle() { return mAngle; }
        /// <summary>Ticks into the current spawn, or 0 when not spawning.</summary>
        public int getSpawnTime() { return mSpawnTime; }
        public int getSkill1Status() { return mSkills.GetSkill1().GetTechnicalPointsRequired(); }
        public int getSkill2Status() { return mSkills.GetSkill2().GetTechnicalPointsRequired(); }
        public string getName() { return mName; }
        public string getSkillName(int slotNumber) { return mSkills.GetSkillName(slotNumber); }
        #endregion
    }
}
