using System;
using System.Linq;
using MibeVia._Game._Arcanian;
using MibeVia._Game._MapObjects;
using MibeVia._Game._GameUtility;
using MibeVia._Global;
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace MibeVia._Game._Skills._Earth
{
    /// <summary>
    /// Heavy earth projectile that falls under its own gravity constant rather than the shared
    /// default, and tests hits against creatures and terrain blocks.
    /// </summary>
    class EarthMole:Skill
    {
        /* *************
         * PARAMETERS
         * ************/
        // define our own gravity
        private const float EM_GRAVITY = 0.196f; // default 
        // shape of the skill
        private const float EM_RADIUS = 5;
        // Damage 
        private const float EM_DAMAGE = 15;
        // Explosion damage properties
        private const float EM_EXPLOSION = 20;
        // declare your own texture
        private const string EM_TEXTURE = "";
        // declare name
        private const string EM_NAME = "Earth Mole";

        // constructor 
        public EarthMole()
        {
            // define its radius and color
            GetSkillImage().Color = Color.Brown;
            // The skill image radius is copied into the probe used by Collided, so it sets the hit
            // size.
            GetSkillImage().Radius = EM_RADIUS;
            SetSkillImageTexture(EM_TEXTURE);

            // apply the damage!
            SetBaseDamage(EM_DAMAGE);

            // explosion radius
            GetExplosionRadius().Radius = EM_EXPLOSION;

            // name
            SetName(EM_NAME);
        }

        // Here you can change what happens after the skill is fired
        public override void UpdateSkill() 
        {
            // prevent the skill from exiting the game bounds
            CheckShotBounds();

            // move center of graphic to the center of skill
            GetSkillImage().Center = Center;
            // align the skill image to follow the way the body is facing
            GetSkillImage().FrontDirection = VelocityDirection;

            // move center of explosion to center
            GetExplosionRadius().Center = Center;

            // update emitter effects
            UpdateEmitter();

            // apply gravity on the skill
            VelocityY = Gravity.CalcVeloCustom(VelocityY, EM_GRAVITY);
        }

        // this function is used to determine the skill destination
        public override bool Collided(XNACS1Primitive otherPrimitive)
        {
            // create a copy of the skill because we will be altering its
            // dimensions
            Skill test = new Skill();
            // A separate probe Skill carries the radius and position, so the live projectile's
            // image is not altered during the test.
            test.GetSkillImage().Radius = GetSkillImage().Radius; // set radius 
            // The probe is only for hit tests and must not be drawn.
            test.GetSkillImage().RemoveFromAutoDrawSet(); // prevent from drawing
            test.GetSkillImage().Center = Center; // set x and y position

            // loop through each monster
            if (G.ListOfArcanians != null)
            {
                // Creatures are checked before blocks, so touching any creature returns true even
                // when a block overlaps too.
                for (int i = 0; i < G.ListOfArcanians.Count(); i++)
                {
                    if (test.Collided(G.ListOfArcanians.ElementAt(i)))
                    {
                        return true; // allow an explosion
                    }
                }
            }

            // check collisions with blocks 
            if (G.ListOfBlocks != null)
            {
                for (int i = 0; i < G.ListOfBlocks.Count(); i++)
                {
                    // if collided with pieces, just return false
                    if (G.ListOfBlocks.ElementAt(i).CollideWithPieces(test))
                    {
                        // Touching a block piece returns false at once, and no later block is
                        // checked.
                        return false;
                    }
                } 
            }

            // Reached when nothing was touched, or when both lists are null.
            return true;
        }
    }
}
