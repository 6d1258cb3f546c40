/*
 * Holds a shared integer constant named Infinite with the value -1.
 */
namespace Alrivel.Menhir
{
    public class BaseConstants
    {
        public const int Infinite = -1;
    }
}
