using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using XNACS1Lib;

namespace MibeVia._Game._Skills
{
    //! \brief Abstraction of four different skill
    /*! SkillSet includes up to four different skill classes: two normal
        skills, one ultimate skill and one passive skill.
    */
    public class SkillSet
    {
        /// <summary>
        /// Slot indexes into skillSlots. SLOT1 and SLOT2 are also used as list positions in the
        /// constructor and getters.
        /// </summary>
        private const int MAX_SKILLS = 4;
        private const int SLOT1 = 0;
        private const int SLOT2 = 1;
        private const int ULTIMATE_SLOT = 2;
        private const int PASSIVE_SLOT = 3;
        //! Keep track of skills in the skill slots
        /*! It also stores all information about skill types being used
        */
        private Skill[] skillSlots;
        //! Constantly updated list of skills that are placed in normal slots
        private List<Skill> skillList;
        //! Constantly updated list of skills that are placed in ultimate slot
        private List<Skill> ultimateList;
        //! Constantly updated list of skills that are placed in passive slot
        private List<Skill> passiveList;

        //! Constructor of SkillSet \param defaultSkill1 First Skill \param defaultSkill2
        //! Second Skill \param defaultUltimate Ultimate Skill \param
        //! defaultPassive Passive Skill
        public SkillSet(Skill defaultSkill1, Skill defaultSkill2, Skill defaultUltimate, Skill defaultPassive)
        {
            // assign defaults to skill lists
            skillList = new List<Skill>();
            // The normal list must hold at least two skills, because the constructor reads
            // positions 0 and 1.
            skillList.Add(defaultSkill1);
            skillList.Add(defaultSkill2);

            ultimateList = new List<Skill>();
            ultimateList.Add(defaultUltimate);

            passiveList = new List<Skill>();
            passiveList.Add(defaultPassive);

            // assign
            skillSlots = new Skill[MAX_SKILLS];
            // Slots hold references to list entries, and the Change methods find their current
            // position with IndexOf.
            skillSlots[SLOT1] = skillList.ElementAt(SLOT1);
            skillSlots[SLOT2] = skillList.ElementAt(SLOT2);
            skillSlots[ULTIMATE_SLOT] = ultimateList.ElementAt(0);
            skillSlots[PASSIVE_SLOT] = passiveList.ElementAt(0);
        }

        //! Use the given skill \param inputSkill
        //! The skill to be used \param power Power exerted while using the skill
        //! \param angle Angle exerted while using the skill \param position
        //! Starting point of skill
        public void useSkill(Skill inputSkill, float power, float angle, Vector2 position)
        {
            // check if skill is already traveling
            if (inputSkill.IsTravelling())
            {
                // create a copy of the skill and then launch it without launching
                // the actual skill in current use
                Skill copySkill = inputSkill.CopySkill();
                // Firing a copy leaves the skill already in flight untouched, so two shots of the
                // same skill can be airborne at once.
                copySkill.FireSkill(power, angle, position);
            }
            else
            {
                inputSkill.FireSkill(power, angle, position);
            }
        }

        // count how many skills we have
        public int NumberOfSkills()
        {
            // Counts normal skills only. Ultimate and passive lists are not included.
            return skillList.Count();
        }

        //! Update skill1 to the next skill in the list
        public void ChangeSkill1()
        {

            // change skill slot 1 to the skill to the right of the list
            int currentIndex = (skillList.IndexOf(skillSlots[SLOT1]) + 1);
            // Advances one place and wraps to position 0 past the end. For example, with 3 skills,
            // index 2 moves to 0.
            if (currentIndex < skillList.Count())
            {
                skillSlots[SLOT1] = skillList.ElementAt(currentIndex);
            }
            else
            {
                skillSlots[SLOT1] = skillList.ElementAt(0);
            }
            // make sure we don't put the same skill in both slots
            if (skillSlots[SLOT1] == skillSlots[SLOT2] && skillList.Exists(s => s != skillSlots[SLOT2]))
            {
                // This repeats until slot 1 differs from slot 2. When the list holds no other
                // skill, both slots keep the one skill.
                this.ChangeSkill1();
            }
        }

        //! Update skill2 to the next skill in the list
        public void ChangeSkill2()
        {

            // change skill slot 2 to the skill to the right of the list
            int currentIndex = (skillList.IndexOf(skillSlots[SLOT2]) + 1);
            if (currentIndex < skillList.Count())
            {
                skillSlots[SLOT2] = skillList.ElementAt(currentIndex);
            }
            else
            {
                skillSlots[SLOT2] = skillList.ElementAt(0);
            }
            // make sure we don't put the same skill in both slots
            if (skillSlots[SLOT1] == skillSlots[SLOT2] && skillList.Exists(s => s != skillSlots[SLOT1]))
            {
                // This repeats until slot 2 differs from slot 1. When the list holds no other
                // skill, both slots keep the one skill.
                this.ChangeSkill2();
            }
        }


        //! Update ultimate skill to the next skill
        public void ChangeUltimateSkill()
        {
            // If the slot's skill is no longer in the list, IndexOf gives -1, so the result is 0
            // and the slot restarts at the first entry.
            int currentIndex = (ultimateList.IndexOf(skillSlots[ULTIMATE_SLOT]) + 1);
            if (currentIndex < ultimateList.Count())
            {
                skillSlots[ULTIMATE_SLOT] = ultimateList.ElementAt(currentIndex);
            }
            else
            {
                skillSlots[ULTIMATE_SLOT] = ultimateList.ElementAt(0);
            }
        }

        //! Update passive skill to the next skill
        public void ChangePassiveSkill()
        {
            int currentIndex = (passiveList.IndexOf(skillSlots[PASSIVE_SLOT]) + 1);
            if (currentIndex < passiveList.Count())
            {
                skillSlots[PASSIVE_SLOT] = passiveList.ElementAt(currentIndex);
            }
            else
            {
                skillSlots[PASSIVE_SLOT] = passiveList.ElementAt(0);
            }
        }

        //! Add a normal Skill to the player \param incSkill Incoming
        //! Skill
        public void AddSkill(Skill incSkill)
        {
            // add skill to list
            this.skillList.Add(incSkill);
        }

        //! Remove a normal skill from the player \param incSkill Skill you wish to remove
        public bool RemoveSkill(Skill incSkill)
        {
            // A removed skill can stay in a slot until that slot is changed.
            return skillList.Remove(incSkill);
        }

        public string GetSkillName(int slotNumber)
        {
            // Only slots 0 to 2 are named. The passive slot and out-of-range numbers get the
            // fallback text.
            if (slotNumber <= ULTIMATE_SLOT && slotNumber >= SLOT1) // if it is between slot 1 and ultimate slot
            {
                return skillSlots[slotNumber].getName();
            }
            return "Not available"; // default
        }

        //! Get the first skill in the normal skill list
        public Skill GetSkill1()
        {
            // This reads list position 0, not the skill currently in slot 1, so it does not follow
            // ChangeSkill1.
            return skillList.ElementAt(SLOT1);
        }

        //! Get the second skill in the normal skill list
        public Skill GetSkill2()
        {
            return skillList.ElementAt(SLOT2);
        }

        //! Get the first skill in the ultimate skill list
        public Skill GetUltimateSkill()
        {
            // SLOT1 is 0 here, which is the first ultimate in the list and not the current
            // ultimate slot.
            return ultimateList.ElementAt(SLOT1);
        }
    }
}
