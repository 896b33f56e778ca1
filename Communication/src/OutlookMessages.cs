using System.Collections.Generic;

namespace Communication
{
    public class ContactInfoRequest : MessageRequestBase
    {
    }

    /// <summary>
    /// The contacts the user has sent to, for the add-in's recipient suggestions.
    /// </summary>
    public class ContactInfo : MessageRequestBase
    {
        public class Contact
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string EmailOrDomain { get; set; }
        }

        public List<Contact> Contacts { get; set; }
    }

    /// <summary>
    /// Forced asks the add-in to start onboarding at once rather than at its next chance.
    /// </summary>
    public class StartEmailEncryptionOnboardingRequest : MessageRequestBase
    {
        public bool Forced { get; set; }
    }

    public class StartEmailEncryptionOnboardingResponse : MessageResponseBase
    {
    }

    public class RestartRequiredRequest : MessageRequestBase
    {
    }

    public class InitiateOutlookRestartRequest : MessageRequestBase
    {
    }

    public class InitiateOutlookRestartResponse : MessageResponseBase
    {
    }

    public class OpenSettingsRequest : MessageRequestBase
    {
    }
}
