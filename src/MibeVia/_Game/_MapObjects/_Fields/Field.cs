/*
 * Models an area of effect drawn either as its own circle or as a companion rectangle, which stays
 * out of automatic drawing until a square or rectangle shape is chosen. Switching shape swaps
 * which of the two primitives is in the auto-draw set. Subclasses react to skills through
 * UpdateSkillPhysics, and the anti-gravity field rewrites the vertical velocity of a colliding
 * skill.
 */
using XNACS1Lib;
using Microsoft.Xna.Framework;

namespace MibeVia._Game._MapObjects._Fields
{
    public class Field : XNACS1Circle
    {
        public enum FieldShape
        {
            Square,
            Circle,
            Rectangle,
        };

        private FieldShape currentShape;
        private XNACS1Rectangle squareField;

        public Field(Vector2 incLocation, float incRadius)
            : base(incLocation, incRadius)
        {
            currentShape = FieldShape.Circle;
            squareField = new XNACS1Rectangle();
            squareField.RemoveFromAutoDrawSet();
            EqualizeSquare();
        }

        public Field(Vector2 incLocation, float incRadius, string incTexture)
            : base(incLocation, incRadius, incTexture)
        {
            currentShape = FieldShape.Circle;
            squareField = new XNACS1Rectangle();
            squareField.RemoveFromAutoDrawSet();
            EqualizeSquare();
        }

        /// <summary>
        /// Makes the rectangle the circle's bounding square, so radius 3 gives a 6 by 6 square. The
        /// center is assigned last, which overwrites any center shift made by the Width and Height
        /// setters.
        /// </summary>
        private void EqualizeSquare()
        {
            squareField.Width = this.Radius * 2;
            squareField.Height = this.Radius * 2;
            squareField.Center = this.Center;
        }

        #region Accessors and Mutators
        public FieldShape GetCurrentShape() { return currentShape; }

        public XNACS1Rectangle GetSquareField() { return squareField; }
        #endregion

        #region Methods
        public void EnableCircleField()
        {
            AddToAutoDrawSet();
            squareField.RemoveFromAutoDrawSet();
            currentShape = FieldShape.Circle;
        }

        public void EnableSquareField()
        {
            RemoveFromAutoDrawSet();
            squareField.AddToAutoDrawSet();
            // Re-syncs the square because it does not follow the circle on its own. It is
            // refreshed only here, in EnableRectangleField and in the constructors.
            EqualizeSquare();
            currentShape = FieldShape.Square;
        }

        public void EnableRectangleField(float incWidth, float incHeight)
        {
            currentShape = FieldShape.Rectangle;
            RemoveFromAutoDrawSet();
            squareField.AddToAutoDrawSet();
            // Centers the rectangle on the circle before resizing it. Width and Height are set
            // after the center, so the XNACS1Rectangle setters decide whether the center or the
            // lower-left corner stays fixed.
            EqualizeSquare();
            squareField.Width = incWidth;
            squareField.Height = incHeight;
        }

        public virtual void UpdateSkillPhysics(MibeVia._Game._Skills.Skill incSkill)
        {

        }
        #endregion
    }

    class AntiGravityField : Field
    {
        public AntiGravityField(Vector2 incLocation, float incRadius)
            : base(incLocation, incRadius)
        {
            this.Color = Color.LightBlue;
            GetSquareField().Color = Color.LightBlue;
            this.Label = "AntiGravity Field";
            GetSquareField().Label = "AntiGravityField";
        }

        public override void UpdateSkillPhysics(MibeVia._Game._Skills.Skill incSkill)
        {
            // The collision test uses the circle itself, whichever shape is currently drawn.
            if (incSkill.Collided(this))
            {
                incSkill.VelocityY = _GameUtility.Gravity.CalcVeloSpecState(incSkill.VelocityY, _GameUtility.Gravity.GravityState.AntiGravity);
            }
        }
    }
}
