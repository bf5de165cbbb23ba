/// <summary>
/// Holds an achievement's type, name, description and sound file as private fields.
/// </summary>
public struct Achievement
{
    private AchievementType type;
    private string name;
    private string description;
    private string soundFile;
}
