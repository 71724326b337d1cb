// The files that write `using Game;` use nothing from it; the namespace only has to exist.
namespace Game
{
}
