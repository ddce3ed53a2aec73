/*
 * Pushes skills upward while they overlap this tall field and marks each such skill as having
 * entered it. After a skill leaves, each later update keeps the anti-gravity push and flips its
 * horizontal velocity. This repeats until the skill's bounce count reaches 2.
 */
using MibeVia._Game._GameUtility; //Needed for the Gravity namespace
using MibeVia._Game._Skills; //Needed for the skill namespace

namespace MibeVia._Game._MapObjects._Fields
{
    /// <summary>
    /// A Tornado is a field that acts as gravity.
    /// </summary>
    class Tornado : Field
    {
        public Tornado(Microsoft.Xna.Framework.Vector2 incLocation, float incWidth) : base(incLocation, 0)
        {
            // Height is fixed at 2000; only the width comes from the caller.
            EnableRectangleField(incWidth, 2000);
            CenterX = incLocation.X;
            Color = Microsoft.Xna.Framework.Color.Blue;
            GetSquareField().Color = Microsoft.Xna.Framework.Color.Blue;
            Label = "Tornado";
            GetSquareField().Label = "Tornado";
        }

        public override void UpdateSkillPhysics(Skill incSkill)
        {
            if (incSkill.Collided(this))
            {
                incSkill.enteredTornado = true;
                incSkill.VelocityY = Gravity.CalcVeloSpecState(incSkill.VelocityY, Gravity.GravityState.AntiGravity);
            }
            else if (!incSkill.Collided(this) && incSkill.enteredTornado && incSkill.numBounces < 2 )
            {
                incSkill.VelocityY = Gravity.CalcVeloSpecState(incSkill.VelocityY, Gravity.GravityState.AntiGravity);
                // Starting from numBounces 0, two post-exit updates flip X twice, so the skill
                // ends moving in its original horizontal direction.
                incSkill.VelocityX = -incSkill.VelocityX;
                incSkill.numBounces++;
                if (incSkill.numBounces >= 2)
                {
                    // Clearing the flag stops the post-exit branch until the skill collides again.
                    incSkill.enteredTornado = false;
                }
            }
        }
    }
}
