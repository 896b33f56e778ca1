/*
 * Whether a sharing flow creates something new or modifies something that exists.
 */
namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public enum FlowType
    {
        Create,
        Modify
    }
}
