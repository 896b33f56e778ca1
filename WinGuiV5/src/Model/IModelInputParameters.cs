namespace WinGuiV5.Model
{
    /// <summary>
    /// Marks the parameters a model's Initialize/Reinit takes (ICreatableModel, ICacheableModel);
    /// each model casts it to its own parameter class.
    /// </summary>
    public interface IModelInputParameters
    {
    }
}
