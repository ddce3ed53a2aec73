/*
 * A block that loses health when hit and explodes once its health drops to zero or below, with a
 * crack overlay that shows how much health is left. Only the constructor taking a texture and an
 * int health sets up the crack sprite sheet and the explosion emitter and sets the health values.
 * CollideBlockPiece and TakeDamage both subtract damage, redraw the cracks through HandleCracks
 * and return true once the block is destroyed. Disappear removes everything from drawing, while
 * Invisible only hides it.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace MibeVia._Game._MapObjects
{
   public class DestructibleBlockPiece : Block
    {
       const float DIRT_HEALTH = 40f;
       const float SAND_HEALTH = 40f;
       const float STONE_HEALTH = 40f;

       /// <summary>
       /// mTotalHealth stays fixed as the reference for the crack thresholds, and mCurrentHealth
       /// counts down from it; the constructors that take no health leave both at zero.
       /// </summary>
       private float mTotalHealth;
       private float mCurrentHealth;
       private XNACS1Rectangle damageSkin;
       private XNACS1ParticleEmitter.ExplodeEmitter blockExplode;
       public int mDyingCount = 0;


        public DestructibleBlockPiece(Vector2 location, float incWidth, float incHeight, double degrees) : base(location, incWidth, incHeight, degrees)
        {
            elasticity = 0f;
            friction = 0f;

            damageSkin = new XNACS1Rectangle(location, incWidth, incHeight);
        }

        public DestructibleBlockPiece(Vector2 location, float incWidth, float incHeight, double degrees,
            string incTexture,int health)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = 0f;
            friction = 0f;

            // The overlay is 0.2 smaller in each dimension so the cracks sit just inside the
            // block's edges.
            damageSkin = new XNACS1Rectangle(location, incWidth - 0.2f, incHeight - 0.2f);
            damageSkin.SetTextureSpriteSheet("cracksSprite", 4, 1, 0);
            damageSkin.UseSpriteSheet = true;
            damageSkin.SetTextureSpriteAnimationFrames(0, 0, 0, 0, 1);
            damageSkin.UseSpriteSheetAnimation = true;

           
            blockExplode = new XNACS1ParticleEmitter.ExplodeEmitter
                    (new Vector2(CenterX,CenterY),
                    35, // how many particles per each update
                    5f, // randomness of the velocity
                    "blockChunk",   // particle image
                    Color.RosyBrown,   // color tint
                    12f,
                    false);

            mTotalHealth = health;
            mCurrentHealth = health;
        }

        public DestructibleBlockPiece(Vector2 location, float incWidth, float incHeight, double degrees,
            string incTexture, float incElasticity, float incFriction)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = incElasticity;
            friction = incFriction;

            damageSkin = new XNACS1Rectangle(location,incWidth,incHeight);
        }

       public bool CollideBlockPiece(_Skills.Skill bullet)
        {
            if (Collided(bullet)) 
            { 
                XNACS1Base.PlayACue("glassbreak");
                // Damage counts only when the bullet overlaps the block, and Disappear is called
                // on the bullet right away, so one bullet is applied at most once here.
                mCurrentHealth-=bullet.ApplyDamage(); 
                bullet.Disappear();
                HandleCracks();
                
                if (mCurrentHealth <= 0) 
                    {
                        // The check is <= 0, so damage that goes past zero still destroys the
                        // block.
                        blockExplode.Explode(5); 
                        return true;
                    }
                return false;
            }
            return false;
        }

       public bool TakeDamage(float incDamage)
       {
           XNACS1Base.PlayACue("glassbreak");
           mCurrentHealth -= incDamage;
           HandleCracks();

           if (mCurrentHealth <= 0)
           {
               blockExplode.Explode(5);
               return true;
           }
           else
           {
               return false;
           }
       }

       public void HandleCracks()
       {
          // A random multiple of 90 degrees is used so repeated hits change how the cracks look,
          // and the overlay is re-centred because the block may have moved.
          damageSkin.RotateAngle = 90*XNACS1Base.RandomInt(0,3);
          damageSkin.Center = Center;

          // With a total of 40, health from 31 up uses frame 0, 30 to 21 uses frame 1, 20 to 11
          // uses frame 2, and 10 or less uses frame 3; a non-integer value inside a one-point gap,
          // such as 30.5, matches no branch and keeps the current frame.
          if (mCurrentHealth >= mTotalHealth*.75f + 1) damageSkin.SetTextureSpriteAnimationFrames(0, 0, 1, 0, 0);
          else if (mCurrentHealth <= mTotalHealth*.75f && mCurrentHealth >= mTotalHealth*.5f+1)
              damageSkin.SetTextureSpriteAnimationFrames(1, 0, 1, 0, 0);
          else if (mCurrentHealth <= mTotalHealth * .5f && mCurrentHealth >= mTotalHealth *.25f+1)
              damageSkin.SetTextureSpriteAnimationFrames(2, 0, 2, 0, 0);
          else if (mCurrentHealth <= mTotalHealth * .25f)
              damageSkin.SetTextureSpriteAnimationFrames(3, 0, 3, 0, 0);

            damageSkin.UseSpriteSheetAnimation = true;
            // The emitter is moved to the top of the draw set so its particles draw over the
            // block.
            blockExplode.TopOfAutoDrawSet();
       }

       public void Disappear()
       {  
            blockExplode.RemoveFromAutoDrawSet();
            // Both fields are nulled here, so HandleCracks, Invisible and the damage methods must
            // not be called after Disappear.
            blockExplode = null;

            damageSkin.RemoveFromAutoDrawSet();
            damageSkin = null;

            RemoveFromAutoDrawSet();
            
        }

       public void Invisible()
       {
           // Unlike Disappear, this only hides the block and its overlay and keeps them in the
           // draw set.
           damageSkin.Visible = false;
           Visible = false;
       }

    }
}
