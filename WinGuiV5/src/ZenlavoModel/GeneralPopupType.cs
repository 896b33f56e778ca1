namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// The kind of the last general popup shown (GlobalData.LastPopupTypeShown, read by WhatsNewService).
    /// </summary>
    public enum GeneralPopupType
    {
        GenericWhatsNewLastEnum
    }
}
