using System;
using System.Linq;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using MibeVia._Global;
using MibeVia._Game._GameUtility;

namespace MibeVia._Game._Skills
{
    /// <summary>
    /// A transparent physics ball that carries a separately drawn image circle and an explosion
    /// circle. Both are kept centred on the ball in UpdateSkill.
    /// </summary>
    public class Skill : Ball
    {
        #region constants
        const float INIT_RADIUS = 1.0f;
        /// <summary>
        /// A skill may go up to 25 units past the left, right or bottom world edge before it
        /// disappears. There is no top limit, so high arcs can come back down.
        /// </summary>
        const float BOUND_LIMIT = 25;
        const float SKILL_IMAGE_RADIUS = 10;
        const float EXPLOSION_RADIUS = 20;
        const float BASE_DAMAGE = 10;
        const int BASE_REQUIREDTP = 30;
        const string SKILL_NAME = "Skill";
        private const bool DELAY = false;
        
        /// <summary>
        /// This value is static, so SetBaseVelocity changes the launch scale for every skill
        /// instance and every subclass.
        /// </summary>
        private static Vector2  baseVelocity = new Vector2(0.1f, 0.1f);
        private static Vector2  startingPos = new Vector2(0,0);
        #endregion
        
        #region attributes
        private string              skillName;
        protected int               requiredTP;
        private XNACS1Circle        skillImage;
        private XNACS1Circle        explosionRadius;
        private float               baseDamage;
        private bool                emitTail;

        public Color                explodeColor;
        private Color               EXPLODE_COLOR = Color.Gray;
        public int                  numBounces = 0;
        public bool                 enteredTornado = false;
        
        #endregion

        #region constructors
        public Skill() : base(startingPos, INIT_RADIUS)
        {
            // hide the actual skill ball and make skill image its default attributes

            Color = Color.Transparent;
            SetName(SKILL_NAME);
            
            
            // setup the skill image
            skillImage = new XNACS1Circle(Center, SKILL_IMAGE_RADIUS);
            // Hidden until fired. IsTravelling uses membership in the draw set as its flag.
            skillImage.RemoveFromAutoDrawSet();
            // setup the explosion radius
            explosionRadius = new XNACS1Circle(Center, EXPLOSION_RADIUS);
            // The explosion circle is never drawn. It is used only as a hit area.
            explosionRadius.RemoveFromAutoDrawSet();
            // setup the base damage to 10
            baseDamage = BASE_DAMAGE;
            // setup the default required TP for this skill to 30
            requiredTP = BASE_REQUIREDTP;
            emitTail = true;            
        }
        #endregion
        #region public functions
        /// <summary>
        /// update the skill.
        /// </summary>
        public virtual void UpdateSkill()
        {
            // force_free_move:
            CheckShotBounds();
            // skill image aesthetics:
            skillImage.Center = Center;
            // Gravity and wind are applied after the image is synced, so the image trails the
            // physics by one frame.
            skillImage.FrontDirection = VelocityDirection;
            // explosionRadius staying by the flagellum at the skill ball position
            explosionRadius.Center = Center;
            UpdateEmitter();

            VelocityY = MibeVia._Game._GameUtility.Gravity.CalcVeloCurrentState(VelocityY);
            VelocityX = MibeVia._Game._GameUtility.Wind.CalcVelo(VelocityX);         
        }

        /// <summary>
        /// fire the given skill
        /// </summary>
        public virtual void FireSkill(float initPower, float initAngle, Vector2 initLocation)
        {
            skillImage.AddToAutoDrawSet();
            ShouldTravel = true;
            Center = initLocation;
            // The multiplication is component-wise. With power 50 at 0 degrees: (0.1, 0.1) times
            // (1, 0) times 50 gives (5, 0).
            Velocity = baseVelocity * DegreeToVector(initAngle) * initPower;
            AddToSkillList();
        }

        public virtual void FireSkill(float initPower, float initAngle, 
            Vector2 initLocation, Skill incSkill)
        {
            // This overload launches incSkill, not this instance, and uses the same static
            // baseVelocity.
            incSkill.GetSkillImage().AddToAutoDrawSet();
            incSkill.ShouldTravel = true;
            incSkill.Center = initLocation;
            incSkill.Velocity = baseVelocity * DegreeToVector(initAngle) * initPower;
            incSkill.AddToSkillList();
        }

