/*
 * Fills the summary view model with fixed sample values: a file name, expiry, destination and
 * seven signer entries. It passes null for both base constructor arguments.
 */
namespace WinGuiV5.ViewModel.SignRequest
{
    using System.CodeDom;
    using System.Collections.Generic;
    using Utilities.CollectionExtensions;
    using WinGuiV5.Windows.PdfAnnotation;

    public class SignRequestCreateSummaryViewModelDesignTime : SignRequestCreateSummaryViewModel
    {
        public SignRequestCreateSummaryViewModelDesignTime() : base(null, null)
        {
            User[] users = { new User("signer1@mail.example ##################################################################", 1), new User("signer2@mail.example", 1), new User("signer3@mail.example", 1), new User("signer4@mail.example", 1), new User("signer5@mail.example", 1), new User("signer6@mail.example", 1), new User("signer7@mail.example", 1), };

            this.FileName = "Remote Work Contract.pdf";
            this.ExpirationDays = 6;
            // The date string is set directly and is not computed from ExpirationDays.
            this.ExpirationDateString = "06/12/2023";
            this.Destination = "All Files / Contracts / Akarmi";


            // Clearing first leaves only the seven sample entries, whatever the base constructor
            // added.
            UsersWithFields.Clear();
            users.ForEach(user => 
            {
                // Each entry gets an empty placeholder list and the same third argument, the
                // second signer's address.
                UsersWithFields.Add(new UsersWithFields(user, new List<ElementPlaceholder>(), "signer2@mail.example"));
            });
        }
    }
}
