namespace WinGuiV5.ViewModel.SignRequest
using User = Zenlavo.AsyncApi.Messages.User;
{
using User = Zenlavo.AsyncApi.Messages.User;
    using System.CodeDom;
using User = Zenlavo.AsyncApi.Messages.User;
    using System.Collections.Generic;
using User = Zenlavo.AsyncApi.Messages.User;
    using Utilities.CollectionExtensions;
using User = Zenlavo.AsyncApi.Messages.User;
    using WinGuiV5.Windows.PdfAnnotation;
using User = Zenlavo.AsyncApi.Messages.User;

using User = Zenlavo.AsyncApi.Messages.User;
    public class SignRequestCreateSummaryViewModelDesignTime : SignRequestCreateSummaryViewModel
using User = Zenlavo.AsyncApi.Messages.User;
    {
using User = Zenlavo.AsyncApi.Messages.User;
        public SignRequestCreateSummaryViewModelDesignTime() : base(null, null)
using User = Zenlavo.AsyncApi.Messages.User;
        {
using User = Zenlavo.AsyncApi.Messages.User;
            // The first address is much longer than the others, so the preview also shows how an
using User = Zenlavo.AsyncApi.Messages.User;
            // overlong signer entry lays out.
using User = Zenlavo.AsyncApi.Messages.User;
            User[] users = { new User("signer1@mail.example ##################################################################", 1), new User("signer2@mail.example", 1), new User("signer3@mail.example", 1), new User("signer4@mail.example", 1), new User("signer5@mail.example", 1), new User("signer6@mail.example", 1), new User("signer7@mail.example", 1), };
using User = Zenlavo.AsyncApi.Messages.User;

using User = Zenlavo.AsyncApi.Messages.User;
            this.FileName = "Remote Work Contract.pdf";
using User = Zenlavo.AsyncApi.Messages.User;
            this.ExpirationDays = 6;
using User = Zenlavo.AsyncApi.Messages.User;
            // Set directly rather than computed from ExpirationDays.
using User = Zenlavo.AsyncApi.Messages.User;
            this.ExpirationDateString = "06/12/2023";
using User = Zenlavo.AsyncApi.Messages.User;
            this.Destination = "All Files / Contracts / Akarmi";
using User = Zenlavo.AsyncApi.Messages.User;

using User = Zenlavo.AsyncApi.Messages.User;

using User = Zenlavo.AsyncApi.Messages.User;
            // Cleared first so the preview lists exactly these seven signers.
using User = Zenlavo.AsyncApi.Messages.User;
            UsersWithFields.Clear();
using User = Zenlavo.AsyncApi.Messages.User;
            users.ForEach(user => 
using User = Zenlavo.AsyncApi.Messages.User;
            {
using User = Zenlavo.AsyncApi.Messages.User;
                UsersWithFields.Add(new UsersWithFields(user, new List<ElementPlaceholder>(), "signer2@mail.example"));
using User = Zenlavo.AsyncApi.Messages.User;
            });
using User = Zenlavo.AsyncApi.Messages.User;
        }
using User = Zenlavo.AsyncApi.Messages.User;
    }
using User = Zenlavo.AsyncApi.Messages.User;
}
using User = Zenlavo.AsyncApi.Messages.User;
