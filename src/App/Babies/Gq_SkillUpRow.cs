/*
 * Plain data holder for one skill level's base upgrade cost, filled in by GQ.b.
 */
namespace App.Babies
{
    // 某一技能等级的升级基础花费
    public class Gq
    {
        public int baseMerit;
    }
}
