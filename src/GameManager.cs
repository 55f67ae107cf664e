namespace RenraTro.SurvivalEndlessGame
{
    public enum EMenu
    {
        None,
        OnlineConnectionMenu,
        InitialProfileSetupMenu,
        MainMenu,
        PlayMenu,
        OptionsMenu,
        LeaderboardMenu,
        AchievementsMenu,
        CreditsMenu
    }

    public enum EDifficulty
    {
        Easy,
        Medium,
        Hard
    }

public enum ELoadoutSlot
{
    Primary,
    Secondary,
    Melee
}

    public enum EStaminaModifyType
    {
        Add,
        Reduce,
        ContinouslyReduce
    }
}
