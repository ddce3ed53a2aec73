/*
 * Builds a one-view test scene with a red ground block, a pink EarthMoleLauncher skill and
 * on-screen labels, then runs one frame of input and simulation per UpdateWorld call.
 * InitializeWorld must run first, because it creates the skill, the block list, the labels and the
 * field list that UpdateWorld reads. Each frame handles gamepad input in a fixed order: exit,
 * fire, angle, power, wind. It then pushes the wind value to Wind and refreshes the labels. Next
 * it updates every skill, applies every field to every skill, and finally checks the test skill
 * against the first block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;
using MibeVia._Game;
using MibeVia._Game._Skills;
using MibeVia._Game._Skills._Earth;
using MibeVia._Game._MapObjects;
using MibeVia._Game._MapObjects._Fields;
using MibeVia._Game._GameUtility;
using MibeVia._Global;

namespace MibeVia._Core
{
    public class VincesTestWorld : XNACS1Base
    {
        private const float kWorldSize = 500f;
        private Vector2 center = Vector2.Zero;

        private int angle      = 0,
                    power      = 0,
                    wind       = 0;

        private Skill testSkill;

        private List<XNACS1Circle> targets;

        private XNACS1Rectangle windDisplay;
        private XNACS1Rectangle angleDisplay;
        private XNACS1Rectangle launchBox;
        private XNACS1Rectangle titleBox;

        private List<Field> worldFields;

        protected override void InitializeWorld()
        {
            #region SetWindowSize
            SetAppWindowPixelDimension(false, 1000, 700, 5);
            #endregion
            #region InitWorldDimensions
            World.SetWorldCoordinate(Vector2.Zero, kWorldSize);
            // WorldMin was set to zero on the line above, so half the span between max and min is
            // also the midpoint.
            center = (World.WorldMax - World.WorldMin) / 2;
            SetNumCameraViews(1);
            #endregion
            #region InitSkill

            Gravity.RunDefaultGravity();

            testSkill = new EarthMoleLauncher();
            testSkill.Color = Color.LightPink;
            // The starting angle 45 and power 50 sit inside the ranges that UpdateWorld enforces
            // below.
            angle = 45;
            power = 50;
            #endregion
            #region CreateGroundBlock
            G.ListOfBlocks = new List<DestructibleBlock>();

            G.ListOfBlocks.Add(new DestructibleBlock(new Vector2(0, 50), 250, 30, 0, 0));
            // The list was created empty just above, so index 0 is the block added on the previous
            // line, and the collision check in UpdateWorld relies on this.
            G.ListOfBlocks.ElementAt(0).Color = Color.Red;
            G.ListOfBlocks.ElementAt(0).AddToAutoDrawSet();

            #endregion
            #region Instructions
            windDisplay = new XNACS1Rectangle(new Vector2(World.WorldMax.X / 2, World.WorldMax.Y - 10), 35, 20);
            windDisplay.Color = Color.White;
            windDisplay.LabelColor = Color.Black;

            angleDisplay = new XNACS1Rectangle(new Vector2(World.WorldMin.X + 20, World.WorldMin.Y + 10), 40, 20);
            angleDisplay.Color = Color.White;
            angleDisplay.LabelColor = Color.Black;

            // Drawn at (30, 30), the same point that UpdateWorld passes to FireSkill, so the box
            // marks the launch origin.
            launchBox = new XNACS1Rectangle(new Vector2(30, 30), 5, 5);
            launchBox.Color = Color.Red;
            launchBox.LabelColor = Color.White;
            launchBox.Label = "Launch";

            titleBox = new XNACS1Rectangle(new Vector2(World.WorldMax.X - 50, World.WorldMin.Y + 10), 100, 20);
            titleBox.Color = Color.White;
            titleBox.LabelColor = Color.Black;
            titleBox.Label = "Skills Prototype 1:\nFiring a skill with gravity + wind";
            #endregion

            worldFields = new List<Field>();
        }

        protected override void UpdateWorld()
        {
            if (GamePad.ButtonBackClicked())
            {
                Exit();
            }

            if (GamePad.ButtonAClicked())
            {
                // The skill always starts from (30, 30) with the current power and angle; holding
                // A does nothing extra because only a click is checked.
                testSkill.FireSkill(power, angle, new Vector2(30, 30));
            }

            // Angle changes by one per frame while the right stick is held up or down, and unlike
            // power and wind it has no limit.
            if (GamePad.ThumbSticks.Right.Y > 0f)
            {
                angle++;
            }
            else if (GamePad.ThumbSticks.Right.Y < 0f)
            {
                angle--;
            }
            if (GamePad.ThumbSticks.Right.X > 0f)
            {
                // Power moves one step per frame and is clamped to 0..100; for example, at 100 a
                // push right gives 101, which is reset to 100.
                power++;
                if (power > 100)
                {
                    power = 100;
                }
            }
            else if (GamePad.ThumbSticks.Right.X < 0f)
            {
                power--;
                if (power < 0)
                {
                    power = 0;
                }
            }

            if(GamePad.ThumbSticks.Left.X > 0f)
            {
                // Wind is clamped to -100..100, so pushing left from -100 gives -101, which is
                // reset to -100.
                wind++;
                if(wind > 100)
                {
                    wind = 100;
                }
            }
            else if (GamePad.ThumbSticks.Left.X < 0f)
            {
                wind--;
                if(wind < -100)
                {
                    wind = -100;
                }
            }

            // Sent every frame, even when the stick is idle, so Wind always holds the value shown
            // in the label.
            Wind.SetWind(wind);

            angleDisplay.Label = "Angle: " + angle + "\nPower: " + power;
            windDisplay.Label = "Wind\n" + wind;

            List<Skill> listOfSkills = G.GetSkillList();
            // Every skill in the list advances once per frame before field physics is applied.
            for (int i = 0; i < listOfSkills.Count(); i++)
            {
                listOfSkills.ElementAt(i).UpdateSkill();
            }

            // Each field is applied to each skill, so the work grows with fields times skills and
            // does nothing while worldFields is empty.
            for (int i = 0; i < worldFields.Count(); i++)
            {
                for (int j = 0; j < listOfSkills.Count(); j++)
                {
                    worldFields.ElementAt(i).UpdateSkillPhysics(listOfSkills.ElementAt(j));
                }
            }
            
            // Only the test skill and the first block are checked; for this skill, Explode spawns
            // a follow-up projectile.
            if (testSkill.Collided(G.ListOfBlocks.ElementAt(0)))
            {
                testSkill.Explode();
            }
        }
    }
}
