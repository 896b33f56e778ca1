/*
 * Holds one GlobalObjects value; unlike the other parameter classes here, it does not implement
 * IModelInputParameters.
 */
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    class GlobalInputParameters 
    {
        public GlobalObjects Global { get; set; }
    }
}
