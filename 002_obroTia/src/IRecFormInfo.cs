namespace obroTia
{
    /// <summary>
    /// 记录窗体信息的标记接口（myForm 实现）。
    /// </summary>
    public interface IRecFormInfo
    {
    }

    /// <summary>
    /// 用户权限的标记接口（myForm 实现）。
    /// </summary>
    public interface IuserPermission
    {
    }
}
