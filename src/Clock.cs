using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RTS
{
    //A simple component to display a timer on the screen.
    //Doesn't do anything else.
    public class Clock : GameComponent
    {
        private int timeLeft; //milliseconds
        private Vector2 position;
        
        public Clock(Game game):base(game){}
        
        public override void Initialize() {
            //Some amount of time expressed in milliseconds
            timeLeft = 3 * 60 * 1000;
            position = new Vector2(50, 50);
            base.Initialize();
        }
        
        public override void Update (GameTime gameTime) {
            //update the time we have left
            timeLeft -= gameTime.ElapsedGameTime.Milliseconds;
            //clamp the lower bound at zero, so the clock never shows negative time
            timeLeft = (int) MathHelper.Clamp(timeLeft, 0, int.MaxValue);
                
            base.Update(gameTime);
        }
        
        //Must be called after spriteBatch.begin();
        public void Draw(SpriteBatch spriteBatch, SpriteFont font) {
            // 125000 ms gives 2 minutes and 125 - 120 = 5 seconds, shown as "2:05".
            int minutes = timeLeft/1000/60;
            int seconds = timeLeft/1000 - minutes * 60;
            spriteBatch.DrawString(font,
                    minutes.ToString() + ":" + seconds.ToString("00"),
                        position,
                        Color.White);
        }
    }
}
