// Stand-in for the character package's CharacterSpeed: the movement speeds a MobileController can ask for.
namespace CoverShooter
{
    public enum CharacterSpeed
    {
        Run,
        Sprint
    }
}
