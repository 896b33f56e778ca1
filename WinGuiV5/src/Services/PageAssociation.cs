/*
 * Registers every page key from Pages with its view type in the given dictionary. Add throws
 * ArgumentException on a key already present, so the dictionary must not already hold any of these
 * keys.
 */
using System;
using System.Collections.Generic;
using WinGuiV5.View;
using WinGuiV5.Windows;

namespace WinGuiV5.Services
{
    public class PageAssociation : IPageAssociation
    {
        public void AssociatePages(Dictionary<string, Type> pageKeys)
        {
            // Main is the only full page under which NavigateAsync accepts sub pages.
            pageKeys.Add(Pages.Main, typeof(Windows.MainWindow));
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
            pageKeys.Add(Pages.Tresors, typeof(TresorsView2));
            pageKeys.Add(Pages.FileRequestLinks, typeof(Windows.FileRequestLink.FileRequestLinksWindow));
            pageKeys.Add(Pages.SignRequests, typeof(Windows.SignRequest.SignRequestWindow));
            pageKeys.Add(Pages.Marketplace, typeof(MarketplaceTabView));
            pageKeys.Add(Pages.Edx, typeof(EdxTabView));
            // Engage shares TresorsView2 with Tresors; NavigationService tells the two apart by
            // the view model's filtering type.
            pageKeys.Add(Pages.Engage, typeof(TresorsView2));
        }
    }
}
