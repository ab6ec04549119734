/// <summary>
/// Build indexes of the scenes: 0 loading, 1 main, 2 intro.
/// </summary>
public static class Scene
{
    public const int GAMEINTRO = 2;
}
