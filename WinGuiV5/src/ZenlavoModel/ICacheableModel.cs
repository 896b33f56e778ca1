/*
 * Declares an internal cached model that is reinitialized from IModelInputParameters and carries a
 * settable IsActive flag.
 */
using WinGuiV5.Model;

namespace WinGuiV5.ZenlavoModel
{
    internal interface ICacheableModel
    {
        void Reinit(IModelInputParameters parameters);

        bool IsActive { get; set; }
    }
}