        /// <summary>
        /// explode the given skill
        /// </summary>
        public virtual void Explode()
        {
            // Explode and Disappear do the same thing here. Subclasses override them to tell the
            // two apart.
            skillImage.RemoveFromAutoDrawSet();
            RemoveFromSkillList();
        }
        
        /// <summary>
        /// remove the skill
        /// </summary>
        public virtual void Disappear()
        {
            skillImage.RemoveFromAutoDrawSet();
            RemoveFromSkillList();
        }

        /// <summary>
        /// check if skill is travelling
        /// </summary>
        /// <returns></returns>
        public virtual bool IsTravelling()
        {
            // A skill counts as travelling exactly while its image is in the auto-draw set, which
            // FireSkill adds and Explode or Disappear removes.
            return GetSkillImage().IsInAutoDrawSet();
        }

        /// <summary>
        /// converts an angle in degrees into a unit direction vector
        /// </summary>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public Vector2 DegreeToVector(float degrees)
        {
            double radians = degrees * Math.PI / 180;
            return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));            
        }
        #region getter + setter
        /// <summary>
        /// Set the base value of the velocity used in calculation
        /// </summary>
        /// <param name="incVelocity"></param>
        public void SetBaseVelocity(Vector2 incVelocity)
        {
            baseVelocity = incVelocity;
        }
        #endregion
        /// <summary>
        /// force free movement for the skill
        /// </summary>
        public void CheckShotBounds()
        {
            if (CenterY < XNACS1Base.World.WorldMin.Y - BOUND_LIMIT ||
                CenterX < XNACS1Base.World.WorldMin.X - BOUND_LIMIT ||
                CenterX > XNACS1Base.World.WorldMax.X + BOUND_LIMIT)
            {
                // Disappear can run inside UpdateSkill, so the rest of the update still runs on a
                // skill that has already been removed from the list.
                Disappear();
            }
        }
        /// <summary>
        /// add this skill to G's cache for later update and draw calls.
        /// </summary>
        public virtual void AddToSkillList()
        {
            G.AddSkill(this);
        }

        /// <summary>
        /// remove this skill from the list
        /// </summary>
        public virtual void RemoveFromSkillList()
        {
            G.RemoveSkill(this);
        }

        /// <summary>
        /// overwrite this skill with collision check
        /// </summary>
        /// <param name="otherPrimitive"></param>
        /// <returns></returns>
        public override bool Collided(XNACS1Primitive otherPrimitive)
        {
            // Hits are tested with the larger image circle, not the radius-1 physics ball.
            return skillImage.Collided(otherPrimitive);
        }
        #region getter + setter
        public XNACS1Circle GetSkillImage()
        {
            return skillImage;
        }
        public XNACS1Circle GetExplosionRadius()
        {
            return explosionRadius;
        }
        public virtual int GetTechnicalPointsRequired()
        {
            return requiredTP;
        }

        /// <summary>
        /// Set the damage for this skill
        /// </summary>
        /// <param name="incDamage">The damage to set</param>
        public void SetBaseDamage(float incDamage)
        {
            baseDamage = incDamage;
        }

        /// <summary>
        /// set texture for this skill
        /// </summary>
        /// <param name="incTexture">The string dir for the texture</param>
        public void SetSkillImageTexture(string incTexture)
        {
            skillImage.Texture = incTexture;
        }

        /// <summary>
        /// Apply damage of this skill
        /// </summary>
        /// <returns>The damage to return</returns>
        public float ApplyDamage()
        {
            return baseDamage;
        }

        /// <summary>
        /// sets a skills name
        /// </summary>
        /// <param name="incName">The string name</param>
        public void SetName(string incName)
        {
            skillName = incName;
        }

        /// <summary>
        /// getter for the name of this skill
        /// </summary>
        /// <returns></returns>
        public string getName()
        {
            return skillName;
        }

        /// <summary>
        /// updates the emitter
        /// </summary>
        public void UpdateEmitter()
        {
            if (emitTail)
            {
            }
        }

        /// <summary>
        /// This only flips the flag. UpdateEmitter currently does nothing either way.
        /// </summary>
        public void ToggleEmitter()
        {
            if (emitTail)
            {
                emitTail = false;
            }
            else
            {
                emitTail = true;
            }
        }

        public virtual bool GetDelay()
        {
            return DELAY;
        }

        /// <summary>
        /// Each subclass returns a fresh instance of its own type, which lets a skill serve as a
        /// template for new shots.
        /// </summary>
        public virtual Skill CopySkill()
        {
            return new Skill();
        }
        #endregion        
    }
    #endregion
}
