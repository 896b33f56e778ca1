using System;
using System.Linq;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Each member is the previous member plus one, so its code depends on its position. Inserting
    /// or reordering members shifts all later codes and changes the meaning of stored or reported
    /// values.
    /// </summary>
    enum TRGUIMetricsType
    {
        TR_GUI_METRICS_RegistrationAppeared = 0,//REG form shown
	    TR_GUI_METRICS_RegScreen_LoginButton = TR_GUI_METRICS_RegistrationAppeared + 1,//REG form, Login Now button pressed
	    /// <summary>
	    /// This is the first member whose comment says its value is measured to DT_TickInNanosec
	    /// precision.
	    /// </summary>
	    TR_GUI_METRICS_RegScreen_RegButton = TR_GUI_METRICS_RegScreen_LoginButton + 1, //REG form, Registration Button; value is with DT_TickInNanosec precision

	    /// <summary>
	    /// Codes 0 through 2 belong to the registration screen, and the verification codes start
	    /// here at 3.
	    /// </summary>
	    TR_GUI_METRICS_VerificationAppeared = TR_GUI_METRICS_RegScreen_RegButton + 1, //Verification Screen shown; value is with DT_TickInNanosec precision
        TR_GUI_METRICS_VerifScreenEditEmailButton = TR_GUI_METRICS_VerificationAppeared + 1, //Verification, email address edit button
	    TR_GUI_METRICS_VerifScreenResendEmailButton = TR_GUI_METRICS_VerifScreenEditEmailButton + 1, //Verification, Resend Email
	    TR_GUI_METRICS_VerifScreenSupportButton = TR_GUI_METRICS_VerifScreenResendEmailButton + 1, //Verification, Support Helpdesk contact button

	    TR_GUI_METRICS_VerificationSuccessfull = TR_GUI_METRICS_VerifScreenSupportButton + 1, //Verification successful; valu is with DT_TickInNanosec preciosion

	    TR_GUI_METRICS_TutorialAppeared = TR_GUI_METRICS_VerificationSuccessfull + 1, // Tutorial screen shown
	    TR_GUI_METRICS_WizardAppeared = TR_GUI_METRICS_TutorialAppeared + 1, // Creation Wizard shown
	    TR_GUI_METRICS_WizardButton = TR_GUI_METRICS_WizardAppeared + 1, // Tresor Creation Wizard Button pressed
	    TR_GUI_METRICS_WizardClosed = TR_GUI_METRICS_WizardButton + 1, // Tresor Creation Wizard canceled

	    /// <summary>
	    /// Unlike the plain event members, these two carry a duration, which the comments give in
	    /// Ticks format.
	    /// </summary>
	    TR_GUI_METRICS_Time_RegToWizardFinish = TR_GUI_METRICS_WizardClosed + 1, // Time from registration form closed to tresor creation wizard closed in Ticks format
	    TR_GUI_METRICS_Time_Tutorial = TR_GUI_METRICS_Time_RegToWizardFinish + 1, // Time from  tresor creation wizard closed to tutorial screen closed in Ticks format

	    /// <summary>
	    /// According to its comment, this carries the number of tresors created, not a time or a
	    /// single occurrence.
	    /// </summary>
	    TR_GUI_METRICS_Count_WizardTresorCreated = TR_GUI_METRICS_Time_Tutorial + 1, // Help user is saved with Number of created tresors value

	    TR_GUI_METRICS_VerifScreenAssistant = TR_GUI_METRICS_Count_WizardTresorCreated + 1, //Verification, Email Assitant opened
        
        //Coachmarks tutorial
        TR_GUI_METRICS_CoachmarksTutorial_BubiIndexPressed = TR_GUI_METRICS_VerifScreenAssistant + 1, //Coachmarks tutorial - Index button at nav bar pressed
        /// <summary>
        /// The coachmarks group starts one after VerifScreenAssistant, with no gap, so all the
        /// values before it stay unchanged.
        /// </summary>
        TR_GUI_METRICS_CoachmarksTutorial_BackPressed = TR_GUI_METRICS_CoachmarksTutorial_BubiIndexPressed + 1, //Coachmarks tutorial - Back button pressed
        /// <summary>
        /// This member and the ones after it are named as screen times. Their comments describe
        /// time spent on each screen.
        /// </summary>
        TR_GUI_METRICS_CoachmarksTutorial_TresorsScreenTime = TR_GUI_METRICS_CoachmarksTutorial_BackPressed + 1, //Time spent on Tresors View from opening the app
        TR_GUI_METRICS_CoachmarksTutorial_TresorOperationsScreenTime = TR_GUI_METRICS_CoachmarksTutorial_TresorsScreenTime + 1, //Time spent on Tresor operations Screen
        TR_GUI_METRICS_CoachmarksTutorial_NewTresorScreenTime = TR_GUI_METRICS_CoachmarksTutorial_TresorOperationsScreenTime + 1, //Time spent on add new tresor screen
        TR_GUI_METRICS_CoachmarksTutorial_CloudBrowserScreenTime = TR_GUI_METRICS_CoachmarksTutorial_NewTresorScreenTime + 1, //Time spent on cloud browser screen
        TR_GUI_METRICS_CoachmarksTutorial_SelectedFileScreenTime = TR_GUI_METRICS_CoachmarksTutorial_CloudBrowserScreenTime + 1, //Time spent on selected file screen
        TR_GUI_METRICS_CoachmarksTutorial_GamificationScreenTime = TR_GUI_METRICS_CoachmarksTutorial_SelectedFileScreenTime + 1 //Time spent on gamification screen
    }
}
