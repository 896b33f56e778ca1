/*
 * Implements IModelInputParameters with no members, so it carries no input data.
 */
namespace WinGuiV5.Model
{
    class EmptyModelInputParameters : IModelInputParameters
    {
    }
}
