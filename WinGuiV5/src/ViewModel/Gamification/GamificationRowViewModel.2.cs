/*
 * Holds one gamification event row whose title, section name, number, step count and done flag are
 * fixed at construction. Equality and hashing look only at Type and IsDone. So two rows for the
 * same event and completion state compare equal even when their titles, numbers or step counts
 * differ. IsDisabled is true only for the DesktopAppInstalled event.
 */
using System;
using WinGuiV5.Utilities.AsyncApiExtensions;

using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions;

namespace WinGuiV5.ViewModel.Gamification
{
  public class GamificationRowViewModel : ViewModelBase
  {
    public GamificationEvent Type { get; }

    public string NameOfSection { get; }

    public int CountOfSteps { get; }

    public bool IsDone { get; }

    public int Number { get; }

    public string Title { get; }

    public bool IsDisabled
    {
      get
      {
        return this.Type == GamificationExtensions.GamificationEvent.DesktopAppInstalled;
      }
    }

    public GamificationRowViewModel(GamificationEvent type, string title, string nameOfSection, int number, int countOfSteps, bool isDone)
    {
      this.NameOfSection = nameOfSection;
      this.CountOfSteps = countOfSteps;
      this.Title = title;
      this.Number = number;
      this.Type = type;
      this.IsDone = isDone;
    }

    /// <summary>
    /// Assumes other is non-null; the public override below filters out null and other runtime
    /// types before calling this.
    /// </summary>
    protected bool Equals(GamificationRowViewModel other)
    {
      return this.Type == other.Type && this.IsDone == other.IsDone;
    }

    public override bool Equals(object obj)
    {
      if (object.ReferenceEquals(null, obj))
        return false;
      if (object.ReferenceEquals(this, obj))
        return true;
      if (obj.GetType() != this.GetType())
        return false;
      return this.Equals((GamificationRowViewModel) obj);
    }

    public override int GetHashCode()
    {
      // Mixes only the two fields Equals compares, so equal rows always hash alike; for example,
      // Type value 2 and IsDone true give 794 ^ 1.
      return (int) this.Type * 397 ^ this.IsDone.GetHashCode();
    }
  }
}
