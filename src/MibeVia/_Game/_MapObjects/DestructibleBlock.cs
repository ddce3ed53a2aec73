/*
 * Splits a block into a grid of small pieces that can be knocked out one at a time by projectiles
 * or explosions. The constructors hide the block's own rectangle and build the grid with
 * CreateBlockPieces. While the block is hidden, Update passes each circle to every piece instead
 * of the block itself. When a piece is destroyed it is removed from its column and moved to
 * mDeadBlocks, and any character in G.ListOfArcanians that the Above test does not clear and that
 * overlaps it horizontally is put into a falling state. Update then counts each dead piece down
 * until it disappears.
 */
using System.Collections.Generic;
using System.Linq;
using XNACS1Lib;
using Microsoft.Xna.Framework;
using MibeVia._Global;


namespace MibeVia._Game._MapObjects
{
    public class DestructibleBlock : Block
    {
        public enum BlockType
        {
            dirt,
            sand,
            stone
        }

        
        /// <summary>
        /// Grid step and nominal piece size; both width and height are cut into steps of this
        /// length.
        /// </summary>
        private const float pieceSize = 10f;

        /// <summary>
        /// Outer list is columns along X and each inner list is pieces up that column along Y; a
        /// destroyed piece is removed from its column, so indices shift.
        /// </summary>
        private List<List<DestructibleBlockPiece>> mBlock;
        /// <summary>
        /// Pieces already knocked out, kept until their dying counter runs out.
        /// </summary>
        private List<DestructibleBlockPiece> mDeadBlocks;

        private BlockType mCurrentBlockType;


        public DestructibleBlock(Vector2 location, float incWidth, float incHeight, double degrees, int type)
            : base(location, incWidth, incHeight, degrees)
        {
            elasticity = 0;
            friction = 0;

            // Size is truncated to whole units before the grid is built, since CreateBlockPieces
            // reads Width and Height.
            Width = (int)incWidth;
            Height = (int)incHeight;
            // Values 0, 1 and 2 map to dirt, sand and stone; any other number reaches the default
            // case of the switch in CreateBlockPieces.
            mCurrentBlockType = (BlockType)type;

            CreateBlockPieces();

            mDeadBlocks = new List<DestructibleBlockPiece>();

            // Hiding the whole rectangle is what makes Update collide against individual pieces.
            Visible = false;
        }

        public DestructibleBlock(Vector2 location, float incWidth, float incHeight, double degrees, string incTexture, string type)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = 0;
            friction = 0;

            Width = (int)incWidth;
            Height = (int)incHeight;
            // The type is named as in BlockType, e.g. "sand"; any other name builds dirt.
            System.Enum.TryParse(type, out mCurrentBlockType);
            
            CreateBlockPieces();
         
            mDeadBlocks = new List<DestructibleBlockPiece>();

            Visible = false;
        }

        /// <summary>
        /// mCurrentBlockType is never assigned here, so it keeps the enum's default value, dirt.
        /// </summary>
        public DestructibleBlock(Vector2 location, float incWidth, float incHeight, double degrees, string incTexture, float incElasticity, float incFriction)
            : base(location, incWidth, incHeight, degrees, incTexture)
        {
            elasticity = incElasticity;
            friction = incFriction;

            Width = (int)incWidth;
            Height = (int)incHeight;

            CreateBlockPieces();

            mDeadBlocks = new List<DestructibleBlockPiece>();

            Visible = false;
        }

       
        /// <summary>
        /// Example: Width 30 and Height 20 give 3 columns of 2 pieces each, with piece centers 5,
        /// 15 and 25 units in from the left edge and 5 and 15 up from the bottom.
        /// </summary>
        public void CreateBlockPieces()
        {
            mBlock = new List<List<DestructibleBlockPiece>>();

            for (float i = 0f; i < Width; i += pieceSize)
            {
                List<DestructibleBlockPiece> tempList = new List<DestructibleBlockPiece>();

                for (float j = 0f; j < Height; j += pieceSize)
                {

                    string type;
                    int HP;

                    switch (mCurrentBlockType)
                    {
                        case BlockType.dirt:
                            HP = 40;
                            // Only the top row becomes grass, and only when Height is a multiple
                            // of pieceSize; with Height 25, j takes the values 0, 10 and 20, none
                            // of which equals 15.
                            if (j == Height - pieceSize)
                                type = "grassblock";                                
                            else                       
                                type = "dirtBlock";                          
                            break;                           
                        case BlockType.sand:
                            HP = 30;
                            type = "sandblock2";
                            break;
                        case BlockType.stone:
                            HP = 50;
                            type = "stoneblock";
                            break;
                        default:
                            HP = 40;
                            type = "dirtblock";
                            break;
                    }

                    // Each piece is 0.3 larger than the step, so neighbouring pieces overlap
                    // slightly. Every piece takes the block's rotation.
                    tempList.Add(new DestructibleBlockPiece(
                            new Vector2(CenterX - Width / 2 + 5f + i, CenterY - Height / 2 + 5f + j),
                            pieceSize+.3f, pieceSize+.3f,
                            RotateAngle,
                            type,
                            HP));  
                }

                mBlock.Add(tempList);
            }
            
        }

