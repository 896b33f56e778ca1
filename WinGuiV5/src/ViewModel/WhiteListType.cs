/*
 * Lists three allow-list modes whose Description strings give snake_case text, such as
 * only_allowed for OnlyAllowed. Anyone is 0 and is therefore the default.
 */
namespace WinGuiV5.ViewModel
{
    public enum WhiteListType
    {
        [System.ComponentModel.Description("anyone")]
        Anyone,

        [System.ComponentModel.Description("only_allowed")]
        OnlyAllowed,

        [System.ComponentModel.Description("only_subscription")]
        OnlySubscription
    }
}
