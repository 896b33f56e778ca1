/*
 * Dialog view model for a what's-new notice that records how the dialog was left. The action
 * starts as windowsclosed and becomes okpressed through the later command or urlopened through
 * learn more. Dispose logs the action with the campaign name, so the reported action is whichever
 * was set last before disposal.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.SignRequest;

internal class SignRequestV2WhatsNewViewmodel : DialogViewModel
{
    public ICommand LaterCommand { get; }
    public ICommand LearnMoreCommand { get; }
    private readonly string _metricsCampaign = "esign-simple2";
    private string _metricsAction = "windowsclosed";

    public SignRequestV2WhatsNewViewmodel()
    {
        LearnMoreCommand = new DelegateCommand(LearnMoreAction);
        LaterCommand = new DelegateCommand(OkAction);
    }

    private void OkAction(object a)
    {
        _metricsAction = "okpressed";
        CloseDialog();
    }

    private void LearnMoreAction(object a)
    {
        // The action is set and the dialog closed before the page is opened.
        _metricsAction = "urlopened";
        CloseDialog();
        CommonUtils.NavigateToWebsite("https://www.vendor.example/r/esignaturev2", UTMsource.App);
    }

    public override void Dispose()
    {
        // The metric is logged from Dispose rather than from the commands, so closing the window
        // without pressing a button still reports windowsclosed.
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.WhatsNewMetrics, new Dictionary<string, string>
        {
            { "campaign", _metricsCampaign },
            { "action", _metricsAction },
        });
    }
}

internal class SignRequestV2WhatsNewViewmodelDesignTime : SignRequestV2WhatsNewViewmodel
{
}
