/*
 * Model input parameters with no members, for models needing no input.
 */
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    internal class EmptyModelInputParameters : IModelInputParameters
    {
    }
}
