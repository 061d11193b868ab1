using System;

namespace PowerMenu;

/// <summary>
/// 自定义菜单项 - 带方法
/// </summary>
public sealed class ActionMenuItem : FolderMenuItem
{
    private readonly Action? _triggerAction;

    /// <summary>
    /// With a null action, triggering falls back to the base implementation.
    /// </summary>
    public ActionMenuItem(TextHolder application, IRepositoryItemStore appManager, Action? triggerAction)
        : base(application, appManager)
    {
        _triggerAction = triggerAction;
    }

    /// <summary>
    /// 执行命令
    /// </summary>
    public override void TriggerItem()
    {
        if (_triggerAction != null)
        {
            _triggerAction();
        }
        else
        {
            // 如果没有自定义方法，调用父类的默认实现
            base.TriggerItem();
        }
    }
}
