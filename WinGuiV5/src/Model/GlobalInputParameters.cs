/*
 * Wraps a single settable ZenlavoModel.GlobalObjects value as an input-parameter object.
 */
namespace WinGuiV5.Model
{
    class GlobalInputParameters
    {
        public ZenlavoModel.GlobalObjects Global { get; set; }
    }
}
