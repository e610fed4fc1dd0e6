using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RTS
{
    /// <summary>
    /// The game: a field of sheep and trees, the saucer that hunts them, the battery meter and the
    /// clock.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont uiFont;

        // Sheet textures the sheep draw from, whatever way they face.
        public static Texture2D sheep_left, sheep_up, sheep_down, sheep_abducted;

        public List<Sheep> sheeps;
        public List<Tree> trees;
        public EnemyAI enemyAI;
        public PowerMeter powerMeter;
        public Clock clock;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The battery meter stands at 720,400 and is 169 high.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            sheeps = new List<Sheep>();
            foreach (Vector2 loc in new[] { new Vector2(250, 150), new Vector2(420, 200), new Vector2(150, 380),
                                            new Vector2(560, 330), new Vector2(250, 500), new Vector2(600, 500) })
                sheeps.Add(new Sheep(this, loc));
            trees = new List<Tree> { new Tree(this, new Vector2(40, 60)), new Tree(this, new Vector2(560, 40)),
                                     new Tree(this, new Vector2(330, 330)) };
            enemyAI = new EnemyAI(this, new Vector2(272, -100));
            enemyAI.SheepList(ref sheeps);
            powerMeter = new PowerMeter(this);
            powerMeter.SheepList(ref sheeps);
            clock = new Clock(this);

            // The game's component list initializes and updates every part; EnemyAI updates its Enemy.
            foreach (Sheep sheep in sheeps)
                Components.Add(sheep);
            foreach (Tree tree in trees)
                Components.Add(tree);
            Components.Add(enemyAI);
            Components.Add(powerMeter);
            Components.Add(clock);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            uiFont = Content.Load<SpriteFont>("Fonts/Kootenay");
            sheep_left = Content.Load<Texture2D>("Sheep_Left");
            sheep_up = Content.Load<Texture2D>("Sheep_Up");
            sheep_down = Content.Load<Texture2D>("Sheep_Down");
            sheep_abducted = Content.Load<Texture2D>("Sheep_Abducted");

            foreach (Sheep sheep in sheeps)
                sheep.LoadContent();
            foreach (Tree tree in trees)
                tree.LoadContent();
            enemyAI.LoadContent();
            powerMeter.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(new Color(86, 160, 60));

            spriteBatch.Begin();
            foreach (Tree tree in trees)
                tree.DrawShadow(spriteBatch);
            foreach (Sheep sheep in sheeps)
            {
                sheep.Draw(spriteBatch);
                sheep.DrawAttack(spriteBatch);
            }
            foreach (Tree tree in trees)
                tree.Draw(spriteBatch);

            Enemy enemy = enemyAI.enemyObj;
            if (enemy.isBeamingUp)
                enemyAI.Draw(spriteBatch);
            // Once a dead saucer's explosion has played, the ship is gone.
            if (!(enemy.isDead && enemy.explosionFCounter == -1))
                enemy.DrawShip(spriteBatch);

            powerMeter.Draw(spriteBatch, uiFont);
            clock.Draw(spriteBatch, uiFont);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
