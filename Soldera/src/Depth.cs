/// <summary>
/// NGUI depths of the level-up banner: skin is the depth of the normal interface, levelUpWidget
/// puts the banner and its parts (up to levelUpWidget + 3) above everything else, the HQ tiles on
/// top included.
/// </summary>
public enum Depth
{
    skin = 0,
    levelUpWidget = 30000
}
