/*
 * Checks how a wall and a block push an overlapping hero back out, and how an explosion breaks
 * destructible pieces. Moving builds a fire hero with a chosen velocity, and each box's Update is
 * called on it directly, without ticks; the explosion test places one Skill at the blocks and
 * calls their damage and collision methods.
 */
using System.Collections.Generic;
using MibeVia._Game._Arcanian;
using MibeVia._Game._MapObjects;
using MibeVia._Game._Skills;
using MibeVia._Global;
using Microsoft.Xna.Framework;
using Xunit;

namespace MibeVia.Tests
{
    [Collection("Game")]
    public class MapTests
    {
        public MapTests(GameFixture fixture) { }

        private static Arcanian Moving(float x, float y, Vector2 velocity)
        {
            Arcanian hero = new TheFireArcanian(new Vector2(x, y), PlayerIndex.One);
            hero.Velocity = velocity;
            return hero;
        }

        [Fact]
        public void Boxes_push_a_circle_back_out_of_the_side_it_enters()
        {
            // Both boxes span x 90..110 and y 40..60; the hero's radius is 3.
            Wall wall = new Wall(new Vector2(100, 50), 20, 20, 0);
            // Moving left, its left edge 108 is inside the right side at 110, so it is pushed to
            // 110 + 3 = 113.
            Arcanian fromRight = Moving(111, 58, new Vector2(-1, 0));      // top edge above the box
            wall.Update(fromRight);
            Assert.Equal(113, fromRight.CenterX);
            // Moving up, its top 41 is inside the bottom at 40, so it is pushed to 40 − 3 = 37.
            Arcanian fromBelow = Moving(109, 38, new Vector2(0, 1));       // right edge past the box
            wall.Update(fromBelow);
            Assert.Equal(37, fromBelow.CenterY);

            Block block = new Block(new Vector2(100, 50), 20, 20, 0);
            Arcanian underBlock = Moving(100, 38, new Vector2(0, 1));
            block.Update(underBlock);
            Assert.Equal(37, underBlock.CenterY);
        }

        [Fact]
        public void An_explosion_breaks_every_piece_it_kills_and_a_block_keeps_its_named_type()
        {
            // A match's hero list, with no hero on these blocks.
            G.ListOfArcanians = new List<Arcanian>();
            Vector2 at = new Vector2(100, 50);
            Skill blast = new Skill();
            blast.GetSkillImage().Center = at;
            blast.GetExplosionRadius().Center = at;

            blast.SetBaseDamage(40);                                         // a dirt piece's health
            DestructibleBlock column = new DestructibleBlock(at, 10, 20, 0, 0);
            // With damage equal to that health, every piece of the 10×20 column breaks and none is
            // left to collide.
            column.TakeDamageToBlocks(blast);
            Assert.False(column.CollideWithPieces(blast));

            blast.SetBaseDamage(45);
            DestructibleBlock stone = new DestructibleBlock(at, 10, 10, 0, null, "stone");
            // With 45 damage the "stone" block keeps pieces that collide, so the named type gives
            // it more than dirt's health.
            stone.TakeDamageToBlocks(blast);
            Assert.True(stone.CollideWithPieces(blast));
        }
    }
}
