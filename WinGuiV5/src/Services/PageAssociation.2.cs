using System;
using System.Collections.Generic;
using WinGuiV5.Windows;
using WinGuiV5.Windows.Promo;
using WinGuiV5.Windows.FileRequestLink;
using WinGuiV5.View;

namespace WinGuiV5.Services
{
  /// <summary>
  /// It could have been possible to use Activator.CreateInstance only, but this class allows for 
  /// more abstraction in the app language in case the View and ViewModel namespaces differ from one another.
  /// This fixes the problem of not being able to use reflection when view and viewmodel namespace is different
  /// or when there are multiple views per viewmodel.
  /// </summary>
  public class PageAssociation : IPageAssociation
  {
    /// <summary>
    /// Fills Pages.PageKeys; it must run once before navigation. A second call throws, because Add
    /// rejects duplicate keys.
    /// </summary>
    public void AssociatePages(Dictionary<string, Type> pageKeys)
    {
      pageKeys.Add(Pages.Main, typeof(MainWindow));
      pageKeys.Add(Pages.Login, typeof(LoginWindow));
      pageKeys.Add(Pages.Register, typeof(RegisterWindow));
      pageKeys.Add(Pages.TwoFactorAuth, typeof(TwoFactorAuthWindow));
      pageKeys.Add(Pages.MustSetupTwoFactor, typeof(MustSetupTwoFactorWindow));
      pageKeys.Add(Pages.Verification, typeof(VerificationWindow));
      pageKeys.Add(Pages.AdminPolicyConflict, typeof(AdminPolicyConflictWindow));
      pageKeys.Add(Pages.Recents, typeof(RecentsWindow));
      pageKeys.Add(Pages.Contacts, typeof(UsersWindow));
      pageKeys.Add(Pages.Settings, typeof(IntegratedSettingsWindow));
      pageKeys.Add(Pages.Links, typeof(EncryptedLinksWindow));
      pageKeys.Add(Pages.Tresors, typeof(TresorsView));
      pageKeys.Add(Pages.FileRequestLinks, typeof(FileRequestLinksWindow));
      pageKeys.Add(Pages.Integrations, typeof(IntegrationsTabWindow));
    }
  }
}