        public override void Update(SolidCircle incCircle)
        {
            
                // Pieces are only tested against the circle when the circle overlaps the block as
                // a whole.
                if (isAligned && Collided(incCircle))
                {

                    if (Visible)
                    {
                        AxisAlignedCollision(incCircle);
                    }
                    else
                    {
                        // Every remaining piece handles the circle itself, so a column with
                        // missing pieces lets the circle pass through the gaps.
                        for (int i = 0; i < mBlock.Count; i++)
                            for (int j = 0; j < mBlock.ElementAt(i).Count; j++)
                                mBlock.ElementAt(i).ElementAt(j).Update(incCircle);


                    }
                }



            // Updates the size of the blocks being destroyed until they disappear
            for (int i = 0; i < mDeadBlocks.Count; i++)
            {
                // Counts calls to Update, not time; on the 301st call after it dies, the piece is
                // removed.
                mDeadBlocks.ElementAt(i).mDyingCount += 1;

                if (mDeadBlocks.ElementAt(i).mDyingCount > 300)
                {
                    mDeadBlocks.ElementAt(i).Disappear();
                    mDeadBlocks.RemoveAt(i);
                    // RemoveAt shifts the next entry into slot i, so i is stepped back to avoid
                    // skipping it.
                    i--;
                }
            }

        }

        /// <summary>
        /// Knocks out at most one piece per call: the first visible piece the bullet touches,
        /// scanning column by column from the left and bottom up.
        /// </summary>
        public bool UpdateBlockProjectileCollision(_Skills.Skill bullet)
        {


		// updates the blocks to cause them to drop and disappear
            if (Collided(bullet))
            {
                // Once a bullet touches the block, it stays in per-piece mode.
                Visible = false;

                for (int i = 0; i < mBlock.Count; i++)
                    for (int j = 0; j < mBlock.ElementAt(i).Count; j++)
            
                        if (mBlock.ElementAt(i).ElementAt(j).CollideBlockPiece(bullet) && mBlock.ElementAt(i).ElementAt(j).Visible)
                        {
                            mBlock.ElementAt(i).ElementAt(j).Invisible();
                            mDeadBlocks.Add(mBlock.ElementAt(i).ElementAt(j));

                            for (int k = 0; k < G.ListOfArcanians.Count; k++)
                                if (TestOnDestroyedBlock(mBlock.ElementAt(i).ElementAt(j), G.ListOfArcanians.ElementAt(k)))
                                {
                                    G.ListOfArcanians.ElementAt(k).EnterFallingState();
                                    // A small negative VelocityY starts the fall, matching Block,
                                    // where negative VelocityY means moving down.
                                    G.ListOfArcanians.ElementAt(k).VelocityY = -0.1f;
                                }

                            mBlock.ElementAt(i).RemoveAt(j);

                            // Returning right after RemoveAt ends the loops, so the shifted
                            // indices are never read.
                            return true;
                        }
            }

            // returns false if no blocks are destroyed
            return false;
        }


        /// <summary>
        /// True when the piece's Above test does not clear the character and their horizontal spans
        /// overlap, using the full radius on each side.
        /// </summary>
        private bool TestOnDestroyedBlock(Block block, _Arcanian.Arcanian arcanian)
		{
			float topY = block.CenterY + block.Height / 2;
            float bottomY = block.CenterY - block.Height / 2;
            float leftX = block.CenterX - block.Width / 2;
            float rightX = block.CenterX + block.Width / 2;

            if (!block.Above(arcanian) && arcanian.CenterX + arcanian.Radius > leftX && arcanian.CenterX - arcanian.Radius < rightX)
				return true;

			return false;
		}
        

        /// <summary>
        /// Reports contact only and changes nothing. The cheap test against the whole block runs
        /// first, then the search stops at the first piece hit.
        /// </summary>
        public bool CollideWithPieces(_Skills.Skill incSkill)
        {
            if (incSkill.Collided(this))
            {
                for (int i = 0; i < mBlock.Count; i++)
                    for (int j = 0; j < mBlock.ElementAt(i).Count; j++)
                    {
                        if (incSkill.Collided(mBlock.ElementAt(i).ElementAt(j)))
                        {
                            return true;
                        }
                    }

            }
            return false;
        }

        /// <summary>
        /// Unlike a projectile, one explosion can destroy many pieces in a single call. ApplyDamage
        /// is called once for each piece inside the radius.
        /// </summary>
        public void TakeDamageToBlocks(_Skills.Skill incSkill)
        {
            // round explotion skills damage blocks
            if (incSkill.GetExplosionRadius().Collided(this))
            {
                // check and loops through listOfBlocks here
                for (int i = 0; i < mBlock.Count; i++)
                    for (int j = 0; j < mBlock.ElementAt(i).Count; j++)
                    {
                        // if the explosion radius hit the block
                        if (mBlock.ElementAt(i).ElementAt(j).Collided(incSkill.GetExplosionRadius()))
                        {
                            // if block dies as a result of the explosion and it's radius.
                            if (mBlock.ElementAt(i).ElementAt(j).TakeDamage(incSkill.ApplyDamage()) && mBlock.ElementAt(i).ElementAt(j).Visible)
                            {
                                // Hidden pieces go through the same dying and falling handling as
                                // in UpdateBlockProjectileCollision.
                                mBlock.ElementAt(i).ElementAt(j).Invisible();
                                mDeadBlocks.Add(mBlock.ElementAt(i).ElementAt(j));

                                for (int k = 0; k < G.ListOfArcanians.Count; k++)
                                    if (TestOnDestroyedBlock(mBlock.ElementAt(i).ElementAt(j), G.ListOfArcanians.ElementAt(k)))
                                    {
                                        G.ListOfArcanians.ElementAt(k).EnterFallingState();
                                        G.ListOfArcanians.ElementAt(k).VelocityY = -0.1f;
                                    }

                                mBlock.ElementAt(i).RemoveAt(j);
                                // The piece above now sits at j, so j is stepped back to reach it.
                                j--;
                            }
                        }
                    }
            }
        }

    }
}
