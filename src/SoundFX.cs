using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace RTS
{
    //Loads the sheep's sounds once and plays them on request.
    public class SoundFX : GameComponent
    {
        private SoundEffectInstance bleat01;

        public SoundFX(Game game) : base(game) { }

        public override void Initialize()
        {
            //The bleat ships as a plain WAV beside the built content, so it is read from its stream.
            using (System.IO.Stream stream = TitleContainer.OpenStream("Content/Sheep_Bleat01.wav"))
                bleat01 = SoundEffect.FromStream(stream).CreateInstance();
            base.Initialize();
        }

        public void Sheep_Bleat01()
        {
            bleat01.Play();
        }
    }
}
