namespace Destiny.Game
{
    /// <summary>
    /// None is 0 and means no requirement.
    /// </summary>
    public enum BasicRoleRequirementType
    {
        None,             //不需要
        BasicRole,        //基础角色需求
        BasicRoleType,    //基础角色类型需求
        Gender,            //性别需求
        DamageAttribute   //伤害类型需求
    }
}
