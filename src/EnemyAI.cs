/*
 * Owns one Enemy and passes itself in, so the enemy can read and change the sheep list;
 * Initialize, LoadContent, Update and Draw are forwarded to it. The sheep list is supplied from
 * outside, and openSheep filters it to sheep that are neither hiding nor ABDUCTED for target
 * choice.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    public class EnemyAI : Ufo
    {
        public Enemy enemyObj;
        

        float destOffset;
        float nearestSheepDist;
        int sheepCount, counter;
        public List<Sheep> sheeps;
        List<float> sheepCoord;

        float intervalTime;

        public EnemyAI(Game game, Vector2 loc) : base(game, loc)
        {
            enemyObj = new Enemy(game, loc,  this);
            sheepCoord = new List<float>();
        }

        public void LoadContent()
        {
            enemyObj.LoadContent();
        }

        public override void Initialize()
        {
            destOffset = 400;
            intervalTime = 0;
            sheepCount = counter = 0;
            // Initializing here means the enemy's hitpoints and floatHeight are set whenever this
            // component is initialized.
            enemyObj.Initialize();
            
            base.Initialize();
        }

        /// <summary>
        /// Stores the caller's list object itself, so sheep the Enemy removes also vanish from the
        /// caller's list.
        /// </summary>
        public void SheepList(ref List<Sheep> sheepList)
        {
            sheeps = sheepList;
            sheepCount = sheepList.Count;
        }

        public List<Sheep> openSheep()
        {
            List<Sheep> newSheeps = new List<Sheep>();
            foreach (Sheep sheep in sheeps)
            {
                if (!sheep.isHiding && sheep.state!=Sheep.States.ABDUCTED)
                {
                    newSheeps.Add(sheep);
                    newSheeps.Add(sheep);
                }
            }
            return newSheeps;
        }

        public override void Update(GameTime gameTime)
        {
            enemyObj.Update(gameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// Forwards only to Enemy.Draw, the spotlight; the hull is drawn through enemyObj.DrawShip.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            enemyObj.Draw(spriteBatch);
        }
    }
}
