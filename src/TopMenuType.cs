/// <summary>
/// Names the menu's five tabs, in the order Menu builds them.
/// </summary>
public enum TopMenuType
{
    Character,
    Dev,
    Shop,
    Achivement,
    Config
}
