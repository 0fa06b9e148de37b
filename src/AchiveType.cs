/// <summary>
/// The values index AchivementManager.lstAchivement and the saved counters.
/// </summary>
public enum AchiveType
{
    CollectGold,
    CoolectIron,
    DestroyBlocks,
    DevArtifact,
    ReachHeroDps,
    ReachStage,
    ReturnTimes,
    TapTimes,
    UseSkillTimes
}
