/*
 * Names hero action states as ints cast from RoleControl.HeroState, so code can compare them
 * directly with RoleControl.NowHeroState.
 */
namespace Defs
{
    /// <summary>
    /// 角色动作状态常量, valued as RoleControl.HeroState, for comparing with RoleControl.NowHeroState.
    /// </summary>
    public static class NomalAction
    {
        /// <summary>
        /// Jump and Rise both take the HeroJump1 value, so a state that matches one also matches
        /// the other, and they cannot be told apart.
        /// </summary>
        public const int Jump = (int)RoleControl.HeroState.HeroJump1;        // 跳跃上升
        public const int Rise = (int)RoleControl.HeroState.HeroJump1;        // 上升
        public const int Fall = (int)RoleControl.HeroState.HeroJump2;        // 下落
        public const int FullJump = (int)RoleControl.HeroState.HeroJump3;    // 落地阶段
        public const int ThrowAni = (int)RoleControl.HeroState.HeroCast;     // 投魔法板
        public const int Attack1 = (int)RoleControl.HeroState.HeroAtk1;
        public const int Attack2 = (int)RoleControl.HeroState.HeroAtk2;
        public const int Attack3 = (int)RoleControl.HeroState.HeroAtk3;
        public const int SkillAttack = (int)RoleControl.HeroState.HeroSkill; // 必杀技
    }
}
