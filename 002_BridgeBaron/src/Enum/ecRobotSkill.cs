namespace BridgeBaron.Enum
{
    /// <summary>
    /// Skill of the computer players at an online table.
    /// </summary>
    public enum ecRobotSkill
    {
        BEGINNER = 0,
        INTERMEDIATE = 1,
        ADVANCED = 2,
        MASTER = 3
    }
}
