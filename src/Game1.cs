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
        MouseState previousMouse;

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
            // Low enough on the field that the saucer, hovering above a sheep, stays in view.
            foreach (Vector2 loc in new[] { new Vector2(130, 340), new Vector2(290, 300), new Vector2(520, 290),
                                            new Vector2(660, 330), new Vector2(200, 520), new Vector2(600, 520) })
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

            // A running sheep gains chargeDelta * chargeFactor a frame: half a point, full in about
            // three seconds. Sheep.Initialize zeroes it, so it is set after.
            foreach (Sheep sheep in sheeps)
                sheep.chargeDelta = 50;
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

            MouseState mouse = Mouse.GetState();
            HandleMouse(mouse, previousMouse);
            previousMouse = mouse;

            // A sheep hides while it stands under any tree.
            foreach (Sheep sheep in sheeps)
                sheep.isHiding = trees.Exists(tree => sheep.boundingSphere.Intersects(tree.bb));

            base.Update(gameTime);
        }

        /// <summary>
        /// Acts on the buttons pressed since the previous state, never on held ones: a left press
        /// on a sheep toggles its selection, a right press sends the selected sheep at the living
        /// saucer when it is clicked, else to the point.
        /// </summary>
        public void HandleMouse(MouseState mouse, MouseState previous)
        {
            Vector2 point = new Vector2(mouse.X, mouse.Y);
            if (mouse.LeftButton == ButtonState.Pressed && previous.LeftButton == ButtonState.Released)
            {
                foreach (Sheep sheep in sheeps)
                    if (sheep.Sprite.SpriteRectangle.Contains(mouse.X, mouse.Y))
                    {
                        sheep.isSelected = !sheep.isSelected;
                        if (sheep.isSelected)
                            sheep.bleat();
                    }
            }
            if (mouse.RightButton == ButtonState.Pressed && previous.RightButton == ButtonState.Released)
            {
                Enemy enemy = enemyAI.enemyObj;
                bool strike = !enemy.isDead && enemy.isClicked(point);
                foreach (Sheep sheep in sheeps)
                    if (sheep.isSelected)
                    {
                        if (strike)
                            sheep.target = enemy;
                        else
                        {
                            sheep.destination = point;
                            sheep.target = null;
                        }
                    }
            }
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
