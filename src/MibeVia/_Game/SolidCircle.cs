using System;
using MibeVia._Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using XNACS1Lib;

namespace MibeVia._Game {
    /// <summary>
    /// Base class for solid circles. Child classes may be projectiles or special blocks.
    /// </summary>
    public abstract class SolidCircle : XNACS1Circle {
        // Error Rate for on ground detection
        protected const float ERROR_RATE = .05f;
        // Default Radius
        private const float defaultRadius = 1f;

        /// <summary>
        /// Base constructor
        /// </summary>
        public SolidCircle() {
        } // SolidCircle

        /// <summary>
        /// Base constructor; sets position and radius to defaultRadius
        /// Parameter posotion: sets a center vector for specified solid.
        /// </summary>
        /// <param name="position"></param>
        public SolidCircle(Vector2 position) {
            Center = position;
            Radius = defaultRadius;
        } // SolidCircle

        /// <summary>
        /// Base constructor; sets position and radius to specified paramaters.
        /// Paramater position is a vector representing the center for specified solid. Paramater radius is a float value representing the radius for specified solid.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="radius"></param>
        public SolidCircle(Vector2 position, float radius) {
            Center = position;
            Radius = radius;
        } // SolidCircle

        /// <summary>
        /// Base implementation on Update from scene. Allows specified classes to overwrite.
        /// </summary>
        public virtual void Update() {
        }

        /// <summary>
        /// Determines if the vertical distance between the solid circle and the incoming solid rectangle means the circle is resting on it.
        /// </summary>
        /// <param name="incRect"></param>
        /// <returns></returns>
        public virtual bool IsOnGround(SolidRectangle incRect) {
            // Only vertical distance is compared; horizontal overlap is not checked.
            float absRect = Math.Abs(CenterY - incRect.CenterY);
            // Resting means the gap between centres equals the radius plus the block's
            // half-height, within ERROR_RATE. For example, radius 1 and block height 4 give a
            // distance of 3, so 2.95 to 3.05 counts as resting.
            if (Radius + (incRect.Height / 2) <= absRect + ERROR_RATE && Radius + (incRect.Height / 2) >= absRect - ERROR_RATE)
                return true;

            return false;
        }
    } // SolidCircle
} // MibeVia._Game
