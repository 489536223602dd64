/*
 * Declares an empty class with no members or behavior.
 */
namespace Rocket_Defense
{
    class Sources
    {
    }
}
