/// <summary>
/// The numbers are the effect type ids of master_artifact, master_skill_member and textingame.
/// </summary>
public enum SkillType
{
    DpsAll = 1,
    DpsHero = 2,
    DpsMember = 3,
    LvUpCostDownAll,
    LvUpCostDownHero,
    LvUpCostDownMember,
    DamgeUpHero,
    UpCoinValue,
    UpGoldRate
}
