/*
 * Exposes a read-only flag telling whether a model's initialization has begun.
 */
namespace WinGuiV5.Model
{
    public interface IInitializableModel
    {
        bool InitializationStarted { get; }
    }
}
