// Stand-in for the XNA 4.0 namespace Microsoft.Xna.Framework.GamerServices, which MonoGame
// does not have. The game's files name it in their using lines and use nothing from it.
namespace Microsoft.Xna.Framework.GamerServices { }
